// Replaces the NuGet package CosineKitty.AstronomyEngine here: the positions behind its members.
// Planets from JPL's Keplerian elements for approximate positions (Standish, 1800-2050), the Moon
// from Meeus, Astronomical Algorithms ch. 47, precession ch. 21, nutation ch. 22, sidereal time
// ch. 12, the observer's place ch. 11. Vectors are in AU; J2000 means the mean equator of J2000.
using System;

namespace CosineKitty
{
    internal struct Vec
    {
        public readonly double x, y, z;

        public Vec(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public static Vec operator +(Vec a, Vec b) => new Vec(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vec operator -(Vec a, Vec b) => new Vec(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vec operator -(Vec a) => new Vec(-a.x, -a.y, -a.z);
        public static Vec operator *(double k, Vec a) => new Vec(k * a.x, k * a.y, k * a.z);

        public double Length => Math.Sqrt(x * x + y * y + z * z);
        public double Dot(Vec b) => x * b.x + y * b.y + z * b.z;
        /// <summary>Longitude of the vector in degrees, 0 to 360.</summary>
        public double Lon => Ephemeris.Norm360(Math.Atan2(y, x) * Ephemeris.Rad2Deg);
        public double Lat => Math.Asin(z / Length) * Ephemeris.Rad2Deg;

        /// <summary>Turns the vector by angle degrees about axis 0 (x), 1 (y) or 2 (z).</summary>
        public Vec Rot(int axis, double angle)
        {
            double c = Math.Cos(angle * Ephemeris.Deg2Rad), s = Math.Sin(angle * Ephemeris.Deg2Rad);
            switch (axis)
            {
                case 0: return new Vec(x, y * c - z * s, y * s + z * c);
                case 1: return new Vec(x * c + z * s, y, z * c - x * s);
                default: return new Vec(x * c - y * s, x * s + y * c, z);
            }
        }

        public static Vec FromPolar(double lonDeg, double latDeg, double r)
        {
            double cb = Math.Cos(latDeg * Ephemeris.Deg2Rad);
            return new Vec(r * cb * Math.Cos(lonDeg * Ephemeris.Deg2Rad), r * cb * Math.Sin(lonDeg * Ephemeris.Deg2Rad), r * Math.Sin(latDeg * Ephemeris.Deg2Rad));
        }
    }

    internal static class Ephemeris
    {
        public const double Deg2Rad = Math.PI / 180, Rad2Deg = 180 / Math.PI;
        public const double KmPerAu = 149597870.7;
        /// <summary>Light's time over one AU, in days.</summary>
        public const double LightDaysPerAu = 0.0057755183;
        public const double Obliquity2000 = 23.4392911;
        public const double SunRadiusKm = 695700, MoonRadiusKm = 1737.4, EarthRadiusKm = 6378.14;

        public static double Norm360(double deg) => deg - 360 * Math.Floor(deg / 360);

        // a, e, I, L, long. of perihelion, long. of node at J2000, then each one's rate per
        // Julian century: Mercury, Venus, Earth-Moon barycentre, Mars, Jupiter, Saturn, Uranus,
        // Neptune, Pluto.
        private static readonly double[,] Elements =
        {
            { 0.38709927, 0.20563593, 7.00497902, 252.25032350, 77.45779628, 48.33076593, 0.00000037, 0.00001906, -0.00594749, 149472.67411175, 0.16047689, -0.12534081 },
            { 0.72333566, 0.00677672, 3.39467605, 181.97909950, 131.60246718, 76.67984255, 0.00000390, -0.00004107, -0.00078890, 58517.81538729, 0.00268329, -0.27769418 },
            { 1.00000261, 0.01671123, -0.00001531, 100.46457166, 102.93768193, 0.0, 0.00000562, -0.00004392, -0.01294668, 35999.37244981, 0.32327364, 0.0 },
            { 1.52371034, 0.09339410, 1.84969142, -4.55343205, -23.94362959, 49.55953891, 0.00001847, 0.00007882, -0.00813131, 19140.30268499, 0.44441088, -0.29257343 },
            { 5.20288700, 0.04838624, 1.30439695, 34.39644051, 14.72847983, 100.47390909, -0.00011607, -0.00013253, -0.00183714, 3034.74612775, 0.21252668, 0.20469106 },
            { 9.53667594, 0.05386179, 2.48599187, 49.95424423, 92.59887831, 113.66242448, -0.00125060, -0.00050991, 0.00193609, 1222.49362201, -0.41897216, -0.28867794 },
            { 19.18916464, 0.04725744, 0.77263783, 313.23810451, 170.95427630, 74.01692503, -0.00196176, -0.00004397, -0.00242939, 428.48202785, 0.40805281, 0.04240589 },
            { 30.06992276, 0.00859048, 1.77004347, -55.12002969, 44.96476227, 131.78422574, 0.00026291, 0.00005105, 0.00035372, 218.45945325, -0.32241464, -0.00508664 },
            { 39.48211675, 0.24882730, 17.14001206, 238.92903833, 224.06891629, 110.30393684, -0.00031596, 0.00005170, 0.00004818, 145.20780515, -0.04062942, -0.01183482 },
        };

        private static int Row(Body body)
        {
            switch (body)
            {
                case Body.Mercury: return 0;
                case Body.Venus: return 1;
                case Body.Mars: return 3;
                case Body.Jupiter: return 4;
                case Body.Saturn: return 5;
                case Body.Uranus: return 6;
                case Body.Neptune: return 7;
                case Body.Pluto: return 8;
                // Sun, Moon and Earth are refused here, whereas Astronomy Engine's heliocentric
                // vectors accept them; the Earth is reached only through row 2 in Earth below.
                default: throw new ArgumentException("No orbital elements for " + body);
            }
        }

        /// <summary>Heliocentric position on the J2000 ecliptic; row 2 is the Earth.</summary>
        public static Vec Heliocentric(int row, double tt)
        {
            double T = tt / 36525;
            double a = Elements[row, 0] + Elements[row, 6] * T;
            double e = Elements[row, 1] + Elements[row, 7] * T;
            double inc = (Elements[row, 2] + Elements[row, 8] * T) * Deg2Rad;
            double L = Elements[row, 3] + Elements[row, 9] * T;
            double peri = Elements[row, 4] + Elements[row, 10] * T;
            double node = (Elements[row, 5] + Elements[row, 11] * T) * Deg2Rad;
            double w = peri * Deg2Rad - node;
            double M = Norm360(L - peri + 180) - 180;
            M *= Deg2Rad;
            double E = M + e * Math.Sin(M);
            for (int i = 0; i < 20; i++)
            {
                double dE = (M - (E - e * Math.Sin(E))) / (1 - e * Math.Cos(E));
                E += dE;
                if (Math.Abs(dE) < 1e-12) break;
            }
            double xp = a * (Math.Cos(E) - e), yp = a * Math.Sqrt(1 - e * e) * Math.Sin(E);
            double cw = Math.Cos(w), sw = Math.Sin(w), cn = Math.Cos(node), sn = Math.Sin(node), ci = Math.Cos(inc), si = Math.Sin(inc);
            return new Vec(
                (cw * cn - sw * sn * ci) * xp + (-sw * cn - cw * sn * ci) * yp,
                (cw * sn + sw * cn * ci) * xp + (-sw * sn + cw * cn * ci) * yp,
                sw * si * xp + cw * si * yp);
        }

        public static Vec Heliocentric(Body body, double tt) => Heliocentric(Row(body), tt);

        /// <summary>
        /// Row 2 holds the Earth-Moon barycentre's elements, so this Earth leaves out its monthly
        /// swing about that point, which Astronomy Engine's Earth positions include.
        /// </summary>
        public static Vec Earth(double tt) => Heliocentric(2, tt);

        /// <summary>
        /// Geocentric position of a planet or the Sun on the J2000 ecliptic, seen where it was one
        /// light time ago; with aberration the Earth is taken at that moment too, which adds the
        /// annual aberration to first order.
        /// </summary>
        public static Vec GeocentricEcliptic(Body body, double tt, bool aberration)
        {
            if (body == Body.Sun)
                return -Earth(tt - (aberration ? LightDaysPerAu * Earth(tt).Length : 0));
            // Light time is applied in a single step from the geometric distance, whereas
            // Astronomy Engine's geocentric vectors repeat the backdating until it converges.
            double lt = LightDaysPerAu * (Heliocentric(body, tt) - Earth(tt)).Length;
            return Heliocentric(body, tt - lt) - Earth(aberration ? tt - lt : tt);
        }

        /// <summary>Geocentric position on the mean equator of J2000.</summary>
        public static Vec Geocentric(Body body, double tt, bool aberration)
        {
            if (body == Body.Moon)
                return Precession(Moon(tt).Rot(0, MeanObliquity(tt)), tt, false);
            return GeocentricEcliptic(body, tt, aberration).Rot(0, Obliquity2000);
        }

        /// <summary>Geocentric longitude on the J2000 ecliptic, in degrees.</summary>
        public static double EclipticLongitude(Body body, double tt)
        {
            if (body == Body.Moon)
                return Geocentric(Body.Moon, tt, true).Rot(0, -Obliquity2000).Lon;
            return GeocentricEcliptic(body, tt, false).Lon;
        }

        public static double MeanObliquity(double tt) => Obliquity2000 - 0.0130042 * tt / 36525;

        /// <summary>Turns a vector from the mean equator of J2000 to that of date, or back.</summary>
        public static Vec Precession(Vec v, double tt, bool toDate)
        {
            double t = tt / 36525;
            double zeta = (2306.2181 + (0.30188 + 0.017998 * t) * t) * t / 3600;
            double z = (2306.2181 + (1.09468 + 0.018203 * t) * t) * t / 3600;
            double theta = (2004.3109 - (0.42665 + 0.041833 * t) * t) * t / 3600;
            return toDate
                ? v.Rot(2, zeta).Rot(1, -theta).Rot(2, z)
                : v.Rot(2, -z).Rot(1, theta).Rot(2, -zeta);
        }

        /// <summary>Nutation in longitude and in obliquity, in degrees.</summary>
        public static void Nutation(double tt, out double dpsi, out double deps)
        {
            double T = tt / 36525;
            double om = (125.04452 - 1934.136261 * T) * Deg2Rad;
            double L = (280.4665 + 36000.7698 * T) * Deg2Rad;
            double Lm = (218.3165 + 481267.8813 * T) * Deg2Rad;
            // Only four nutation terms are summed here, whereas Astronomy Engine's nutation series
            // has many more terms, so apparent positions of date and sidereal time differ from it
            // slightly.
            dpsi = (-17.20 * Math.Sin(om) - 1.32 * Math.Sin(2 * L) - 0.23 * Math.Sin(2 * Lm) + 0.21 * Math.Sin(2 * om)) / 3600;
            deps = (9.20 * Math.Cos(om) + 0.57 * Math.Cos(2 * L) + 0.10 * Math.Cos(2 * Lm) - 0.09 * Math.Cos(2 * om)) / 3600;
        }

        /// <summary>Turns a vector from the mean equator of date to the true one, or back.</summary>
        public static Vec Nutate(Vec v, double tt, bool toTrue)
        {
            Nutation(tt, out double dpsi, out double deps);
            double eps = MeanObliquity(tt);
            return toTrue
                ? v.Rot(0, -eps).Rot(2, dpsi).Rot(0, eps + deps)
                : v.Rot(0, -eps - deps).Rot(2, -dpsi).Rot(0, eps);
        }

        public static Vec ToDate(Vec j2000, double tt) => Nutate(Precession(j2000, tt, true), tt, true);

        /// <summary>Greenwich apparent sidereal time in degrees.</summary>
        public static double SiderealTime(AstroTime time)
        {
            double T = time.ut / 36525;
            Nutation(time.tt, out double dpsi, out double deps);
            double gmst = 280.46061837 + 360.98564736629 * time.ut + (0.000387933 - T / 38710000) * T * T;
            return Norm360(gmst + dpsi * Math.Cos((MeanObliquity(time.tt) + deps) * Deg2Rad));
        }

        /// <summary>The observer's geocentric position on the true equator of date, and the local sidereal time.</summary>
        public static Vec ObserverOfDate(Observer observer, AstroTime time, out double localSiderealDeg)
        {
            double phi = observer.latitude * Deg2Rad;
            double u = Math.Atan(0.99664719 * Math.Tan(phi));
            double h = observer.height / 1000 / EarthRadiusKm;
            double rhoSin = 0.99664719 * Math.Sin(u) + h * Math.Sin(phi);
            double rhoCos = Math.Cos(u) + h * Math.Cos(phi);
            localSiderealDeg = Norm360(SiderealTime(time) + observer.longitude);
            double k = EarthRadiusKm / KmPerAu, th = localSiderealDeg * Deg2Rad;
            return new Vec(k * rhoCos * Math.Cos(th), k * rhoCos * Math.Sin(th), k * rhoSin);
        }

        /// <summary>Topocentric position on the true equator of date.</summary>
        public static Vec TopocentricOfDate(Body body, AstroTime time, Observer observer, out double localSiderealDeg)
        {
            Vec observerVec = ObserverOfDate(observer, time, out localSiderealDeg);
            return ToDate(Geocentric(body, time.tt, true), time.tt) - observerVec;
        }

        /// <summary>Geometric altitude and the local hour angle in degrees of a topocentric vector of date.</summary>
        public static double Altitude(Vec ofDate, double localSiderealDeg, Observer observer, out double hourAngle)
        {
            hourAngle = Norm360(localSiderealDeg - ofDate.Lon);
            double phi = observer.latitude * Deg2Rad, dec = ofDate.Lat * Deg2Rad;
            return Math.Asin(Math.Sin(phi) * Math.Sin(dec) + Math.Cos(phi) * Math.Cos(dec) * Math.Cos(hourAngle * Deg2Rad)) * Rad2Deg;
        }

        /// <summary>Atmospheric refraction in degrees for a geometric altitude (Saemundsson).</summary>
        public static double Refraction(double altitude)
        {
            // Below -1 degree this gives 0, whereas Astronomy Engine's normal refraction holds the
            // formula at -1 degree there and tapers the angle toward 0 at -90 degrees.
            if (altitude < -1) return 0;
            return 1.02 / Math.Tan((altitude + 10.3 / (altitude + 5.11)) * Deg2Rad) / 60;
        }

        // Meeus table 47.A: multiples of D, M, M', F; longitude in 1e-6 degrees, distance in metres.
        private static readonly int[] MoonLr =
        {
            0,0,1,0,6288774,-20905355, 2,0,-1,0,1274027,-3699111, 2,0,0,0,658314,-2955968, 0,0,2,0,213618,-569925,
            0,1,0,0,-185116,48888, 0,0,0,2,-114332,-3149, 2,0,-2,0,58793,246158, 2,-1,-1,0,57066,-152138,
            2,0,1,0,53322,-170733, 2,-1,0,0,45758,-204586, 0,1,-1,0,-40923,-129620, 1,0,0,0,-34720,108743,
            0,1,1,0,-30383,104755, 2,0,0,-2,15327,10321, 0,0,1,2,-12528,0, 0,0,1,-2,10980,79661,
            4,0,-1,0,10675,-34782, 0,0,3,0,10034,-23210, 4,0,-2,0,8548,-21636, 2,1,-1,0,-7888,24208,
            2,1,0,0,-6766,30824, 1,0,-1,0,-5163,-8379, 1,1,0,0,4987,-16675, 2,-1,1,0,4036,-12831,
            2,0,2,0,3994,-10445, 4,0,0,0,3861,-11650, 2,0,-3,0,3665,14403, 0,1,-2,0,-2689,-7003,
            2,0,-1,2,-2602,0, 2,-1,-2,0,2390,10056, 1,0,1,0,-2348,6322, 2,-2,0,0,2236,-9884,
            0,1,2,0,-2120,5751, 0,2,0,0,-2069,0, 2,-2,-1,0,2048,-4950, 2,0,1,-2,-1773,4130,
            2,0,0,2,-1595,0, 4,-1,-1,0,1215,-3958, 0,0,2,2,-1110,0, 3,0,-1,0,-892,3258,
            2,1,1,0,-810,2616, 4,-1,-2,0,759,-1897, 0,2,-1,0,-713,-2117, 2,2,-1,0,-700,2354,
            2,1,-2,0,691,0, 2,-1,0,-2,596,0, 4,0,1,0,549,-1423, 0,0,4,0,537,-1117,
            4,-1,0,0,520,-1571, 1,0,-2,0,-487,-1739, 2,1,0,-2,-399,0, 0,0,2,-2,-381,-4421,
            1,1,1,0,351,0, 3,0,-2,0,-340,0, 4,0,-3,0,330,0, 2,-1,2,0,327,0,
            0,2,1,0,-323,1165, 1,1,-1,0,299,0, 2,0,3,0,294,0, 2,0,-1,-2,0,8752,
        };

        // Meeus table 47.B: multiples of D, M, M', F; latitude in 1e-6 degrees.
        private static readonly int[] MoonB =
        {
            0,0,0,1,5128122, 0,0,1,1,280602, 0,0,1,-1,277693, 2,0,0,-1,173237, 2,0,-1,1,55413, 2,0,-1,-1,46271,
            2,0,0,1,32573, 0,0,2,1,17198, 2,0,1,-1,9266, 0,0,2,-1,8822, 2,-1,0,-1,8216, 2,0,-2,-1,4324,
            2,0,1,1,4200, 2,1,0,-1,-3359, 2,-1,-1,1,2463, 2,-1,0,1,2211, 2,-1,-1,-1,2065, 0,1,-1,-1,-1870,
            4,0,-1,-1,1828, 0,1,0,1,-1794, 0,0,0,3,-1749, 0,1,-1,1,-1565, 1,0,0,1,-1491, 0,1,1,1,-1475,
            0,1,1,-1,-1410, 0,1,0,-1,-1344, 1,0,0,-1,-1335, 0,0,3,1,1107, 4,0,0,-1,1021, 4,0,-1,1,833,
            0,0,1,-3,777, 4,0,-2,1,671, 2,0,0,-3,607, 2,0,2,-1,596, 2,-1,1,-1,491, 2,0,-2,1,-451,
            0,0,3,-1,439, 2,0,2,1,422, 2,0,-3,-1,421, 2,1,-1,1,-366, 2,1,0,1,-351, 4,0,0,1,331,
            2,-1,1,1,315, 2,-2,0,-1,302, 0,0,1,3,-283, 2,1,1,-1,-229, 1,1,0,-1,223, 1,1,0,1,223,
            0,1,-2,-1,-220, 2,1,-1,-1,-220, 1,0,1,1,-185, 2,-1,-2,-1,181, 0,1,2,1,-177, 4,-2,0,-1,176,
            4,-1,-1,-1,166, 1,0,1,-1,-164, 4,0,1,-1,132, 1,0,-1,-1,-119, 4,-1,0,-1,115, 2,-2,0,1,107,
        };

        /// <summary>The Moon's geocentric position on the mean ecliptic and equinox of date (Meeus ch. 47).</summary>
        public static Vec Moon(double tt)
        {
            double T = tt / 36525;
            double Lp = 218.3164477 + (481267.88123421 + (-0.0015786 + (1.0 / 538841 - T / 65194000) * T) * T) * T;
            double D = 297.8501921 + (445267.1114034 + (-0.0018819 + (1.0 / 545868 - T / 113065000) * T) * T) * T;
            double M = 357.5291092 + (35999.0502909 + (-0.0001536 + T / 24490000) * T) * T;
            double Mp = 134.9633964 + (477198.8675055 + (0.0087414 + (1.0 / 69699 - T / 14712000) * T) * T) * T;
            double F = 93.2720950 + (483202.0175233 + (-0.0036539 + (-1.0 / 3526000 + T / 863310000) * T) * T) * T;
            double A1 = 119.75 + 131.849 * T, A2 = 53.09 + 479264.290 * T, A3 = 313.45 + 481266.484 * T;
            double E = 1 - (0.002516 + 0.0000074 * T) * T;
            double sl = 0, sr = 0, sb = 0;
            for (int i = 0; i < MoonLr.Length; i += 6)
            {
                double arg = (MoonLr[i] * D + MoonLr[i + 1] * M + MoonLr[i + 2] * Mp + MoonLr[i + 3] * F) * Deg2Rad;
                double k = Math.Pow(E, Math.Abs(MoonLr[i + 1]));
                sl += k * MoonLr[i + 4] * Math.Sin(arg);
                sr += k * MoonLr[i + 5] * Math.Cos(arg);
            }
            for (int i = 0; i < MoonB.Length; i += 5)
            {
                double arg = (MoonB[i] * D + MoonB[i + 1] * M + MoonB[i + 2] * Mp + MoonB[i + 3] * F) * Deg2Rad;
                sb += Math.Pow(E, Math.Abs(MoonB[i + 1])) * MoonB[i + 4] * Math.Sin(arg);
            }
            sl += 3958 * Math.Sin(A1 * Deg2Rad) + 1962 * Math.Sin((Lp - F) * Deg2Rad) + 318 * Math.Sin(A2 * Deg2Rad);
            sb += -2235 * Math.Sin(Lp * Deg2Rad) + 382 * Math.Sin(A3 * Deg2Rad) + 175 * Math.Sin((A1 - F) * Deg2Rad)
                + 175 * Math.Sin((A1 + F) * Deg2Rad) + 127 * Math.Sin((Lp - Mp) * Deg2Rad) - 115 * Math.Sin((Lp + Mp) * Deg2Rad);
            return Vec.FromPolar(Lp + sl / 1e6, sb / 1e6, (385000.56 + sr / 1000) / KmPerAu);
        }
    }
}

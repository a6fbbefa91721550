// Replaces the NuGet package CosineKitty.AstronomyEngine here: the members of Astronomy that
// src/ calls, with the package's names and signatures, computed from published formulas.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CosineKitty
{
    public static partial class Astronomy
    {
        public static Equatorial Equator(Body body, AstroTime time, Observer observer, EquatorEpoch equdate, Aberration aberration)
        {
            Vec observerVec = Ephemeris.ObserverOfDate(observer, time, out _);
            if (equdate == EquatorEpoch.J2000)
                observerVec = Ephemeris.Precession(Ephemeris.Nutate(observerVec, time.tt, false), time.tt, false);
            Vec vec = Ephemeris.Geocentric(body, time.tt, aberration == Aberration.Corrected);
            if (equdate == EquatorEpoch.OfDate)
                vec = Ephemeris.ToDate(vec, time.tt);
            vec -= observerVec;
            return new Equatorial(vec.Lon / 15, vec.Lat, vec.Length);
        }

        public static IllumInfo Illumination(Body body, AstroTime time)
        {
            Vec geo = Ephemeris.Geocentric(body, time.tt, true);
            if (body == Body.Sun)
                return new IllumInfo(-26.74 + 5 * Math.Log10(geo.Length));
            Vec helio = geo - Ephemeris.Geocentric(Body.Sun, time.tt, true);
            double r = helio.Length, delta = geo.Length;
            double phase = Math.Acos(helio.Dot(geo) / (r * delta)) * Ephemeris.Rad2Deg;
            double mag = 5 * Math.Log10(r * delta);
            // Meeus ch. 41; the Moon's phase law is the one in Allen's Astrophysical Quantities.
            switch (body)
            {
                case Body.Moon: return new IllumInfo(mag + 0.21 + 0.026 * phase + 4.0e-9 * Math.Pow(phase, 4));
                case Body.Mercury: return new IllumInfo(mag - 0.42 + phase * (0.0380 + phase * (-0.000273 + phase * 0.000002)));
                case Body.Venus: return new IllumInfo(mag - 4.40 + phase * (0.0009 + phase * (0.000239 - phase * 0.00000065)));
                case Body.Mars: return new IllumInfo(mag - 1.52 + 0.016 * phase);
                case Body.Jupiter: return new IllumInfo(mag - 9.40 + 0.005 * phase);
                case Body.Saturn: return new IllumInfo(mag - 8.88 + SaturnRings(helio, geo));
                case Body.Uranus: return new IllumInfo(mag - 7.19);
                case Body.Neptune: return new IllumInfo(mag - 6.87);
                default: return new IllumInfo(mag - 1.00);
            }
        }

        /// <summary>The rings' share of Saturn's magnitude (Meeus ch. 41 and 45), from J2000 equatorial vectors.</summary>
        private static double SaturnRings(Vec helio, Vec geo)
        {
            const double inc = 28.075216, node = 169.508470;
            double SaturnicentricLongitude(Vec v, out double sinB)
            {
                Vec ecl = v.Rot(0, -Ephemeris.Obliquity2000);
                double lon = (ecl.Lon - node) * Ephemeris.Deg2Rad, lat = ecl.Lat * Ephemeris.Deg2Rad;
                double si = Math.Sin(inc * Ephemeris.Deg2Rad), ci = Math.Cos(inc * Ephemeris.Deg2Rad);
                sinB = si * Math.Cos(lat) * Math.Sin(lon) - ci * Math.Sin(lat);
                return Math.Atan2(si * Math.Sin(lat) + ci * Math.Cos(lat) * Math.Sin(lon), Math.Cos(lat) * Math.Cos(lon)) * Ephemeris.Rad2Deg;
            }
            double dU = Math.Abs(SaturnicentricLongitude(helio, out _) - SaturnicentricLongitude(geo, out double sinB));
            if (dU > 180) dU = 360 - dU;
            return 0.044 * dU - 2.60 * Math.Abs(sinB) + 1.25 * sinB * sinB;
        }

        public static double PairLongitude(Body body1, Body body2, AstroTime time)
        {
            return Ephemeris.Norm360(Ephemeris.EclipticLongitude(body1, time.tt) - Ephemeris.EclipticLongitude(body2, time.tt));
        }

        public static double MoonPhase(AstroTime time) => PairLongitude(Body.Moon, Body.Sun, time);

        /// <summary>Topocentric geometric altitude and hour angle, and the apparent radius in degrees.</summary>
        private static double Horizon(Body body, AstroTime time, Observer observer, out double hourAngle, out double radius)
        {
            Vec vec = Ephemeris.TopocentricOfDate(body, time, observer, out double lst);
            radius = Radius(body, vec);
            return Ephemeris.Altitude(vec, lst, observer, out hourAngle);
        }

        /// <summary>Apparent radius in degrees of the Sun or the Moon at the vector's distance; 0 for a planet.</summary>
        private static double Radius(Body body, Vec vec)
        {
            double km = vec.Length * Ephemeris.KmPerAu;
            return body == Body.Sun ? Math.Asin(Ephemeris.SunRadiusKm / km) * Ephemeris.Rad2Deg
                : body == Body.Moon ? Math.Asin(Ephemeris.MoonRadiusKm / km) * Ephemeris.Rad2Deg : 0;
        }

        /// <summary>
        /// metersAboveGround is never read in this stub, so the horizon is always taken at ground
        /// level, while the library lowers the horizon for an observer standing above the ground.
        /// </summary>
        public static AstroTime? SearchRiseSet(Body body, Observer observer, Direction direction, AstroTime startTime, double limitDays, double metersAboveGround = 0.0)
        {
            // Above zero while the upper limb (the centre for a planet) stands above the horizon,
            // with the standard 34 arcminutes of refraction there.
            double Height(double ut) => (int)direction * (Horizon(body, new AstroTime(ut), observer, out _, out double radius) + radius + 34.0 / 60);
            const double step = 10.0 / 1440;
            double t1 = startTime.ut, end = startTime.ut + limitDays, h1 = Height(t1);
            while (t1 < end)
            {
                double t2 = Math.Min(t1 + step, end), h2 = Height(t2);
                if (h1 < 0 && h2 >= 0)
                {
                    for (int i = 0; i < 40; i++)
                    {
                        double mid = (t1 + t2) / 2;
                        if (Height(mid) < 0) t1 = mid; else t2 = mid;
                    }
                    return new AstroTime(t2);
                }
                t1 = t2;
                h1 = h2;
            }
            return null;
        }

        /// <summary>
        /// The library throws ArgumentException for an hourAngle outside 0 up to 24; this stub has
        /// no such check and in effect searches for the value modulo 24.
        /// </summary>
        public static HourAngleInfo SearchHourAngle(Body body, Observer observer, double hourAngle, AstroTime startTime, int direction = +1)
        {
            double ut = startTime.ut;
            for (int iteration = 0; ; iteration++)
            {
                var time = new AstroTime(ut);
                double altitude = Horizon(body, time, observer, out double ha, out _);
                double delta = Ephemeris.Norm360((hourAngle - ha / 15) * 15) / 15;
                if (iteration == 0)
                {
                    if (direction < 0) delta -= 24;
                }
                else if (delta >= 12)
                {
                    delta -= 24;
                }
                if (Math.Abs(delta) < 1e-7 || iteration > 50)
                    return new HourAngleInfo(time, new Topocentric(altitude + Ephemeris.Refraction(altitude)));
                // The hour angle gains 24 hours in about one sidereal day.
                ut += delta / 24 * 0.99727;
            }
        }

        /// <summary>Golden-section search for the least value of f between a and b, to a tenth of a second.</summary>
        private static double Minimize(Func<double, double> f, double a, double b)
        {
            const double golden = 0.6180339887498949;
            while (b - a > 1e-6)
            {
                double c = b - golden * (b - a), d = a + golden * (b - a);
                if (f(c) < f(d)) b = d; else a = c;
            }
            return (a + b) / 2;
        }

        /// <summary>Angle between the body and the Sun as seen from the Earth's centre, in degrees.</summary>
        private static double Elongation(Body body, double ut)
        {
            double tt = new AstroTime(ut).tt;
            Vec p = Ephemeris.GeocentricEcliptic(body, tt, true), s = Ephemeris.GeocentricEcliptic(Body.Sun, tt, true);
            return Math.Acos(p.Dot(s) / (p.Length * s.Length)) * Ephemeris.Rad2Deg;
        }

        /// <summary>
        /// The library accepts only Mercury and Venus and throws for any other body; this stub
        /// takes any body and steps day by day to the first local peak of elongation.
        /// </summary>
        public static ElongationInfo SearchMaxElongation(Body body, AstroTime startTime)
        {
            double t = startTime.ut, previous = Elongation(body, t), current = Elongation(body, t + 1);
            for (t += 1; ; t += 1)
            {
                double next = Elongation(body, t + 1);
                if (current > previous && next <= current)
                    break;
                previous = current;
                current = next;
            }
            var time = new AstroTime(Minimize(ut => -Elongation(body, ut), t - 1, t + 1));
            return new ElongationInfo(time, PairLongitude(body, Body.Sun, time) > 180 ? Visibility.Morning : Visibility.Evening);
        }

        private static List<(double raLow, double raHigh, double decLow, string symbol)>? boundaries;

        /// <summary>
        /// The library throws for a declination outside -90 to +90; this stub has no such check and
        /// throws InvalidOperationException from First when no boundary row matches.
        /// </summary>
        public static ConstellationInfo Constellation(double ra, double dec)
        {
            if (boundaries == null)
            {
                using (var stream = typeof(Astronomy).Assembly.GetManifestResourceStream("constellation_data_roman87.dat"))
                using (var reader = new StreamReader(stream))
                {
                    boundaries = reader.ReadToEnd().Split('\n')
                        .Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
                        .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        .Select(f => (double.Parse(f[0], System.Globalization.CultureInfo.InvariantCulture),
                                      double.Parse(f[1], System.Globalization.CultureInfo.InvariantCulture),
                                      double.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture), f[3]))
                        .ToList();
                }
            }
            // Roman's (1987) boundaries stand on the equator and equinox of B1875.0.
            const double b1875 = 2405889.25855 - 2451545.0;
            Vec v = Ephemeris.Precession(Vec.FromPolar(ra * 15, dec, 1), b1875, true);
            double ra1875 = v.Lon / 15, dec1875 = v.Lat;
            return new ConstellationInfo(boundaries.First(b => dec1875 >= b.decLow && ra1875 >= b.raLow && ra1875 < b.raHigh).symbol);
        }
    }
}

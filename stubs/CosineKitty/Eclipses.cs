// Replaces the NuGet package CosineKitty.AstronomyEngine here: its eclipse searches. The next
// eclipse and its kind from Meeus, Astronomical Algorithms ch. 54; the one seen from a site from
// the least topocentric distance between the Sun and the Moon near each eclipse's peak.
using System;

namespace CosineKitty
{
    public static partial class Astronomy
    {
        /// <summary>
        /// Meeus ch. 54 for the new moon (k whole) or full moon (k + 0.5) of lunation k: false when
        /// no eclipse is possible, else the peak in TT days since J2000, gamma and u.
        /// </summary>
        private static bool MeeusEclipse(double k, out double tt, out double gamma, out double u)
        {
            double T = k / 1236.85;
            double Rad(double deg) => deg * Ephemeris.Deg2Rad;
            tt = 5.09766 + 29.530588861 * k + (0.00015437 + (-0.000000150 + 0.00000000073 * T) * T) * T * T;
            double M = Rad(2.5534 + 29.10535670 * k - (0.0000014 + 0.00000011 * T) * T * T);
            double Mp = Rad(201.5643 + 385.81693528 * k + (0.0107582 + (0.00001238 - 0.000000058 * T) * T) * T * T);
            double F = Rad(160.7108 + 390.67050284 * k + (-0.0016118 + (-0.00000227 + 0.000000011 * T) * T) * T * T);
            double om = Rad(124.7746 - 1.56375588 * k + (0.0020672 + 0.00000215 * T) * T * T);
            double E = 1 - (0.002516 + 0.0000074 * T) * T;
            gamma = u = 0;
            if (Math.Abs(Math.Sin(F)) > 0.36)
                return false;
            double F1 = F - Rad(0.02665) * Math.Sin(om);
            double A1 = Rad(299.77 + 0.107408 * k - 0.009173 * T * T);
            bool solar = k == Math.Floor(k);
            tt += (solar ? -0.4075 : -0.4065) * Math.Sin(Mp) + (solar ? 0.1721 : 0.1727) * E * Math.Sin(M)
                + 0.0161 * Math.Sin(2 * Mp) - 0.0097 * Math.Sin(2 * F1) + 0.0073 * E * Math.Sin(Mp - M)
                - 0.0050 * E * Math.Sin(Mp + M) - 0.0023 * Math.Sin(Mp - 2 * F1) + 0.0021 * E * Math.Sin(2 * M)
                + 0.0012 * Math.Sin(Mp + 2 * F1) + 0.0006 * E * Math.Sin(2 * Mp + M) - 0.0004 * Math.Sin(3 * Mp)
                - 0.0003 * E * Math.Sin(M + 2 * F1) + 0.0003 * Math.Sin(A1) - 0.0002 * E * Math.Sin(M - 2 * F1)
                - 0.0002 * E * Math.Sin(2 * Mp - M) - 0.0002 * Math.Sin(om);
            double P = 0.2070 * E * Math.Sin(M) + 0.0024 * E * Math.Sin(2 * M) - 0.0392 * Math.Sin(Mp) + 0.0116 * Math.Sin(2 * Mp)
                - 0.0073 * E * Math.Sin(Mp + M) + 0.0067 * E * Math.Sin(Mp - M) + 0.0118 * Math.Sin(2 * F1);
            double Q = 5.2207 - 0.0048 * E * Math.Cos(M) + 0.0020 * E * Math.Cos(2 * M) - 0.3299 * Math.Cos(Mp)
                - 0.0060 * E * Math.Cos(Mp + M) + 0.0041 * E * Math.Cos(Mp - M);
            gamma = (P * Math.Cos(F1) + Q * Math.Sin(F1)) * (1 - 0.0048 * Math.Abs(Math.Cos(F1)));
            u = 0.0059 + 0.0046 * E * Math.Cos(M) - 0.0182 * Math.Cos(Mp) + 0.0004 * Math.Cos(2 * Mp) - 0.0005 * Math.Cos(M + Mp);
            return true;
        }

        /// <summary>The first lunation number whose new moon may fall after the time.</summary>
        private static double FirstLunation(AstroTime time) => Math.Floor((time.tt - 5.09766) / 29.530588861) - 1;

        public static GlobalSolarEclipseInfo SearchGlobalSolarEclipse(AstroTime startTime)
        {
            for (double k = FirstLunation(startTime); ; k++)
            {
                if (!MeeusEclipse(k, out double tt, out double gamma, out double u) || tt <= startTime.tt)
                    continue;
                double g = Math.Abs(gamma);
                if (g > 1.5433 + u)
                    continue;
                EclipseKind kind;
                if (g > 0.9972 + Math.Abs(u))
                    kind = EclipseKind.Partial;
                else if (u < 0.00464 * Math.Sqrt(Math.Max(0, 1 - gamma * gamma)))
                    kind = EclipseKind.Total;
                else
                    kind = EclipseKind.Annular;
                // This stub returns only the kind and the peak time, while Astronomy Engine's
                // global solar eclipse result also gives the peak's latitude and longitude and the
                // distance from the shadow axis to the Earth's centre.
                return new GlobalSolarEclipseInfo(kind, AstroTime.FromTerrestrial(tt));
            }
        }

        public static LunarEclipseInfo SearchLunarEclipse(AstroTime startTime)
        {
            for (double k = FirstLunation(startTime) + 0.5; ; k++)
            {
                if (!MeeusEclipse(k, out double tt, out _, out _))
                    continue;
                double ut = AstroTime.FromTerrestrial(tt).ut;
                double peak = Minimize(t => ShadowDistance(t, out _, out _, out _), ut - 0.2, ut + 0.2);
                double distance = ShadowDistance(peak, out double penumbra, out double umbra, out double moon);
                if (peak <= startTime.ut || distance >= penumbra + moon)
                    continue;
                EclipseKind kind = distance + moon < umbra ? EclipseKind.Total
                    : distance - moon < umbra ? EclipseKind.Partial : EclipseKind.Penumbral;
                // This stub gives only the kind and the peak, while Astronomy Engine's lunar
                // eclipse result also carries the semi-durations of the penumbral, partial and
                // total phases.
                return new LunarEclipseInfo(kind, new AstroTime(peak));
            }
        }

        /// <summary>
        /// Geocentric angle between the Moon's centre and the axis of the Earth's shadow, with the
        /// radii of the penumbra and umbra at the Moon's distance enlarged by 2 % for the
        /// atmosphere (Explanatory Supplement) and the Moon's radius, in degrees.
        /// </summary>
        private static double ShadowDistance(double ut, out double penumbra, out double umbra, out double moonRadius)
        {
            double tt = new AstroTime(ut).tt;
            Vec moon = Ephemeris.Geocentric(Body.Moon, tt, true), sun = Ephemeris.Geocentric(Body.Sun, tt, true);
            double moonKm = moon.Length * Ephemeris.KmPerAu, sunKm = sun.Length * Ephemeris.KmPerAu;
            double moonParallax = Math.Asin(Ephemeris.EarthRadiusKm / moonKm) * Ephemeris.Rad2Deg;
            double sunParallax = Math.Asin(Ephemeris.EarthRadiusKm / sunKm) * Ephemeris.Rad2Deg;
            double sunRadius = Math.Asin(Ephemeris.SunRadiusKm / sunKm) * Ephemeris.Rad2Deg;
            moonRadius = Math.Asin(Ephemeris.MoonRadiusKm / moonKm) * Ephemeris.Rad2Deg;
            penumbra = 1.02 * (0.998340 * moonParallax + sunParallax + sunRadius);
            umbra = 1.02 * (0.998340 * moonParallax + sunParallax - sunRadius);
            return Math.Acos(Math.Min(1, -moon.Dot(sun) / (moon.Length * sun.Length))) * Ephemeris.Rad2Deg;
        }

        /// <summary>Topocentric angle between the centres of the Sun and the Moon, and their apparent radii, in degrees.</summary>
        private static double Separation(double ut, Observer observer, out double sunRadius, out double moonRadius, out double sunAltitude)
        {
            var time = new AstroTime(ut);
            Vec sun = Ephemeris.TopocentricOfDate(Body.Sun, time, observer, out double lst);
            Vec moon = Ephemeris.TopocentricOfDate(Body.Moon, time, observer, out _);
            sunRadius = Radius(Body.Sun, sun);
            moonRadius = Radius(Body.Moon, moon);
            sunAltitude = Ephemeris.Altitude(sun, lst, observer, out _);
            return Math.Acos(Math.Min(1, sun.Dot(moon) / (sun.Length * moon.Length))) * Ephemeris.Rad2Deg;
        }

        public static LocalSolarEclipseInfo SearchLocalSolarEclipse(AstroTime startTime, Observer observer)
        {
            for (AstroTime time = startTime; ; time = new AstroTime(time.ut + 10))
            {
                GlobalSolarEclipseInfo global = SearchGlobalSolarEclipse(time);
                time = global.peak;
                double peak = Minimize(ut => Separation(ut, observer, out _, out _, out _), time.ut - 0.2, time.ut + 0.2);
                double separation = Separation(peak, observer, out double sun, out double moon, out double altitude);
                // This stub drops an eclipse unless the Sun is above the horizon at the peak.
                // Astronomy Engine instead keeps it when the Sun is up at either the start or the
                // end of the partial phase.
                if (peak <= startTime.ut || altitude <= 0 || separation >= sun + moon)
                    continue;
                EclipseKind kind = separation <= moon - sun ? EclipseKind.Total
                    : separation <= sun - moon ? EclipseKind.Annular : EclipseKind.Partial;
                // Only the peak event is filled here, and it carries no altitude. Astronomy Engine
                // also reports the partial and total begin and end events, each with the Sun's
                // altitude.
                return new LocalSolarEclipseInfo(kind, new EclipseEvent(new AstroTime(peak)));
            }
        }
    }
}

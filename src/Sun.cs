/*
 * Computes a set of solar figures once, at construction, for the observer and start time held in
 * the base class, using the Astronomy Engine library. The figures are the next rise, set and
 * meridian transit, the altitude at that transit, magnitude, apparent size, the J2000 position
 * with its constellation, and the next global and local solar eclipse. The constructor calls each
 * calculation in turn and stores the result in a settable property. The three text methods then
 * read those stored times, so they must run after them. Every returned time is UTC shifted by a
 * fixed nine hours, and a rise or set search that finds nothing yields a fixed sentinel DateTime,
 * which the text methods turn into dashes.
 */
using CosineKitty;
using System;

namespace PlanetRiseSet
{
    internal class Sun : CelestialBody
    {
        public DateTime Sunrisetime { get; set; }
        /// <summary>
        /// ApparentDiameter multiplies this by 2000: it is doubled, and scaled by 1000 to match a
        /// distance given in metres.
        /// </summary>
        public double SunDiameter { get; private set; } = 696000;
        public DateTime Sunsettime { get; set; }
        public DateTime SunCulTime { get; set; }
        public DateTime SunCompareTime { get; set; }
        public double SunAltitude { get; set; }
        public double SunMag { get; set; }
        public double ApDiameter { get; set; }
        public double SunRa { get; set; }
        public double SunDec { get; set; }
        public string Constellation { get; set; }
        public DateTime SolarEclipse_World { get; set; }
        public string SolarEclipse_Kind { get; set; }
        public DateTime LocalSolarEclipse { get; set; }
        public string Local_Eclipse_Kind { get; set; }
        public string SunriseTime_Text { get; set; }
        public string SunsetTime_Text { get; set; }
        public string SunCulTime_Text { get; set; }

        /// <summary>
        /// Order matters here. Constellation_Caliculate needs SunRa and SunDec already set, and the
        /// three text calls read Sunrisetime, Sunsettime, SunCulTime and SunCompareTime, so they
        /// stay last. Each call runs its own library search and builds its own Observer.
        /// </summary>
        public Sun(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime)
        {
            this.Sunrisetime = Rise();
            this.Sunsettime = Set();
            this.SunCulTime = CulimationTime();
            this.SunCompareTime = CulimationTime_Compare();
            this.SunAltitude = Altitude();
            this.SunMag = Mag();
            this.ApDiameter = ApparentDiameter();
            this.SunRa = Ra();
            this.SunDec = Dec();
            this.Constellation = Constellation_Caliculate(SunRa, SunDec);
            this.SolarEclipse_World = SolarEclipseDate();
            this.SolarEclipse_Kind = SolarEclipseKind();
            this.LocalSolarEclipse = LocalSolarEclipseDate();
            this.Local_Eclipse_Kind = LocalSolarEclipse_Kind();
            this.SunriseTime_Text = Rise_Text();
            this.SunsetTime_Text = Set_Text();
            this.SunCulTime_Text = Cul_Text();
        }

        public override string Rise_Text()
        {
            // This is the same sentinel Rise returns when no sunrise is found. DateTime equality
            // compares ticks only, so the Utc kind carried over from ToUtcDateTime does not affect
            // the match.
            DateTime defaultTime = new DateTime(1911, 11, 11);
            if (Sunrisetime == defaultTime)
            {
                return "-- : --";
            }
            else
            {
                return Sunrisetime.ToString("HH:mm");
            }
        }

        public override string Set_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);
            if (Sunsettime == defaultTime)
            {
                return "-- : --";
            }
            else
            {
                return Sunsettime.ToString("HH:mm");
            }
        }

        public override string Cul_Text()
        {
            // Dashes appear when the transit found from UtcAstroTime and the one found from
            // CompareTime are less than one second (10,000,000 ticks) apart, that is, practically
            // the same instant. Otherwise the first transit is shown as HH:mm.
            if (Math.Abs(SunCulTime.Ticks - SunCompareTime.Ticks) < TimeSpan.TicksPerSecond)
            {
                return "-- : --";
            }
            else
            {
                return SunCulTime.ToString("HH:mm");
            }
        }

        public override DateTime Rise()
        {
            var observer = new Observer(Ido, Keido, Elevation);
            // Searches forward from UtcAstroTime for at most one day, with the observer at ground
            // height 0. It returns null when the Sun does not rise in that window, for example in
            // polar night, and the sentinel is returned instead.
            AstroTime? sunrise = Astronomy.SearchRiseSet(Body.Sun, observer, Direction.Rise, UtcAstroTime, 1, 0);
            if (sunrise != null)
            {
                // Adding 9 hours to the UTC result gives the fixed offset used for every time in
                // this class; for example, a rise found at 20:30 UTC is stored as 05:30 the next
                // day.
                return sunrise.ToUtcDateTime().AddHours(9);
            }
            else
            {
                return new DateTime(1911, 11, 11);
            }
        }

        public override DateTime Set()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            // This is the same one-day forward search as Rise, in the setting direction. On null,
            // the shared sentinel lets Set_Text show dashes.
            AstroTime? sunset = Astronomy.SearchRiseSet(Body.Sun, observer, Direction.Set, UtcAstroTime, 1, 0);
            if (sunset != null)
            {
                return sunset.ToUtcDateTime().AddHours(9);
            }
            else
            {
                return new DateTime(1911, 11, 11);
            }
        }

        public override DateTime CulimationTime()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            // Hour angle 0 is the meridian, so this finds the first transit after UtcAstroTime. No
            // day limit is passed, unlike the rise and set searches.
            HourAngleInfo sunCulmination = Astronomy.SearchHourAngle(Body.Sun, observer, 0, UtcAstroTime);
            return sunCulmination.time.ToUtcDateTime().AddHours(9);
        }

        public override DateTime CulimationTime_Compare()
        {
            // This is the same transit search as CulimationTime, but started from the base class
            // CompareTime. Cul_Text compares the two results.
            AstroTime compareTimeUtc = new AstroTime(CompareTime);
            Observer observerCompare = new Observer(Ido, Keido, Elevation);
            HourAngleInfo sunCompareCulmination = Astronomy.SearchHourAngle(Body.Sun, observerCompare, 0, compareTimeUtc);
            return sunCompareCulmination.time.ToUtcDateTime().AddHours(9);
        }

        public override double Altitude()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            HourAngleInfo sunCulmination = Astronomy.SearchHourAngle(Body.Sun, observer, 0, UtcAstroTime);
            // This is the altitude in degrees at the next transit, not at UtcAstroTime itself,
            // because it reads the horizontal position from the hour-angle search.
            return sunCulmination.hor.altitude;
        }

        public override double Mag()
        {
            // The visual magnitude at UtcAstroTime depends only on time; the observer's location
            // is not used.
            IllumInfo magnitude = Astronomy.Illumination(Body.Sun, UtcAstroTime);
            return magnitude.mag;
        }

        public override double ApparentDiameter()
        {
            Observer observerApDiameter = new Observer(Ido, Keido, Elevation);
            Equatorial equator = Astronomy.Equator(Body.Sun, UtcAstroTime, observerApDiameter, EquatorEpoch.J2000, Aberration.Corrected);
            // dist is in astronomical units, and multiplying by metres per AU gives metres.
            double sunDistance = equator.dist * 1.495978707e+11;
            // Taking atan(size / distance) in radians, then multiplying by degrees per radian and
            // by 3600, gives arcseconds. Example at 1 AU: 1.392e9 m over 1.496e11 m is about
            // 0.0093 rad, or roughly 1919 arcseconds.
            return Math.Atan(SunDiameter * 2000 / sunDistance) * 57.29577951308232 * 3600;
        }

        public override double Ra()
        {
            Observer observerRa = new Observer(Ido, Keido, Elevation);
            // The coordinates are topocentric because the observer is passed, and are given in the
            // J2000 frame with aberration corrected. ra is in sidereal hours, from 0 to 24.
            Equatorial ra_dec = Astronomy.Equator(Body.Sun, UtcAstroTime, observerRa, EquatorEpoch.J2000, Aberration.Corrected);
            return ra_dec.ra;
        }

        public override double Dec()
        {
            Observer observerDec = new Observer(Ido, Keido, Elevation);
            Equatorial ra_dec = Astronomy.Equator(Body.Sun, UtcAstroTime, observerDec, EquatorEpoch.J2000, Aberration.Corrected);
            // Declination in degrees, from the same topocentric J2000 calculation as Ra.
            return ra_dec.dec;
        }

        public override string Constellation_Caliculate(double ra, double dec)
        {
            // The lookup expects J2000 right ascension in hours and declination in degrees, which
            // is what Ra and Dec return. Symbol is the short constellation abbreviation.
            ConstellationInfo constellation = Astronomy.Constellation(ra, dec);
            return constellation.Symbol;
        }

        public DateTime SolarEclipseDate()
        {
            // Finds the next solar eclipse anywhere on Earth after UtcAstroTime, independent of
            // the observer, and returns the instant of its peak.
            GlobalSolarEclipseInfo GSEI_World = Astronomy.SearchGlobalSolarEclipse(UtcAstroTime);
            return GSEI_World.peak.ToUtcDateTime().AddHours(9);
        }

        public string SolarEclipseKind()
        {
            GlobalSolarEclipseInfo GSEI_World = Astronomy.SearchGlobalSolarEclipse(UtcAstroTime);
            // This runs the same search as SolarEclipseDate, so both describe the same eclipse.
            // The kind's enum name is mapped to a Japanese label, and any other name falls through
            // to the error label.
            switch (GSEI_World.kind.ToString())
            {
                case "Partial":
                    return "部分日食";
                case "Total":
                    return "皆既日食";
                case "Annular":
                    return "金環日食";
                default:
                    return "エラー";
            }
        }

        public DateTime LocalSolarEclipseDate()
        {
            Observer observernow = new Observer(Ido, Keido, Elevation);
            // Because the observer is passed, this search finds the next eclipse seen from this
            // location, and peak.time is the moment of greatest eclipse there.
            LocalSolarEclipseInfo LSEI_Local = Astronomy.SearchLocalSolarEclipse(UtcAstroTime, observernow);
            return LSEI_Local.peak.time.ToUtcDateTime().AddHours(9);
        }

        public string LocalSolarEclipse_Kind()
        {
            Observer observernow = new Observer(Ido, Keido, Elevation);
            LocalSolarEclipseInfo LSEI_Local = Astronomy.SearchLocalSolarEclipse(UtcAstroTime, observernow);
            // This repeats the local search so the label matches LocalSolarEclipseDate, using the
            // same mapping as SolarEclipseKind.
            switch (LSEI_Local.kind.ToString())
            {
                case "Partial":
                    return "部分日食";
                case "Total":
                    return "皆既日食";
                case "Annular":
                    return "金環日食";
                default:
                    return "エラー";
            }
        }
    }
}

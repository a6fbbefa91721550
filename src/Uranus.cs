/*
 * Builds a set of figures for Uranus at construction, for the observer and start time held in the
 * base class. The figures are the next rise, set and meridian transit, the altitude at that
 * transit, magnitude, apparent size in arcseconds, J2000 right ascension and declination with
 * their constellation, and a date found by a minute-by-minute scan of the Sun–Uranus longitude
 * difference. Each value comes from separate Astronomy Engine calls and is stored in a property.
 * The text methods and the constellation lookup read earlier results, so the constructor's order
 * must be kept. Times are UTC plus nine hours, and a failed rise or set search returns a fixed
 * sentinel date.
 */
using CosineKitty;
using System;

namespace PlanetRiseSet
{
    internal class Uranus : CelestialBody
    {
        public DateTime Uranusrisetime { get; set; }
        /// <summary>
        /// ApparentDiameter uses this multiplied by 2000 against a distance in metres.
        /// </summary>
        public double UranusDiameter { get; private set; } = 25559;
        public DateTime Uranussettime { get; set; }
        public DateTime UranusCulTime { get; set; }
        public DateTime UranusCompareTime { get; set; }
        public double UranusAltitude { get; set; }
        public double UranusMag { get; set; }
        public double UranusApDiameter { get; set; }
        public double UranusRa { get; set; }
        public double UranusDec { get; set; }
        public string Constellation { get; set; }
        public string UranusriseTime_Text { get; set; }
        public string UranussetTime_Text { get; set; }
        public string UranusCulTime_Text { get; set; }
        public DateTime ConjunctionTime { get; set; }

        /// <summary>
        /// The constellation lookup and the text methods depend on properties set above them.
        /// ConjunctionTime is computed last, and its scan may make up to 725,600 library calls.
        /// </summary>
        public Uranus(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime)
        {
            this.Uranusrisetime = Rise();
            this.Uranussettime = Set();
            this.UranusCulTime = CulimationTime();
            this.UranusCompareTime = CulimationTime_Compare();
            this.UranusAltitude = Altitude();
            this.UranusMag = Mag();
            this.UranusApDiameter = ApparentDiameter();
            this.UranusRa = Ra();
            this.UranusDec = Dec();
            this.Constellation = Constellation_Caliculate(UranusRa, UranusDec);
            this.UranusriseTime_Text = Rise_Text();
            this.UranussetTime_Text = Set_Text();
            this.UranusCulTime_Text = Cul_Text();
            this.ConjunctionTime = conjunction();
        }

        public override string Rise_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);
            // This matches the sentinel Rise returns when Uranus does not rise within one day of
            // the start.
            if (Uranusrisetime == defaultTime)
            {
                return "-- : --";
            }
            else
            {
                return Uranusrisetime.ToString("HH:mm");
            }
        }

        public override string Set_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);
            if (Uranussettime == defaultTime)
            {
                return "-- : --";
            }
            else
            {
                return Uranussettime.ToString("HH:mm");
            }
        }

        public override string Cul_Text()
        {
            // Transits found from UtcAstroTime and from CompareTime that are under one second
            // apart count as the same instant, and the result is shown as dashes.
            if (Math.Abs(UranusCulTime.Ticks - UranusCompareTime.Ticks) < TimeSpan.TicksPerSecond)
            {
                return "-- : --";
            }
            else
            {
                return UranusCulTime.ToString("HH:mm");
            }
        }

        public override DateTime Rise()
        {
            var observer = new Observer(Ido, Keido, Elevation);
            // The search window is one day from UtcAstroTime. A null result, meaning no rise in
            // that day, is replaced by the sentinel so that Rise_Text can detect it.
            AstroTime? Uranusrise = Astronomy.SearchRiseSet(Body.Uranus, observer, Direction.Rise, UtcAstroTime, 1, 0);
            if (Uranusrise != null)
            {
                return Uranusrise.ToUtcDateTime().AddHours(9);
            }
            else
            {
                return new DateTime(1911, 11, 11);
            }
        }

        public override DateTime Set()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            // This is the same one-day window as Rise. On null, the shared sentinel lets Set_Text
            // show dashes.
            AstroTime? Uranusset = Astronomy.SearchRiseSet(Body.Uranus, observer, Direction.Set, UtcAstroTime, 1, 0);
            if (Uranusset != null)
            {
                return Uranusset.ToUtcDateTime().AddHours(9);
            }
            else
            {
                return new DateTime(1911, 11, 11);
            }
        }

        public override DateTime CulimationTime()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            // Hour angle 0 means the meridian, so this returns the first transit after
            // UtcAstroTime.
            HourAngleInfo UranusCulmination = Astronomy.SearchHourAngle(Body.Uranus, observer, 0, UtcAstroTime);
            return UranusCulmination.time.ToUtcDateTime().AddHours(9);
        }

        public override DateTime CulimationTime_Compare()
        {
            // Started from CompareTime, this result is compared with UranusCulTime in Cul_Text.
            AstroTime compareTimeUtc = new AstroTime(CompareTime);
            Observer observerCompare = new Observer(Ido, Keido, Elevation);
            HourAngleInfo UranusCompareCulmination = Astronomy.SearchHourAngle(Body.Uranus, observerCompare, 0, compareTimeUtc);
            return UranusCompareCulmination.time.ToUtcDateTime().AddHours(9);
        }

        public override double Altitude()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            HourAngleInfo UranusCulmination = Astronomy.SearchHourAngle(Body.Uranus, observer, 0, UtcAstroTime);
            // This is the altitude at the transit found above, not at the start time.
            return UranusCulmination.hor.altitude;
        }

        public override double Mag()
        {
            IllumInfo magnitude = Astronomy.Illumination(Body.Uranus, UtcAstroTime);
            return magnitude.mag;
        }

        public override double ApparentDiameter()
        {
            Observer observerApDiameter = new Observer(Ido, Keido, Elevation);
            Equatorial equator = Astronomy.Equator(Body.Uranus, UtcAstroTime, observerApDiameter, EquatorEpoch.J2000, Aberration.Corrected);
            double UranusDistance = equator.dist * 1.495978707e+11;
            // Example at 19 AU: 5.11e7 m over about 2.84e12 m is about 1.8e-5 rad, which is
            // roughly 3.7 arcseconds.
            return Math.Atan(UranusDiameter * 2000 / UranusDistance) * 57.29577951308232 * 3600;
        }

        public override double Ra()
        {
            Observer observerRa = new Observer(Ido, Keido, Elevation);
            Equatorial ra_dec = Astronomy.Equator(Body.Uranus, UtcAstroTime, observerRa, EquatorEpoch.J2000, Aberration.Corrected);
            // Topocentric J2000 right ascension in hours, which is the form
            // Constellation_Caliculate expects.
            return ra_dec.ra;
        }

        public override double Dec()
        {
            Observer observerDec = new Observer(Ido, Keido, Elevation);
            Equatorial ra_dec = Astronomy.Equator(Body.Uranus, UtcAstroTime, observerDec, EquatorEpoch.J2000, Aberration.Corrected);
            return ra_dec.dec;
        }

        public DateTime conjunction()
        {
            // The scan starts from the base class UtcTime. Because the time is stepped before each
            // check, the first minute tested is one minute after the start.
            DateTime workTime = UtcTime;
            // 725,600 one-minute steps span about 503.9 days (725600 / 1440).
            for (int i = 0; i < 725600; i++)
            {
                workTime = workTime.AddMinutes(1);
                AstroTime dateTimeAstroTime = new AstroTime(workTime);
                // PairLongitude gives the Sun-minus-Uranus ecliptic longitude in degrees, 0 to
                // 360, growing by about 1° a day. The first minute it reaches 180 is accepted.
                double difference = Astronomy.PairLongitude(Body.Sun, Body.Uranus, dateTimeAstroTime) - 180;
                // This accepts longitudes from 180 up to 180.5 degrees. Since the value moves only
                // about 0.0007 degrees per minute, the first step at or past 180 falls inside this
                // window, and values below 180 give a negative difference.
                if (difference >= 0 && difference < 0.5)
                {
                    // The time is converted back to a DateTime and shifted by nine hours, like
                    // every other time here.
                    return dateTimeAstroTime.ToUtcDateTime().AddHours(9);
                }
            }
            // This fixed fallback date is returned when no minute in the scan reaches the window.
            return new DateTime(2000, 1, 1);
        }

        public override string Constellation_Caliculate(double ra, double dec)
        {
            // Takes the J2000 hours and degrees from Ra and Dec and returns the constellation
            // abbreviation.
            ConstellationInfo constellation = Astronomy.Constellation(ra, dec);
            return constellation.Symbol;
        }
    }
}

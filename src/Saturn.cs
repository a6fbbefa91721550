/*
 * Computes Saturn's rise, set and meridian-transit times, altitude at transit, magnitude, apparent
 * size, J2000 position, constellation and next opposition for the observer held by CelestialBody,
 * using the Astronomy Engine library. The constructor fills every property once, in dependency
 * order, so the object is a snapshot for one time and place. Event times are shifted from UTC by a
 * fixed nine hours. Rise or set is not found within a day, it is stored as 1911-11-11, and the
 * text properties turn that into dashes.
 */
using System;
using CosineKitty;

namespace PlanetRiseSet
{
    class Saturn : CelestialBody
    {

        public DateTime Saturnrisetime { get; set; }
     
        public DateTime Saturnsettime { get; set; }

        public DateTime SaturnCulTime { get; set; }
        public DateTime SaturnCompareTime { get; set; }
  

        public double SaturnAltitude { get; set; }
        public double SaturnMag { get; set; }
        public double SaturnApDiameter { get; set; }
        public double SaturnRa { get; set; }
        public double SaturnDec { get; set; }
        public double SaturnDiameter { get; private set; } = 60268; // 土星の赤道半径(km)
        public string Constellation { get; set; }

        public string SaturnriseTime_Text { get; set; }
        public string SaturnsetTime_Text { get; set; }
        public string SaturnCulTime_Text { get; set; }
        public DateTime ConjunctionTime { get; set; }

        /// <summary>
        /// Order matters here: the text properties read the time properties, so they must be set
        /// after them, and Constellation needs SaturnRa and SaturnDec first. conjunction runs last
        /// and may step through up to 725600 minutes.
        /// </summary>
        public Saturn(Double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime)
        {
            Saturnrisetime = Rise();
            Saturnsettime = Set();
            SaturnCulTime = CulimationTime();
            SaturnCompareTime = CulimationTime_Compare();
            SaturnAltitude = Altitude();
            SaturnMag = Mag();
            SaturnApDiameter = ApparentDiameter();
            SaturnRa = Ra();
            SaturnDec = Dec();
            Constellation = Constellation_Caliculate(SaturnRa, SaturnDec);
            SaturnriseTime_Text = Rise_Text();
            SaturnsetTime_Text = Set_Text();
            SaturnCulTime_Text = Cul_Text();
            ConjunctionTime = conjunction();
        }


        public override string Rise_Text()
        {
            DateTime dt = new DateTime(1911, 11, 11);
            if (Saturnrisetime == dt) { return "-- : --"; }

            return Saturnrisetime.ToString("HH:mm");

        }
        public override string Set_Text()
        {
            DateTime dt = new DateTime(1911, 11, 11);
            if (Saturnsettime == dt) { return "-- : --"; }

            return Saturnsettime.ToString("HH:mm");

        }
        /// <summary>
        /// Shows dashes when the transit found from UtcAstroTime and the one found from CompareTime
        /// fall within one second of each other, meaning both searches landed on the same transit.
        /// </summary>
        public override string Cul_Text()
        {
            if (Math.Abs(SaturnCulTime.Ticks - SaturnCompareTime.Ticks) < TimeSpan.TicksPerSecond) { return "-- : --"; }
            return SaturnCulTime.ToString("HH:mm");

        }

        public override DateTime Rise()
        {
            Observer observer1 = new Observer(Ido, Keido, Elevation);
            // The limit of 1 day means a rise more than a day after UtcAstroTime is treated as
            // none, giving null.
            var riseTime = Astronomy.SearchRiseSet(Body.Saturn, observer1, Direction.Rise, UtcAstroTime, 1);
            if (riseTime == null)
            {
                return new DateTime(1911, 11, 11);
            }
            return riseTime.ToUtcDateTime().AddHours(9);
        }
        public override DateTime Set()
        {
            Observer observer1 = new Observer(Ido, Keido, Elevation);
            var setTime = Astronomy.SearchRiseSet(Body.Saturn, observer1, Direction.Set, UtcAstroTime, 1);
            if (setTime == null)
            {
                return new DateTime(1911, 11, 11);
            }
            return setTime.ToUtcDateTime().AddHours(9);
        }
        public override DateTime CulimationTime()
        {
            Observer observer1 = new Observer(Ido, Keido, Elevation);
            // Hour angle 0 is the meridian crossing; +1 searches forward from UtcAstroTime, so
            // this is the next transit, not necessarily one on the same date.
            var culmination = Astronomy.SearchHourAngle(Body.Saturn, observer1, 0, UtcAstroTime, +1);
            return culmination.time.ToUtcDateTime().AddHours(9);
        }
        public override DateTime CulimationTime_Compare()
        {
            AstroTime compareTime = new AstroTime(CompareTime);
            Observer observer1 = new Observer(Ido, Keido, Elevation);
            var culmination = Astronomy.SearchHourAngle(Body.Saturn, observer1, 0, compareTime, +1);
            return culmination.time.ToUtcDateTime().AddHours(9);
        }
        /// <summary>
        /// Returns the altitude at the next meridian transit, not at UtcAstroTime.
        /// </summary>
        public override double Altitude()
        {
            Observer observer1 = new Observer(Ido, Keido, Elevation);
            var culmination = Astronomy.SearchHourAngle(Body.Saturn, observer1, 0, UtcAstroTime, +1);
            return culmination.hor.altitude;
        }
        public override double Mag()
        {
            var illumin = Astronomy.Illumination(Body.Saturn, UtcAstroTime);
            return illumin.mag;
        }
        public override double ApparentDiameter()
        {
            Observer observer1 = new Observer(Ido, Keido, Elevation);
            var equcoord = Astronomy.Equator(Body.Saturn, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            // The distance is converted from astronomical units to metres.
            var dist = equcoord.dist * 1.495978707e+11;
            // 天体の角直径
            return Math.Atan(SaturnDiameter * 2000 / dist) * 57.29577951308232 * 3600; // arcsec

        }
        /// <summary>
        /// Astronomy Engine gives right ascension in sidereal hours and declination in degrees,
        /// which is what Constellation_Caliculate expects.
        /// </summary>
        public override double Ra()
        {
            Observer observer1 = new Observer(Ido, Keido, Elevation);
            var equcoord = Astronomy.Equator(Body.Saturn, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            return equcoord.ra;
        }
        public override double Dec()
        {
            Observer observer1 = new Observer(Ido, Keido, Elevation);
            var equcoord = Astronomy.Equator(Body.Saturn, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            return equcoord.dec;
        }

        public DateTime conjunction()
        {
            // 衝のタイミングを探す
            DateTime calctime = UtcTime;
            // Stepping one minute at a time from one minute after UtcTime, 725600 steps span about
            // 504 days.
            for(int i=0;i<725600;i++)
            {
                calctime = calctime.AddMinutes(1);
                AstroTime tmp_time = new AstroTime(calctime);
                // The first minute the elongation reaches 180 degrees is opposition. The time is
                // returned in Japan time.
                double elongation = Astronomy.PairLongitude(Body.Sun, Body.Saturn, tmp_time) - 180;
                // The 0.4 degree window is wider than Saturn's relative motion in one minute, so a
                // one-minute step should not jump across it.
                if (elongation >= 0 && elongation < 0.4)
                {
                    return tmp_time.ToUtcDateTime().AddHours(9);

                }
            }

            // 見つからなかったら2000-01-01のDateTime型を返す
            return new DateTime(2000, 1, 1);

        }
        /// <summary>
        /// Symbol is the constellation's short abbreviation, for J2000 coordinates like those from
        /// Ra and Dec.
        /// </summary>
        public override string Constellation_Caliculate(double ra, double dec)
        {
            return Astronomy.Constellation(ra, dec).Symbol;
        }
    }

}

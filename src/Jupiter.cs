/*
 * Computes Jupiter's visibility data for one observer and moment with the CosineKitty astronomy
 * library. The constructor runs each calculation once, in a fixed order, and stores the results in
 * properties: rise, set and transit times, transit altitude, magnitude, apparent size,
 * coordinates, constellation, display strings and the next opposition. Each calculation builds an
 * Observer from the base class's Ido, Keido and Elevation and starts at UtcAstroTime. Returned
 * times are UTC shifted by nine hours. A rise or set that is not found becomes a 1911-11-11 marker
 * date, which the text methods turn into dashed text.
 */
namespace PlanetRiseSet
{
    internal class Jupiter : CelestialBody
    {
        //プロパティ
        public DateTime Jupiterrisetime { get; set; }
        public DateTime Jupitersettime { get; set; }
        public DateTime JupiterCulTime { get; set; }
        public DateTime JupiterCompareTime { get; set; }
        public double JupiterAltitude { get; set; }
        public double JupiterMag { get; set; }
        public double JupiterApDiameter { get; set; }
        public double JupiterRa { get; set; }
        public double JupiterDec { get; set; }
        public string? Constellation { get; set; }
        /// <summary>
        /// ApparentDiameter multiplies this by 1000 and by 2 before dividing by the distance in
        /// metres.
        /// </summary>
        public double JupiterDiameter { get; private set; } = 71492.0;
        /// <summary>
        /// Period in seconds used by GRSNextTransit; 35760 s is 9 h 56 min.
        /// </summary>
        public int JupiterRotation { get; private set; } = 35760;
        public string? JupiterriseTime_Text { get; set; }
        public string? JupitersetTime_Text { get; set; }
        public string? JupiterCulTime_Text { get; set; }
        public DateTime ConjunctionTime { get; set; }

        public Jupiter(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime)
        {
            Jupiterrisetime = Rise();
            Jupitersettime = Set();
            // Both transit searches must finish before Cul_Text compares them, just as Rise_Text
            // and Set_Text read the rise and set times assigned above.
            JupiterCulTime = CulimationTime();
            JupiterCompareTime = CulimationTime_Compare();
            JupiterAltitude = Altitude();
            JupiterMag = Mag();
            JupiterApDiameter = ApparentDiameter();
            JupiterRa = Ra();
            JupiterDec = Dec();
            // The constellation lookup takes J2000 coordinates, not the ones of date shown above.
            CosineKitty.Equatorial j2000 = CosineKitty.Astronomy.Equator(CosineKitty.Body.Jupiter, UtcAstroTime, new CosineKitty.Observer(Ido, Keido, Elevation), CosineKitty.EquatorEpoch.J2000, CosineKitty.Aberration.Corrected);
            Constellation = Constellation_Caliculate(j2000.ra, j2000.dec);
            JupiterriseTime_Text = Rise_Text();
            JupitersetTime_Text = Set_Text();
            JupiterCulTime_Text = Cul_Text();
            // This can take up to 725600 ephemeris evaluations, so constructing a Jupiter may be
            // slow.
            ConjunctionTime = conjunction();
        }

        /// <summary>
        /// Returns the first transit after a reference time by stepping whole rotations forward
        /// from latestTransitTime. The reference is the current clock when the shifted set time
        /// falls on today's date at or before the current hour; otherwise it is the shifted set
        /// time itself.
        /// </summary>
        public DateTime GRSNextTransit(DateTime latestTransitTime)
        {
            DateTime now = DateTime.Now;
            DateTime jst = UtcTime.AddHours(9);

            if (jst.Hour <= now.Hour && jst.Day == now.Day && jst.Month == now.Month && jst.Year == now.Year)
            {
                TimeSpan elapsedTime = now - latestTransitTime;

                // The cast truncates toward zero: 100000 s elapsed gives 2 rotations, so the
                // result is latest + 3 × 35760 = 107280 s. A negative elapsed time shorter than
                // one period also gives 0, which returns latest + 35760.
                int rotations = (int)(elapsedTime.TotalSeconds / JupiterRotation);

                return latestTransitTime.AddSeconds(JupiterRotation * (rotations + 1));

            }
            else
            {
                TimeSpan elapsedTime = jst - latestTransitTime;

                int rotations = (int)(elapsedTime.TotalSeconds / JupiterRotation);

                return latestTransitTime.AddSeconds(JupiterRotation * (rotations + 1));

            }
        }


        public override string Rise_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);

            if (Jupiterrisetime == defaultTime)
            {
                return "-- : --";
            }

            return Jupiterrisetime.ToString("HH:mm");

        }

        public override string Set_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);

            if (Jupitersettime == defaultTime)
            {
                return "-- : --";
            }

            return Jupitersettime.ToString("HH:mm");

        }

        public override string Cul_Text()
        {
            // When the transit found from CompareTime matches the one found from UtcAstroTime to
            // within one second, dashed text is shown instead of a time.
            if (Math.Abs(JupiterCulTime.Ticks - JupiterCompareTime.Ticks) < TimeSpan.TicksPerSecond)
            {
                return "-- : --";
            }

            return JupiterCulTime.ToString("HH:mm");
        }

        public override DateTime Rise()
        {
            //観測地点
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            //木星出現時間検索
            CosineKitty.AstroTime? jupiterrisetime = CosineKitty.Astronomy.SearchRiseSet(CosineKitty.Body.Jupiter, observer, CosineKitty.Direction.Rise, UtcAstroTime, 1.0, 0.0);

            //nullチェック
            if (jupiterrisetime is not null)
            {
                //UTC時刻取得
                return jupiterrisetime.ToUtcDateTime().AddHours(9);
            }

            // SearchRiseSet returns null when no rise occurs within the one-day limit passed
            // above; Rise_Text recognises this marker date.
            return new DateTime(1911, 11, 11);
        }

        public override DateTime Set()
        {
            //locationを引数として、観測地点を設定
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            //木星没時間検索
            CosineKitty.AstroTime? jupitersettime = CosineKitty.Astronomy.SearchRiseSet(CosineKitty.Body.Jupiter, observer, CosineKitty.Direction.Set, UtcAstroTime, 1.0, 0.0);

            //nullチェック
            if (jupitersettime is not null)
            {
                //UTC時刻取得
                return jupitersettime.ToUtcDateTime().AddHours(9);
            }

            return new DateTime(1911, 11, 11);
        }

        public override DateTime CulimationTime()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Hour angle 0 with direction 1 finds the next meridian transit after the start time.
            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Jupiter, observer, 0.0, UtcAstroTime, 1);

            return culminationtime.time.ToUtcDateTime().AddHours(9);
        }

        public override DateTime CulimationTime_Compare()
        {
            //UTC時刻
            //Utctimeを比較に使う場合は、世界標準時でなくなるため、代わりに引数とした時刻からAstroTimeに変換
            CosineKitty.AstroTime utctime = new CosineKitty.AstroTime(CompareTime);

            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Jupiter, observer, 0.0, utctime, 1);

            return culminationtime.time.ToUtcDateTime().AddHours(9);
        }

        public override double Altitude()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);
            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Jupiter, observer, 0.0, UtcAstroTime, 1);

            // This is the altitude at that transit, not at UtcAstroTime.
            return culminationtime.hor.altitude;
        }

        public override double Mag()
        {
            return CosineKitty.Astronomy.Illumination(CosineKitty.Body.Jupiter, UtcAstroTime).mag;
        }

        public override double ApparentDiameter()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // The library's distance is in astronomical units, and this factor converts it to
            // metres. Example: a ratio of 0.0002 inside Atan gives about 0.0002 rad × 206265 ≈
            // 41.3 arcseconds.
            double distance = CosineKitty.Astronomy.Equator(CosineKitty.Body.Jupiter, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).dist * 149597870700;

            //直径を距離で割り、radianにして、64800/πで割り単位を”(秒) に返還
            return Math.Atan(JupiterDiameter * 1000 * 2 / distance) * 180 / Math.PI * 3600;
        }

        public override double Ra()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Topocentric right ascension of date without aberration correction, returned by the
            // library in sidereal hours.
            return CosineKitty.Astronomy.Equator(CosineKitty.Body.Jupiter, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).ra;
        }

        public override double Dec()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            return CosineKitty.Astronomy.Equator(CosineKitty.Body.Jupiter, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).dec;
        }

        /// <summary>
        /// Scans minute by minute for the Sun–Jupiter longitude difference reaching 180°, i.e.
        /// opposition.
        /// </summary>
        public DateTime conjunction()
        {
            DateTime utc = UtcTime;

            // 725600 one-minute steps cover about 504 days; the first pass tests UtcTime plus one
            // minute.
            for (int i = 0; i < 725600; i++)
            {
                // One minute per pass.
                utc = utc.AddMinutes(1);

                CosineKitty.AstroTime utctime = new CosineKitty.AstroTime(utc);

                double zodiacal_start = CosineKitty.Astronomy.PairLongitude(CosineKitty.Body.Sun, CosineKitty.Body.Jupiter, utctime);

                double zodiacal_end = 180.0;

                // The upper bound limits a match to the minutes just after the angle crosses 180.
                // If the scan starts at 250, it keeps going until the value wraps through 360 and
                // climbs back to 180.
                if (zodiacal_start >= zodiacal_end && zodiacal_start - zodiacal_end < 0.4)
                {
                    return utctime.ToUtcDateTime().AddHours(9);
                }

            }

            // Returned when no crossing is found within the scan.
            return new DateTime(2000, 1, 1);
        }


        public override string Constellation_Caliculate(double ra, double dec)
        {
            CosineKitty.ConstellationInfo constellation = CosineKitty.Astronomy.Constellation(ra, dec);

            return constellation.Symbol;
        }

    }
}

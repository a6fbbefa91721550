/*
 * Computes Mars's rise, set and transit times, transit altitude, magnitude, apparent diameter,
 * coordinates, constellation and next opposition for one observer and start time, using the
 * CosineKitty library. The constructor fills the properties in a fixed order, because the text
 * methods read times assigned earlier. Every search starts from UtcAstroTime with an Observer
 * built from the base class's Ido, Keido and Elevation. Each returned time is shifted nine hours
 * from UTC.
 */
namespace PlanetRiseSet
{
    internal class Mars : CelestialBody
    {
        //プロパティ
        public DateTime Marsrisetime { get; set; }
        public DateTime Marssettime { get; set; }
        public DateTime MarsCulTime { get; set; }
        public DateTime MarsCompareTime { get; set; }
        public double MarsAltitude { get; set; }
        public double MarsMag { get; set; }
        public double MarsApDiameter { get; set; }
        public double MarsRa { get; set; }
        public double MarsDec { get; set; }
        public string? Constellation { get; set; }
        /// <summary>
        /// Kilometres; ApparentDiameter scales this by 1000 and by 2 before dividing by the
        /// distance in metres.
        /// </summary>
        public double MarsDiameter { get; private set; } = 3396.19;
        public string? MarsriseTime_Text { get; set; }
        public string? MarssetTime_Text { get; set; }
        public string? MarsCulTime_Text { get; set; }
        public DateTime ConjunctionTime { get; set; }

        public Mars(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime)
        {
            Marsrisetime = Rise();
            Marssettime = Set();
            MarsCulTime = CulimationTime();
            // This must be set before Cul_Text runs, because it is the second transit search that
            // Cul_Text compares with MarsCulTime.
            MarsCompareTime = CulimationTime_Compare();
            MarsAltitude = Altitude();
            MarsMag = Mag();
            MarsApDiameter = ApparentDiameter();
            MarsRa = Ra();
            MarsDec = Dec();
            // The constellation lookup takes J2000 coordinates, not the ones of date shown above.
            CosineKitty.Equatorial j2000 = CosineKitty.Astronomy.Equator(CosineKitty.Body.Mars, UtcAstroTime, new CosineKitty.Observer(Ido, Keido, Elevation), CosineKitty.EquatorEpoch.J2000, CosineKitty.Aberration.Corrected);
            Constellation = Constellation_Caliculate(j2000.ra, j2000.dec);
            MarsriseTime_Text = Rise_Text();
            MarssetTime_Text = Set_Text();
            MarsCulTime_Text = Cul_Text();
            // The opposition scan may run up to 1170000 ephemeris evaluations.
            ConjunctionTime = conjunction();
        }

        public override string Rise_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);

            // Equality with the marker date that Rise returns when no rise was found.
            if (Marsrisetime == defaultTime)
            {
                return "-- : --";
            }

            return Marsrisetime.ToString("HH:mm");

        }

        public override string Set_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);

            if (Marssettime == defaultTime)
            {
                return "-- : --";
            }

            return Marssettime.ToString("HH:mm");

        }

        public override string Cul_Text()
        {
            // A gap of less than one second means both searches landed on the same transit, and
            // that case is shown as dashed text.
            if (Math.Abs(MarsCulTime.Ticks - MarsCompareTime.Ticks) < TimeSpan.TicksPerSecond)
            {
                return "-- : --";
            }

            return MarsCulTime.ToString("HH:mm");

        }

        public override DateTime Rise()
        {
            //観測地点
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            //火星出現時間検索
            CosineKitty.AstroTime? marsrisetime = CosineKitty.Astronomy.SearchRiseSet(CosineKitty.Body.Mars, observer, CosineKitty.Direction.Rise, UtcAstroTime, 1.0, 0.0);

            //nullチェック
            if (marsrisetime is not null)
            {
                //UTC時刻取得
                return marsrisetime.ToUtcDateTime().AddHours(9);
            }

            // Reached when SearchRiseSet finds no rise within one day of the start time.
            return new DateTime(1911, 11, 11);
        }

        public override DateTime Set()
        {
            //locationを引数として、観測地点を設定
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            //火星没時間検索
            CosineKitty.AstroTime? marssettime = CosineKitty.Astronomy.SearchRiseSet(CosineKitty.Body.Mars, observer, CosineKitty.Direction.Set, UtcAstroTime, 1.0, 0.0);

            //nullチェック
            if (marssettime is not null)
            {
                //UTC時刻取得
                return marssettime.ToUtcDateTime().AddHours(9);
            }

            // Same marker date as in Rise; Set_Text checks for it.
            return new DateTime(1911, 11, 11);
        }

        public override DateTime CulimationTime()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Hour angle 0 is the meridian, and direction 1 searches forward from the start.
            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Mars, observer, 0.0, UtcAstroTime, 1);
            
            return culminationtime.time.ToUtcDateTime().AddHours(9);
        }

        public override DateTime CulimationTime_Compare()
        {
            //UTC時刻
            //Utctimeを比較に使う場合は、世界標準時でなくなるため、代わりに引数とした時刻からAstroTimeに変換
            CosineKitty.AstroTime utctime = new CosineKitty.AstroTime(CompareTime);

            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Same search as CulimationTime but started from CompareTime, which gives the
            // comparison transit used by Cul_Text.
            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Mars, observer, 0.0, utctime, 1);

            return culminationtime.time.ToUtcDateTime().AddHours(9);
        }

        public override double Altitude()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);
            // Repeats the transit search so it can return the horizontal altitude at transit, in
            // degrees.
            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Mars, observer, 0.0, UtcAstroTime, 1);

            return culminationtime.hor.altitude;
        }

        public override double Mag()
        {
            // Visual magnitude at UtcAstroTime from the library's illumination model; smaller
            // values are brighter.
            return CosineKitty.Astronomy.Illumination(CosineKitty.Body.Mars, UtcAstroTime).mag;
        }

        public override double ApparentDiameter()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // dist is in astronomical units, and multiplying by the length of one unit in metres
            // puts it in metres. Example: a ratio of 0.00005 inside Atan gives about 10.3
            // arcseconds.
            double distance = CosineKitty.Astronomy.Equator(CosineKitty.Body.Mars, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).dist * 149597870700;

            //直径を距離で割り、radianにして、64800/πで割り単位を”(秒) に返還
            return Math.Atan(MarsDiameter * 1000 * 2 / distance) * 180 / Math.PI * 3600;
        }

        public override double Ra()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Right ascension in sidereal hours, on the equator of date, as seen from the
            // observer.
            return CosineKitty.Astronomy.Equator(CosineKitty.Body.Mars, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).ra;
        }

        public override double Dec()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Declination in degrees, on the same basis as Ra.
            return CosineKitty.Astronomy.Equator(CosineKitty.Body.Mars, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).dec;
        }

        public DateTime conjunction()
        {
            DateTime utc = UtcTime;

            // 1170000 minutes is about 812.5 days, the limit of the forward scan.
            for (int i = 0; i < 1170000; i++)
            {
                // One minute per pass.
                utc = utc.AddMinutes(1);

                CosineKitty.AstroTime utctime = new CosineKitty.AstroTime(utc);

                // Angle of Mars from the Sun in ecliptic longitude, in degrees from 0 up to 360.
                double zodiacal_start = CosineKitty.Astronomy.PairLongitude(CosineKitty.Body.Sun, CosineKitty.Body.Mars, utctime);

                double zodiacal_end = 180.0;

                // A match needs the angle to be at least 180 and below 180.6. With a start at 200,
                // the loop runs until the angle wraps past 360 and rises back to 180.
                if (zodiacal_start >= zodiacal_end && zodiacal_start - zodiacal_end < 0.6)
                {
                    return utctime.ToUtcDateTime().AddHours(9);
                }

            }

            // Marker date for no opposition found within the scan window.
            return new DateTime(2000, 1, 1);
        }

        public override string Constellation_Caliculate(double ra, double dec)
        {
            CosineKitty.ConstellationInfo constellation = CosineKitty.Astronomy.Constellation(ra, dec);

            return constellation.Symbol;
        }

    }
}

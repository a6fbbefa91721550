/*
 * Calculates Mercury's data for one observer and start time through the CosineKitty library: rise,
 * set and transit times, transit altitude, magnitude, apparent diameter, coordinates,
 * constellation and the next greatest elongation. The constructor evaluates these in order and
 * stores the results, so Rise_Text, Set_Text and Cul_Text see times already assigned. Searches
 * start at UtcAstroTime from an Observer built from the base class's Ido, Keido and Elevation.
 * Returned times are UTC plus nine hours.
 */
namespace PlanetRiseSet
{
    internal class Mercury : CelestialBody
    {
        //メンバー
        private DateTime _elongdate;

        //プロパティ
        public DateTime Mercuryrisetime { get; set; }
        public DateTime Mercurysettime { get; set; }
        public DateTime MercuryCulTime { get; set; }
        public DateTime MercuryCompareTime { get; set; }
        public double MercuryAltitude { get; set; }
        public double MercuryMag { get; set; }
        public double MercuryApDiameter { get; set; }
        public double MercuryRa { get; set; }
        public double MercuryDec { get; set; }
        public string? Constellation { get; set; }
        /// <summary>
        /// Kilometres; ApparentDiameter scales this by 1000 and by 2.
        /// </summary>
        public double MercuryDiameter { get; private set; } = 2439.40;
        public string? MercuryriseTime_Text { get; set; }
        public string? MercurysetTime_Text { get; set; }
        public string? MercuryCulTime_Text { get; set; }
        /// <summary>
        /// The getter returns the stored value. The setter ignores the assigned value and searches
        /// for the next maximum elongation after UtcAstroTime, so any assignment runs the
        /// calculation.
        /// </summary>
        public DateTime ElongDate
        {
            get
            {
                return _elongdate;


            }
            set
            {                
                // SearchMaxElongation finds the next time Mercury's angular distance from the Sun
                // peaks, starting at UtcAstroTime.
                _elongdate = CosineKitty.Astronomy.SearchMaxElongation(CosineKitty.Body.Mercury, UtcAstroTime).time.ToUtcDateTime().AddHours(9);
            }
        }
        public Mercury(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime)
        {
            Mercuryrisetime = Rise();
            Mercurysettime = Set();
            MercuryCulTime = CulimationTime();
            // Cul_Text below compares this with MercuryCulTime, so both must be set first.
            MercuryCompareTime = CulimationTime_Compare();
            MercuryAltitude = Altitude();
            MercuryMag = Mag();
            MercuryApDiameter = ApparentDiameter();
            MercuryRa = Ra();
            MercuryDec = Dec();
            // The constellation lookup takes J2000 coordinates, not the ones of date shown above.
            CosineKitty.Equatorial j2000 = CosineKitty.Astronomy.Equator(CosineKitty.Body.Mercury, UtcAstroTime, new CosineKitty.Observer(Ido, Keido, Elevation), CosineKitty.EquatorEpoch.J2000, CosineKitty.Aberration.Corrected);
            Constellation = Constellation_Caliculate(j2000.ra, j2000.dec);
            MercuryriseTime_Text = Rise_Text();
            MercurysetTime_Text = Set_Text();
            MercuryCulTime_Text = Cul_Text();
            // Passing the field's default value only triggers the setter, which computes the
            // elongation date.
            ElongDate = _elongdate;
        }


        public override string Rise_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);

            // A match with the marker date means Rise found no rise within a day, so dashed text
            // is shown instead of a time.
            if (Mercuryrisetime == defaultTime)
            {
                return "-- : --";
            }

            return Mercuryrisetime.ToString("HH:mm");

        }

        public override string Set_Text()
        {
            DateTime defaultTime = new DateTime(1911, 11, 11);

            // Marker-date check for a missing set, as in Rise_Text.
            if (Mercurysettime == defaultTime)
            {
                return "-- : --";
            }

            return Mercurysettime.ToString("HH:mm");

        }

        public override string Cul_Text()
        {
            // When two transit searches from different starts return the same instant (less than
            // one second apart), dashed text is shown instead of a time.
            if (Math.Abs(MercuryCulTime.Ticks - MercuryCompareTime.Ticks) < TimeSpan.TicksPerSecond)
            {
                return "-- : --";
            }

            return MercuryCulTime.ToString("HH:mm");

        }

        public override DateTime Rise()
        {
            //観測地点
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            //水星出現時間検索
            CosineKitty.AstroTime? mercuryrisetime = CosineKitty.Astronomy.SearchRiseSet(CosineKitty.Body.Mercury, observer, CosineKitty.Direction.Rise, UtcAstroTime, 1.0, 0.0);

            //nullチェック
            if (mercuryrisetime is not null)
            {
                //UTC時刻取得
                return mercuryrisetime.ToUtcDateTime().AddHours(9);
            }

            // SearchRiseSet returned null, meaning no rise within the one-day limit, so the marker
            // date is returned.
            return new DateTime(1911, 11, 11);
        }

        public override DateTime Set()
        {
            //locationを引数として、観測地点を設定
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            //水星没時間検索
            CosineKitty.AstroTime? mercurysettime = CosineKitty.Astronomy.SearchRiseSet(CosineKitty.Body.Mercury, observer, CosineKitty.Direction.Set, UtcAstroTime, 1.0, 0.0);

            //nullチェック
            if (mercurysettime is not null)
            {
                //UTC時刻取得
                return mercurysettime.ToUtcDateTime().AddHours(9);
            }

            // Set counterpart of the marker date above.
            return new DateTime(1911, 11, 11);
        }

        public override DateTime CulimationTime()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Finds the next meridian crossing after UtcAstroTime, using hour angle 0 and the
            // forward direction.
            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Mercury, observer, 0.0, UtcAstroTime, 1);

            return culminationtime.time.ToUtcDateTime().AddHours(9);
        }

        public override DateTime CulimationTime_Compare()
        {
            //UTC時刻
            //Utctimeを比較に使う場合は、世界標準時でなくなるため、代わりに引数とした時刻からAstroTimeに変換
            CosineKitty.AstroTime utctime = new CosineKitty.AstroTime(CompareTime);

            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Starting from CompareTime gives the second transit that Cul_Text checks against.
            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Mercury, observer, 0.0, utctime, 1);

            return culminationtime.time.ToUtcDateTime().AddHours(9);
        }

        public override double Altitude()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);
            CosineKitty.HourAngleInfo culminationtime = CosineKitty.Astronomy.SearchHourAngle(CosineKitty.Body.Mercury, observer, 0.0, UtcAstroTime, 1);

            // Altitude in degrees at the transit found above, not at the start time.
            return culminationtime.hor.altitude;
        }

        public override double Mag()
        {
            // Visual magnitude at UtcAstroTime.
            return CosineKitty.Astronomy.Illumination(CosineKitty.Body.Mercury, UtcAstroTime).mag;
        }

        public override double ApparentDiameter()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);
            // Observer-to-Mercury distance, converted from astronomical units to metres. With a
            // ratio of 0.00003 inside Atan, the result is about 6.2 arcseconds.
            double distance = CosineKitty.Astronomy.Equator(CosineKitty.Body.Mercury, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).dist * 149597870700;

            //直径を距離で割り、radianにして、64800/πで割り単位を”(秒) に返還
            return Math.Atan(MercuryDiameter * 1000 * 2 / distance) * 180 / Math.PI * 3600;
        }

        public override double Ra()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Right ascension in sidereal hours, on the equator of date.
            return CosineKitty.Astronomy.Equator(CosineKitty.Body.Mercury, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).ra;
        }

        public override double Dec()
        {
            CosineKitty.Observer observer = new CosineKitty.Observer(Ido, Keido, Elevation);

            // Declination in degrees, on the equator of date.
            return CosineKitty.Astronomy.Equator(CosineKitty.Body.Mercury, UtcAstroTime, observer, CosineKitty.EquatorEpoch.OfDate, CosineKitty.Aberration.None).dec;
        }

        public override string Constellation_Caliculate(double ra, double dec)
        {
            // Returns the library's constellation symbol for the given J2000 position.
            CosineKitty.ConstellationInfo constellation = CosineKitty.Astronomy.Constellation(ra, dec);

            return constellation.Symbol;
        }

    }
}

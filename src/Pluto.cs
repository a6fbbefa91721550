/*
 * Computes Pluto's rise, set and culmination times, altitude, magnitude, apparent diameter,
 * equatorial position, constellation and next opposition for one observer and time, all in the
 * constructor, with the Astronomy Engine library. Every calculation method creates its own
 * Observer from the base class's Ido, Keido and Elevation. Library times are UTC and are moved
 * nine hours ahead. A failed rise or set search gives a sentinel date, and the text properties
 * show it as a placeholder. The constructor's assignment order supplies the inputs that the text
 * and constellation steps read.
 */
using CosineKitty;

namespace PlanetRiseSet {
    //---------------------------------冥王星クラス---------------------------------
    internal class Pluto : CelestialBody {

        //コンストラクタ
        //経度，緯度，観測時間，比較用の観測時間
        public Pluto(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime) {
            //各値代入
            Plutorisetime = Rise();
            Plutosettime = Set();
            PlutoCulTime = CulimationTime();
            // The culmination after CompareTime, kept only so that Cul_Text can tell whether both
            // searches hit the same event.
            PlutoCompareTime = CulimationTime_Compare();

            PlutoAltitude = Altitude();

            PlutoMag = Mag();

            PlutoApDiameter = ApparentDiameter();

            PlutoRa = Ra();

            PlutoDec = Dec();
            // Depends on PlutoRa and PlutoDec, so it must follow them.
            Constellation = Constellation_Caliculate(PlutoRa, PlutoDec);

            // The text methods format the time properties above, so they must run after those are
            // set.
            PlutoriseTime_Text = Rise_Text();
            PlutosetTime_Text = Set_Text();
            PlutoCulTime_Text = Cul_Text();

            // This scan can take up to 725,600 PairLongitude calls, all inside construction.
            ConjunctionTime = conjunction();
        }

        #region 変数
        public DateTime Plutorisetime { get; set; }
        public DateTime Plutosettime { get; set; }
        public DateTime PlutoCulTime { get; set; }
        public DateTime PlutoCompareTime { get; set; }

        public double PlutoAltitude { get; set; }

        public double PlutoMag { get; set; }

        public double PlutoApDiameter { get; set; }

        /// <summary>
        /// Kilometres; ApparentDiameter doubles it and converts it to metres.
        /// </summary>
        public double PlutoDiameter { get; private set; } = 1188.3;

        public double PlutoRa { get; set; }

        public double PlutoDec { get; set; }

        public String Constellation { get; set; }

        public String PlutoriseTime_Text { get; set; }
        public String PlutosetTime_Text { get; set; }
        public String PlutoCulTime_Text { get; set; }

        public DateTime ConjunctionTime { get; set; }
        #endregion

        #region メソッド
        //rise_text クラスメソッド
        public override string Rise_Text() {
            // The same sentinel that Rise returns when no rise is found.
            var error = new DateTime(1911, 11, 11);
            if (Plutorisetime == error) { return "-- : --"; }
            else { return Plutorisetime.ToString(@"HH:mm"); }
        }

        //set_text　クラスメソッド
        public override string Set_Text() {
            var error = new DateTime(1911, 11, 11);
            if (Plutosettime == error) { return "-- : --"; }
            else { return Plutosettime.ToString(@"HH:mm"); }
        }

        //cul_text クラスメソッド
        public override string Cul_Text() {
            // A difference under one second (10,000,000 ticks) means both searches found one
            // culmination, and the placeholder replaces the time then.
            if (Math.Abs(PlutoCulTime.Ticks - PlutoCompareTime.Ticks) < TimeSpan.TicksPerSecond) { return "-- : --"; }
            else { return PlutoCulTime.ToString(@"HH:mm"); }
        }

        //冥王星の出＆冥王星の入り　クラスメソッド
        public override DateTime Rise() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            // Searches up to 1.0 day ahead at 0 m above ground and returns null when Pluto does
            // not rise in that window.
            var riseTime = CosineKitty.Astronomy.SearchRiseSet(Body.Pluto, observer1, Direction.Rise, UtcAstroTime, 1.0, 0);
            if (riseTime != null) {
                // UTC plus nine hours, which is Japan time.
                return riseTime.ToUtcDateTime().AddHours(9);
            } else {
                return new DateTime(1911, 11, 11);
            }
        }
        public override DateTime Set() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var setTime = CosineKitty.Astronomy.SearchRiseSet(Body.Pluto, observer1, Direction.Set, UtcAstroTime, 1.0, 0);
            if (setTime != null) {
                return setTime.ToUtcDateTime().AddHours(9);
            } else {
                return new DateTime(1911, 11, 11);
            }
        }

        //南中クラスメソッド
        public override DateTime CulimationTime() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            // Next meridian crossing, at hour angle 0, after the observation time.
            var culmination = CosineKitty.Astronomy.SearchHourAngle(Body.Pluto, observer1, 0, UtcAstroTime);
            return culmination.time.ToUtcDateTime().AddHours(9);
        }
        public override DateTime CulimationTime_Compare() {
            var astroTime = new AstroTime(CompareTime);
            var observer1 = new Observer(Ido, Keido, Elevation);
            var culmination = CosineKitty.Astronomy.SearchHourAngle(Body.Pluto, observer1, 0, astroTime);
            return culmination.time.ToUtcDateTime().AddHours(9);
        }

        //高度クラスメソッド
        public override double Altitude() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var alti = CosineKitty.Astronomy.SearchHourAngle(Body.Pluto, observer1, 0, UtcAstroTime);
            // Altitude at that culmination rather than at the observation time.
            return alti.hor.altitude;
        }

        //等級クラスメソッド
        public override double Mag() {
            var illumination = CosineKitty.Astronomy.Illumination(Body.Pluto, UtcAstroTime);
            return illumination.mag;
        }

        //視直径クラスメソッド
        public override double ApparentDiameter() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var plutoDistance = CosineKitty.Astronomy.Equator(Body.Pluto, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            // Converts astronomical units to metres using 1.495978707e+11 m per AU.
            double distance = plutoDistance.dist * (1.495978707e+11);
            // Arcseconds: at 34 AU (about 5.09e12 m), 2,376,600 m / 5.09e12 m is about 4.67e-7
            // rad, or about 0.096 arcsec.
            return (Math.Atan(PlutoDiameter * 2 * 1000 / distance)) * (180 / Math.PI) * 3600;
        }

        //赤経クラスメソッド
        public override double Ra() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var plutoDistance = CosineKitty.Astronomy.Equator(Body.Pluto, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            return plutoDistance.ra;
        }

        //赤緯クラスメソッド
        public override double Dec() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var plutoDistance = CosineKitty.Astronomy.Equator(Body.Pluto, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            return plutoDistance.dec;
        }

        //惑星面合クラスメソッド
        public DateTime conjunction() {
            //日付を格納するDateTime型変数を宣言し，調査開始時刻（観測時刻）を代入
            DateTime surveyTime = UtcTime;

            // One-minute steps repeated 725,600 times span about 503.9 days.
            const int loopTimes = 725600;
            const int surveyInterval = 1;

            //調査開始時刻以降，surveyIntervalごとにloopTimes回惑星面合の発生をチェック．
            for (int i = 0; i < loopTimes; i++) {
                //現在の調査時間の処理
                surveyTime = surveyTime.AddMinutes(surveyInterval);
                // The first instant checked is one minute after UtcTime, because surveyTime is
                // advanced first.
                var astroTime = new AstroTime(surveyTime);

                // The first minute where the Sun–Pluto longitude difference reaches 180° is
                // returned, in Japan time.
                double difference = Astronomy.PairLongitude(Body.Sun, Body.Pluto, astroTime) - 180;
                // Accepts only 180.0 to 180.4 degrees; 179.9° gives -0.1 and is skipped, while
                // 180.2° gives 0.2 and returns that minute.
                if (difference >= 0 && difference <= 0.4) {
                    return astroTime.ToUtcDateTime().AddHours(9);
                }
            }
            // Returned when the whole span passes without a match.
            return new DateTime(2000, 1, 1);
        }

        //星座クラスメソッド
        public override string Constellation_Caliculate(double ra, double dec) {
            var Con = CosineKitty.Astronomy.Constellation(ra, dec);
            // The three-letter abbreviation of the constellation containing the given position.
            return Con.Symbol;
        }
        #endregion
    }
}

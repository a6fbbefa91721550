/*
 * Computes Neptune's rise, set, culmination, altitude, magnitude, apparent size, position,
 * constellation and next opposition for one observer and time with the Astronomy Engine library,
 * all in the constructor. Each calculation method builds a fresh Observer from the base class's
 * Ido, Keido and Elevation and makes its own library call. UTC results are moved forward nine
 * hours to Japan time. Failed rise and set searches return a sentinel date, which the text methods
 * turn into a placeholder. The opposition search steps minute by minute and dominates the
 * constructor's cost.
 */
using CosineKitty;

namespace PlanetRiseSet {
    //---------------------------------海王星クラス---------------------------------
    internal class Neptune : CelestialBody {

        //コンストラクタ
        //経度，緯度，観測時間，比較用の観測時間
        public Neptune(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime) {
            //各値代入
            Neptunerisetime = Rise();
            Neptunesettime = Set();
            // Culmination after the observation time; Cul_Text compares it with the culmination
            // after CompareTime.
            NeptuneCulTime = CulimationTime();
            NeptuneCompareTime = CulimationTime_Compare();

            NeptuneAltitude = Altitude();

            NeptuneMag = Mag();

            NeptuneApDiameter = ApparentDiameter();

            NeptuneRa = Ra();

            NeptuneDec = Dec();
            // Must follow the Ra and Dec assignments, since it uses their results.
            Constellation = Constellation_Caliculate(NeptuneRa, NeptuneDec);

            // These read the time properties set above, so moving them earlier would format
            // default dates.
            NeptuneriseTime_Text = Rise_Text();
            NeptunesetTime_Text = Set_Text();
            NeptuneCulTime_Text = Cul_Text();

            // Runs the minute-by-minute scan, which can make up to 725,600 longitude evaluations
            // before the constructor returns.
            ConjunctionTime = conjunction();
        }

        #region 変数
        public DateTime Neptunerisetime { get; set; }
        public DateTime Neptunesettime { get; set; }
        public DateTime NeptuneCulTime { get; set; }
        public DateTime NeptuneCompareTime { get; set; }

        public double NeptuneAltitude { get; set; }

        public double NeptuneMag { get; set; }

        public double NeptuneApDiameter { get; set; }

        /// <summary>
        /// Kilometres, doubled and converted to metres in ApparentDiameter.
        /// </summary>
        public double NeptuneDiameter { get; private set; } = 24764;

        public double NeptuneRa { get; set; }

        public double NeptuneDec { get; set; }

        public String Constellation { get; set; }

        public String NeptuneriseTime_Text { get; set; }
        public String NeptunesetTime_Text { get; set; }
        public String NeptuneCulTime_Text { get; set; }

        public DateTime ConjunctionTime { get; set; }
        #endregion

        #region メソッド
        //rise_text クラスメソッド
        public override string Rise_Text() {
            // Rise returns this sentinel when nothing is found in its one-day window, and the
            // check below turns it into a placeholder.
            var error = new DateTime(1911, 11, 11);
            if (Neptunerisetime == error) { return "-- : --"; }
            else { return Neptunerisetime.ToString(@"HH:mm"); }
        }

        //set_text　クラスメソッド
        public override string Set_Text() {
            var error = new DateTime(1911, 11, 11);
            if (Neptunesettime == error) { return "-- : --"; }
            else { return Neptunesettime.ToString(@"HH:mm"); }
        }

        //cul_text クラスメソッド
        public override string Cul_Text() {
            // Culminations found from the two start times that differ by less than one second are
            // the same event, and the placeholder is shown then.
            if (Math.Abs(NeptuneCulTime.Ticks - NeptuneCompareTime.Ticks) < TimeSpan.TicksPerSecond) { return "-- : --"; }
            else { return NeptuneCulTime.ToString(@"HH:mm"); }
        }

        //海王星の出＆海王星の入り　クラスメソッド
        public override DateTime Rise() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            // Looks at most 1.0 day ahead with the observer at 0 m height; a null result means no
            // rise in that day.
            var riseTime = CosineKitty.Astronomy.SearchRiseSet(Body.Neptune, observer1, Direction.Rise, UtcAstroTime, 1.0, 0);
            if (riseTime != null) {
                // Adds nine hours to the UTC result so that it reads as Japan time.
                return riseTime.ToUtcDateTime().AddHours(9);
            } else {
                return new DateTime(1911, 11, 11);
            }
        }
        public override DateTime Set() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var setTime = CosineKitty.Astronomy.SearchRiseSet(Body.Neptune, observer1, Direction.Set, UtcAstroTime, 1.0, 0);
            if (setTime != null) {
                return setTime.ToUtcDateTime().AddHours(9);
            } else {
                return new DateTime(1911, 11, 11);
            }
        }

        //南中クラスメソッド
        public override DateTime CulimationTime() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            // Finds the next meridian crossing (hour angle 0) after the observation time.
            var culmination = CosineKitty.Astronomy.SearchHourAngle(Body.Neptune, observer1, 0, UtcAstroTime);
            return culmination.time.ToUtcDateTime().AddHours(9);
        }
        public override DateTime CulimationTime_Compare() {
            var astroTime = new AstroTime(CompareTime);
            var observer1 = new Observer(Ido, Keido, Elevation);
            var culmination = CosineKitty.Astronomy.SearchHourAngle(Body.Neptune, observer1, 0, astroTime);
            return culmination.time.ToUtcDateTime().AddHours(9);
        }

        //高度クラスメソッド
        public override double Altitude() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var alti = CosineKitty.Astronomy.SearchHourAngle(Body.Neptune, observer1, 0, UtcAstroTime);
            // The altitude at the culmination that was found, not at the observation time.
            return alti.hor.altitude;
        }

        //等級クラスメソッド
        public override double Mag() {
            var illumination = CosineKitty.Astronomy.Illumination(Body.Neptune, UtcAstroTime);
            return illumination.mag;
        }

        //視直径クラスメソッド
        public override double ApparentDiameter() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            // Topocentric J2000 coordinates with aberration correction; dist is in astronomical
            // units.
            var neptuneDistance = CosineKitty.Astronomy.Equator(Body.Neptune, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            // 1.495978707e+11 is metres per astronomical unit, which puts the distance in the same
            // unit as the scaled diameter.
            double distance = neptuneDistance.dist * 1.495978707e+11;
            // Gives arcseconds: at 29 AU (about 4.34e12 m), 49,528,000 m / 4.34e12 m is about
            // 1.14e-5 rad, or about 2.35 arcsec.
            return (Math.Atan(NeptuneDiameter * 2 * 1000 / distance)) * (180 / Math.PI) * 3600;
        }

        //赤経クラスメソッド
        public override double Ra() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var neptuneDistance = CosineKitty.Astronomy.Equator(Body.Neptune, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            // Right ascension in sidereal hours, as Constellation expects.
            return neptuneDistance.ra;
        }

        //赤緯クラスメソッド
        public override double Dec() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var neptuneDistance = CosineKitty.Astronomy.Equator(Body.Neptune, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            return neptuneDistance.dec;
        }

        //惑星面合クラスメソッド
        public DateTime conjunction() {
            //日付を格納するDateTime型変数を宣言し，調査開始時刻（観測時刻）を代入
            DateTime surveyTime = UtcTime;

            // 725,600 one-minute steps cover about 503.9 days (725,600 / 1,440) after the start
            // time.
            const int loopTimes = 725600;
            const int surveyInterval = 1;

            //調査開始時刻以降，surveyIntervalごとにloopTimes回惑星面合の発生をチェック．
            for (int i = 0; i < loopTimes; i++) {
                //現在の調査時間の処理
                surveyTime = surveyTime.AddMinutes(surveyInterval);
                // surveyTime advances before the first check, so the first instant tested is one
                // minute after UtcTime.
                var astroTime = new AstroTime(surveyTime);

                // Opposition is when the Sun–Neptune longitude difference is 180°; the first
                // minute it reaches 180° is returned.
                double difference = Astronomy.PairLongitude(Body.Sun, Body.Neptune, astroTime) - 180;
                // Only differences from 0 to 0.4 degrees above 180 pass; a value just below 180
                // gives a negative difference and is skipped. For example, 180.1° gives 0.1 and
                // returns that minute.
                if (difference >= 0 && difference <= 0.4) {
                    return astroTime.ToUtcDateTime().AddHours(9);
                }
            }
            // Fallback when no minute in the whole span falls in the window.
            return new DateTime(2000, 1, 1);
        }

        //星座クラスメソッド
        public override string Constellation_Caliculate(double ra, double dec) {
            var Con = CosineKitty.Astronomy.Constellation(ra, dec);
            // Returns the three-letter constellation abbreviation.
            return Con.Symbol;
        }
        #endregion
    }
}

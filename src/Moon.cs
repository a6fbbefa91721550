/*
 * Computes a set of Moon observations for one observer and one time with the Astronomy Engine
 * library, all once in the constructor, and keeps them in public properties. Each calculation
 * method builds its own Observer from the base class's Ido, Keido and Elevation and queries the
 * library on its own. Times come back in UTC and are moved forward nine hours to Japan Standard
 * Time. When a rise or set search finds nothing, it yields a sentinel date that the text methods
 * show as "-- : --". The constructor's order matters, because later assignments read properties
 * set by earlier ones.
 */
using CosineKitty;

namespace PlanetRiseSet {
    //---------------------------------月クラス---------------------------------
    internal class Moon : CelestialBody {

        public Moon(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime) {
            Moonrisetime = Rise();
            Moonsettime = Set();
            MoonCulTime = CulimationTime();
            // Culmination found from CompareTime rather than the observation time; Cul_Text uses
            // it only to decide whether to show the culmination.
            MoonCompareTime = CulimationTime_Compare();
            MoonAltitude = Altitude();
            MoonMag = Mag();
            MoonApDiameter = ApparentDiameter();
            MoonRa = Ra();
            MoonDec = Dec();
            // Needs MoonRa and MoonDec, so it must come after their assignments.
            Moonconstellation = Constellation_Caliculate(MoonRa, MoonDec);
            Lunar_Ec_Date = Lunar_Eclipse();
            MoonEcKind = Lunar_Eclipse_Kind();

            // The three text methods read the time properties assigned above, so they must stay
            // below those assignments.
            MoonriseTime_Text = Rise_Text();
            MoonsetTime_Text = Set_Text();
            MoonCulTime_Text = Cul_Text();

            // Assigning the property runs its setter, which ignores the value passed and computes
            // the age itself; without this line Moonage stays 0.
            Moonage = _moonage;
        }

        #region 変数
        public DateTime Moonrisetime { get; set; }
        public DateTime Moonsettime { get; set; }
        public DateTime MoonCulTime { get; set; }
        public DateTime MoonCompareTime { get; set; }

        public DateTime Lunar_Ec_Date { get; set; }
        public String MoonEcKind { get; set; }

        public double MoonAltitude { get; set; }

        public double MoonMag { get; set; }

        public double MoonApDiameter { get; set; }

        /// <summary>
        /// Kilometres; ApparentDiameter doubles this value and multiplies by 1000 to get the span
        /// in metres.
        /// </summary>
        public double MoonDiameter { get; private set; } = 1737.4;

        public double MoonRa { get; set; }

        public double MoonDec { get; set; }

        public string Moonconstellation { get; set; }

        private double _moonage;
        public double Moonage {
            get => _moonage;
            set {
                // MoonPhase returns the Sun–Moon ecliptic longitude difference in degrees, from 0
                // up to 360, so dividing by 12 maps it onto 0–30; for example 90° gives 7.5,
                // rounded to one decimal.
                _moonage = Math.Round(CosineKitty.Astronomy.MoonPhase(UtcAstroTime) / 12, 1);
            }
        }

        public String MoonriseTime_Text { get; set; }
        public String MoonsetTime_Text { get; set; }
        public String MoonCulTime_Text { get; set; }
        #endregion

        #region メソッド

        //rise_text クラスメソッド
        public override string Rise_Text() {
            // Rise returns this date when no moonrise is found, and comparing against it gives the
            // placeholder instead of a clock time.
            var error = new DateTime(1911, 11, 11);
            if (Moonrisetime == error) { return "-- : --"; }
            else { return Moonrisetime.ToString(@"HH:mm"); }
        }

        //set_text　クラスメソッド
        public override string Set_Text() {
            var error = new DateTime(1911, 11, 11);
            if (Moonsettime == error) { return "-- : --"; }
            else { return Moonsettime.ToString(@"HH:mm"); }
        }

        //cul_text クラスメソッド
        public override string Cul_Text() {
            // When both culmination searches land less than one second (10,000,000 ticks) apart,
            // they found the same event, and the placeholder is shown instead of the time.
            if (Math.Abs(MoonCulTime.Ticks - MoonCompareTime.Ticks) < TimeSpan.TicksPerSecond) { return "-- : --"; }
            else { return MoonCulTime.ToString(@"HH:mm"); }
        }

        //月の出＆月の入り　クラスメソッド
        public override DateTime Rise() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            // Searches forward from the observation time for at most 1.0 day with the observer at
            // ground level (0 m); the library returns null when no moonrise falls in that window.
            var riseTime = CosineKitty.Astronomy.SearchRiseSet(Body.Moon, observer1, Direction.Rise, UtcAstroTime, 1.0, 0);
            if (riseTime != null) {
                // ToUtcDateTime gives UTC, and adding nine hours gives the Japan time that the
                // HH:mm text shows directly.
                return riseTime.ToUtcDateTime().AddHours(9);
            } else {
                return new DateTime(1911, 11, 11);
            }
        }
        public override DateTime Set() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var setTime = CosineKitty.Astronomy.SearchRiseSet(Body.Moon, observer1, Direction.Set, UtcAstroTime, 1.0, 0);
            if (setTime != null) {
                return setTime.ToUtcDateTime().AddHours(9);
            } else {
                return new DateTime(1911, 11, 11);
            }
        }

        //南中クラスメソッド
        public override DateTime CulimationTime() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            // Hour angle 0 is the meridian crossing; the search returns the next crossing after
            // the observation time.
            var culmination = CosineKitty.Astronomy.SearchHourAngle(Body.Moon, observer1, 0, UtcAstroTime);
            return culmination.time.ToUtcDateTime().AddHours(9);
        }
        public override DateTime CulimationTime_Compare() {
            var astroTime = new AstroTime(CompareTime);
            var observer1 = new Observer(Ido, Keido, Elevation);
            var culmination = CosineKitty.Astronomy.SearchHourAngle(Body.Moon, observer1, 0, astroTime);
            return culmination.time.ToUtcDateTime().AddHours(9);
        }

        //高度クラスメソッド
        public override double Altitude() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var alti = CosineKitty.Astronomy.SearchHourAngle(Body.Moon, observer1, 0, UtcAstroTime);
            // hor holds the horizontal coordinates at the culmination that was found, so this is
            // the altitude at the next meridian crossing, not at the observation time.
            return alti.hor.altitude;
        }

        //等級クラスメソッド
        public override double Mag() {
            var illumination = CosineKitty.Astronomy.Illumination(Body.Moon, UtcAstroTime);
            return illumination.mag;
        }

        //視直径クラスメソッド
        public override double ApparentDiameter() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            // Topocentric equatorial coordinates in the J2000 frame, corrected for aberration;
            // dist is in astronomical units.
            var moonDistance = CosineKitty.Astronomy.Equator(Body.Moon, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            double distance = moonDistance.dist * (1.495978707e+11);
            // Angle subtended in arcseconds: at 0.00257 AU (about 3.844e8 m), 3,474,800 m /
            // 3.844e8 m is about 0.00904 rad, which times 206,265 is about 1,865 arcsec.
            return (Math.Atan(MoonDiameter * 2 * 1000 / distance)) * (180 / Math.PI) * 3600;
        }

        //赤経クラスメソッド
        public override double Ra() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var moonDistance = CosineKitty.Astronomy.Equator(Body.Moon, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            // ra is in sidereal hours, the unit that Constellation takes.
            return moonDistance.ra;
        }

        //赤緯クラスメソッド
        public override double Dec() {
            var observer1 = new Observer(Ido, Keido, Elevation);
            var moonDistance = CosineKitty.Astronomy.Equator(Body.Moon, UtcAstroTime, observer1, EquatorEpoch.J2000, Aberration.Corrected);
            return moonDistance.dec;
        }

        //星座クラスメソッド
        public override string Constellation_Caliculate(double ra, double dec) {
            // Symbol is the constellation's three-letter abbreviation.
            var Con = CosineKitty.Astronomy.Constellation(ra, dec);
            return Con.Symbol;
        }

        //月食クラスメソッド
        public DateTime Lunar_Eclipse() {
            // SearchLunarEclipse finds the first lunar eclipse after the observation time, and its
            // peak is shifted nine hours like the other times.
            var eclipse = CosineKitty.Astronomy.SearchLunarEclipse(UtcAstroTime);
            return eclipse.peak.ToUtcDateTime().AddHours(9);
        }
        public String Lunar_Eclipse_Kind() {
            // Repeats the same search from the same start time, so the kind describes the same
            // eclipse whose peak Lunar_Eclipse returned.
            var eclipse = CosineKitty.Astronomy.SearchLunarEclipse(UtcAstroTime);
            // Matches the enum member's name as text; any kind other than the three listed gets
            // the error label.
            switch (eclipse.kind.ToString()) {
                case "Partial":
                    return "部分月食";
                case "Total":
                    return "皆既月食";
                case "Penumbral":
                    return "半影月食";
                default:
                    return "エラー";
            }
        }
        #endregion
    }
}

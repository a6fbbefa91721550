/*
 * Builds each body class for 00:00 JST of a date, with a comparison time one day later. It then
 * checks the body's rise, set and culmination text, its position figures, and its eclipse,
 * elongation, opposition and Great Red Spot dates against fixed figures. Create, Near and NearText
 * are internal so that FormMainTests reuses them on the grid's cells. The constructors receive
 * UTC, but Near compares the dates the classes return directly with JST wall-clock strings. So
 * those dates are expected in JST, which is why the opposition test subtracts 9 hours before
 * asking for a UTC time.
 */
using System.Globalization;

namespace PlanetRiseSet.Tests
{
    /// <summary>
    /// The body classes as FormMain builds them, against ../shared/reference-figures.md: times
    /// within 2 minutes, eclipse peaks within 30, elongations and oppositions within a day.
    /// </summary>
    public class BodyTests
    {
        /// <summary>
        /// Each pair gives the site's east longitude and north latitude in degrees, in the order
        /// the body constructors take them.
        /// </summary>
        private const double TokyoKeido = 139.6917, TokyoIdo = 35.6895;
        private const double SapporoKeido = 141.3544, SapporoIdo = 43.0621;
        private const double NahaKeido = 127.6809, NahaIdo = 26.2124;
        /// <summary>
        /// The text a body gives for an event that does not happen within the day. NearText fails
        /// on it, and BlanksWhenNoEventInTheDay expects it exactly.
        /// </summary>
        private const string Blank = "-- : --";

        /// <summary>00:00 JST of the date as UTC, as FormMain passes it.</summary>
        private static DateTime Time(string date) =>
            DateTime.SpecifyKind(DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture).AddHours(-9), DateTimeKind.Utc);

        /// <summary>
        /// For "2027-03-21", time is 2027-03-20 15:00 UTC and compareTime is 2027-03-21 15:00 UTC,
        /// so the pair spans the whole JST day. Any name not matched, including a misspelt one,
        /// builds a Pluto.
        /// </summary>
        internal static CelestialBody Create(string body, double keido, double ido, string date)
        {
            DateTime time = Time(date), compareTime = time.AddDays(1);
            switch (body)
            {
                case "Sun": return new Sun(keido, ido, time, compareTime);
                case "Moon": return new Moon(keido, ido, time, compareTime);
                case "Mercury": return new Mercury(keido, ido, time, compareTime);
                case "Venus": return new Venus(keido, ido, time, compareTime);
                case "Mars": return new Mars(keido, ido, time, compareTime);
                case "Jupiter": return new Jupiter(keido, ido, time, compareTime);
                case "Saturn": return new Saturn(keido, ido, time, compareTime);
                case "Uranus": return new Uranus(keido, ido, time, compareTime);
                case "Neptune": return new Neptune(keido, ido, time, compareTime);
                default: return new Pluto(keido, ido, time, compareTime);
            }
        }

        /// <summary>
        /// The expected string is parsed as an unspecified-kind time and subtracted from actual
        /// without conversion, so actual must be a JST wall-clock time. With minutes = 1440 the
        /// check accepts a full day either way.
        /// </summary>
        internal static void Near(string expectedJst, DateTime actual, double minutes)
        {
            DateTime expected = DateTime.ParseExact(expectedJst, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            Assert.True(Math.Abs((actual - expected).TotalMinutes) <= minutes, $"expected {expectedJst}, got {actual:yyyy-MM-dd HH:mm}");
        }

        /// <summary>An "HH:mm" time within 2 minutes of the expected one.</summary>
        internal static void NearText(string expected, string? actual)
        {
            // A null or blank text fails here, before TimeSpan.Parse could throw on it.
            Assert.NotNull(actual);
            Assert.NotEqual(Blank, actual);
            double difference = Math.Abs(TimeSpan.Parse(expected).TotalMinutes - TimeSpan.Parse(actual).TotalMinutes);
            // The difference wraps across midnight: expecting "23:59" and getting "00:01" gives
            // 1438 minutes, and Math.Min(1438, 2) = 2, which passes.
            Assert.True(Math.Min(difference, 1440 - difference) <= 2, $"expected {expected}, got {actual}");
        }

        [Theory]
        [InlineData("Sun", "06:32", "18:40", "12:36", 63.913, -26.751, 1927.3, 23.963, -0.243, "Psc")]
        [InlineData("Moon", "17:34", "05:28", "23:52", 65.019, -12.193, 1981.53, 10.423, 7.975, "Leo")]
        [InlineData("Mercury", "05:18", "16:36", "10:57", 52.017, 0.065, 6.93, 22.327, -11.916, "Aqr")]
        [InlineData("Venus", "04:45", "15:54", "10:20", 49.763, -3.978, 13.712, 21.681, -14.312, "Cap")]
        [InlineData("Mars", "15:37", "04:57", "22:15", 81.523, -0.652, 12.263, 9.696, 17.725, "Leo")]
        [InlineData("Jupiter", "15:21", "04:35", "21:56", 80.301, -2.416, 43.079, 9.375, 16.493, "Leo")]
        [InlineData("Saturn", "07:26", "19:45", "13:35", 67.818, 0.604, 16.077, 0.98, 3.848, "Psc")]
        [InlineData("Uranus", "09:52", "23:20", "16:36", 84.313, 5.745, 3.551, 3.995, 20.441, "Tau")]
        [InlineData("Neptune", "06:49", "18:54", "12:52", 64.128, 7.954, 2.212, 0.252, 0.172, "Psc")]
        [InlineData("Pluto", "04:02", "14:31", "09:16", 40.943, 14.617, 0.09, 20.655, -22.962, "Cap")]
        public void BodyTimesAndDataAtNaha(string name, string rise, string set, string culmination, double altitude, double mag, double diameter, double ra, double dec, string constellation)
        {
            // Each row is one body seen from 那覇 on 2027-03-21. The tolerances are ±0.2 in
            // altitude, ±0.3 in magnitude, ±2 % in diameter, ±0.01 in right ascension (the figures
            // run 0 to 24) and ±0.1 in declination.
            CelestialBody body = Create(name, NahaKeido, NahaIdo, "2027-03-21");
            NearText(rise, body.Rise_Text());
            NearText(set, body.Set_Text());
            NearText(culmination, body.Cul_Text());
            Assert.InRange(body.Altitude(), altitude - 0.2, altitude + 0.2);
            Assert.InRange(body.Mag(), mag - 0.3, mag + 0.3);
            Assert.InRange(body.ApparentDiameter(), diameter * 0.98, diameter * 1.02);
            Assert.InRange(body.Ra(), ra - 0.01, ra + 0.01);
            Assert.InRange(body.Dec(), dec - 0.1, dec + 0.1);
            // The constellation is computed from the body's own Ra and Dec, so this checks the
            // lookup itself, not the position a second time.
            Assert.Equal(constellation, body.Constellation_Caliculate(body.Ra(), body.Dec()));
        }

        [Theory]
        [InlineData(TokyoKeido, TokyoIdo, "2026-12-14", "2027-02-07 00:59", "金環日食", "2030-06-01 17:07", "部分日食")]
        [InlineData(SapporoKeido, SapporoIdo, "2027-08-02", "2027-08-02 19:06", "皆既日食", "2030-06-01 16:56", "金環日食")]
        [InlineData(NahaKeido, NahaIdo, "2028-08-01", "2029-01-15 02:12", "部分日食", "2030-06-01 17:17", "部分日食")]
        public void SolarEclipsesAnywhereAndFromTheSite(double keido, double ido, string date, string world, string worldKind, string local, string localKind)
        {
            // Only Sun exposes the eclipse members, so the base class Create returns is cast. The
            // first pair is the next eclipse anywhere after the date; the second is the next one
            // seen from the site.
            var sun = (Sun)Create("Sun", keido, ido, date);
            Near(world, sun.SolarEclipse_World, 30);
            Assert.Equal(worldKind, sun.SolarEclipse_Kind);
            Near(local, sun.LocalSolarEclipse, 30);
            Assert.Equal(localKind, sun.Local_Eclipse_Kind);
        }

        [Fact]
        public void SolarEclipseFromTheSiteSkipsThoseNotSeenThere()
        {
            // 2031-05-21 is seen from 那覇 but not from 東京.
            Near("2031-05-21 17:53", ((Sun)Create("Sun", NahaKeido, NahaIdo, "2030-06-02")).LocalSolarEclipse, 30);
            // From the same date, 東京 must skip the 2031-05-21 eclipse that 那覇 sees and land on
            // 2032-11-03.
            Near("2032-11-03 15:35", ((Sun)Create("Sun", TokyoKeido, TokyoIdo, "2030-06-02")).LocalSolarEclipse, 30);
        }

        [Theory]
        [InlineData(TokyoKeido, TokyoIdo, "2026-12-14", "2027-02-21 08:12", "半影月食", 4.1)]
        [InlineData(NahaKeido, NahaIdo, "2027-03-21", "2027-07-19 01:02", "半影月食", 13.0)]
        [InlineData(SapporoKeido, SapporoIdo, "2027-08-02", "2027-08-17 16:13", "半影月食", 29.1)]
        [InlineData(TokyoKeido, TokyoIdo, "2027-12-01", "2028-01-12 13:13", "部分月食", null)]
        [InlineData(TokyoKeido, TokyoIdo, "2028-08-01", "2029-01-01 01:51", "皆既月食", null)]
        public void LunarEclipseAndMoonAge(double keido, double ido, string date, string eclipse, string kind, double? age)
        {
            // A null age skips the age check for that row; InlineData passes null into the double?
            // parameter.
            var moon = (Moon)Create("Moon", keido, ido, date);
            Near(eclipse, moon.Lunar_Ec_Date, 30);
            Assert.Equal(kind, moon.MoonEcKind);
            if (age != null)
            {
                Assert.InRange(moon.Moonage, age.Value - 0.2, age.Value + 0.2);
            }
        }

        [Fact]
        public void MercuryGreatestElongation()
        {
            // A 1440-minute tolerance accepts the elongation anywhere within a day of the
            // reference moment.
            Near("2027-02-03 15:20", ((Mercury)Create("Mercury", TokyoKeido, TokyoIdo, "2026-12-14")).ElongDate, 1440);
        }

        [Theory]
        [InlineData(TokyoKeido, TokyoIdo, "2026-12-14", "2027-01-04 02:56", "明け方の東空")]
        [InlineData(SapporoKeido, SapporoIdo, "2027-08-02", "2028-03-22 21:21", "夕方の西空")]
        public void VenusGreatestElongationMorningOrEvening(double keido, double ido, string date, string elongation, string visibility)
        {
            var venus = (Venus)Create("Venus", keido, ido, date);
            Near(elongation, venus.ElongDate, 1440);
            // Visibility must name the morning or evening sky that matches the elongation found.
            Assert.Equal(visibility, venus.Visibility);
        }

        [Theory]
        [InlineData("Mars", "2027-02-19 16:21")]
        [InlineData("Jupiter", "2027-02-11 01:58")]
        [InlineData("Saturn", "2027-10-18 10:33")]
        [InlineData("Uranus", "2027-11-30 18:01")]
        [InlineData("Neptune", "2027-09-28 13:37")]
        [InlineData("Pluto", "2027-07-29 05:43")]
        public void Opposition(string name, string opposition)
        {
            CelestialBody body = Create(name, TokyoKeido, TokyoIdo, "2026-12-14");
            // ConjunctionTime is read through reflection, so one test serves every planet class
            // without a cast per name. A class lacking the property ends in a
            // NullReferenceException, because the ! operators only silence the null warning.
            var conjunction = (DateTime)body.GetType().GetProperty("ConjunctionTime")!.GetValue(body)!;
            Near(opposition, conjunction, 1440);
            // The moment of opposition itself, not the first minute within the accepted window.
            var utc = new CosineKitty.AstroTime(DateTime.SpecifyKind(conjunction.AddHours(-9), DateTimeKind.Utc));
            // A longitude difference from 180 up to 180.01 degrees requires the returned time to
            // be at, or just after, the exact opposition. The day-wide check above cannot require
            // this.
            Assert.InRange(CosineKitty.Astronomy.PairLongitude(CosineKitty.Body.Sun, (CosineKitty.Body)Enum.Parse(typeof(CosineKitty.Body), name), utc), 180, 180.01);
        }

        [Fact]
        public void GreatRedSpotTransitCountsFromTheShownDateOrFromNowOnToday()
        {
            // The saved transit time the count starts from, as FormMain would pass it.
            var latest = new DateTime(2023, 8, 28, 23, 2, 0);
            var jupiter = (Jupiter)Create("Jupiter", SapporoKeido, SapporoIdo, "2027-08-02");
            // For a past date, the next transit is counted from the shown date and must match to
            // the minute.
            Near("2027-08-02 02:02", jupiter.GRSNextTransit(latest), 1);

            // For today's date, the count starts from the current moment. So the next transit is
            // never in the past and at most 35760 s (9 h 56 min) ahead.
            DateTime now = DateTime.Now;
            var today = (Jupiter)Create("Jupiter", SapporoKeido, SapporoIdo, now.ToString("yyyy-MM-dd"));
            DateTime next = today.GRSNextTransit(latest);
            Assert.InRange((next - now).TotalSeconds, 0, 35760);
        }

        /// <summary>
        /// The Moon has Tokyo days without a set, a rise or a culmination. At 78.2232 degrees north
        /// in mid-December the Sun neither rises nor sets, yet its culmination must still be shown.
        /// </summary>
        [Theory]
        [InlineData(TokyoKeido, TokyoIdo, "2026-12-17", "Moon", "set")]
        [InlineData(TokyoKeido, TokyoIdo, "2026-12-31", "Moon", "rise")]
        [InlineData(TokyoKeido, TokyoIdo, "2026-12-24", "Moon", "culmination")]
        [InlineData(15.6267, 78.2232, "2026-12-14", "Sun", "rise set")]
        public void BlanksWhenNoEventInTheDay(double keido, double ido, string date, string name, string blanks)
        {
            CelestialBody body = Create(name, keido, ido, date);
            // Each column must be blank exactly when its word appears in the space-separated list,
            // so no other column may be blank.
            Assert.Equal(blanks.Contains("rise"), body.Rise_Text() == Blank);
            Assert.Equal(blanks.Contains("set"), body.Set_Text() == Blank);
            Assert.Equal(blanks.Contains("culmination"), body.Cul_Text() == Blank);
        }
    }
}

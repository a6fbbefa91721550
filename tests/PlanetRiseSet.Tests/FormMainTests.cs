/*
 * Opens a real FormMain and works its combo box, date pickers, text boxes and buttons, then reads
 * the bodies grid's cells as text. The grid holds one row per body, from the Sun (row 0), the Moon
 * (row 1) and then the planets outward, with Jupiter at row 5. Column 10 carries the eclipse,
 * elongation and transit notes. The tests also read the stores through FileOpen, LocationFileOpen
 * and GRSLocationFileOpen, so a site or transit time saved by one form is what the next form or
 * read sees. Every change of site or date must refill the grid at once, because the cells are read
 * straight after it with no further call.
 */
namespace PlanetRiseSet.Tests
{
    /// <summary>
    /// FormMain driven through its controls as a user would, with the stores in a temporary HOME.
    /// </summary>
    public class FormMainTests
    {
        /// <summary>
        /// Searches nested containers too. A name with no control throws on [0], and a control of
        /// another type throws on the cast.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private static FormMain Open()
        {
            var form = new FormMain();
            // Show raises the form's Load event before any control is touched.
            form.Show();
            return form;
        }

        private static string Cell(Form form, int row, int column) =>
            (string)Find<DataGridView>(form, "dataGridViewBodies").Rows[row].Cells[column].Value;

        private static void Choose(Form form, string site) => Find<ComboBox>(form, "comboBoxLocation").SelectedItem = site;

        private static void ShowDate(Form form, int year, int month, int day) =>
            Find<DateTimePicker>(form, "dateTimePickerDate").Value = new DateTime(year, month, day);

        [Fact]
        public void OpensOnTheSavedSiteAndFillsTheTenRows()
        {
            // With "0" in the store FileOpen writes, the form must open on 東京.
            FileOpen.Write("0");
            using (FormMain form = Open())
            {
                Assert.Equal("東京", Find<ComboBox>(form, "comboBoxLocation").Text);
                // The date is changed after opening, so the rows checked below are those refilled
                // for 2026-12-14.
                ShowDate(form, 2026, 12, 14);
                // 天体, 出, 入, 南中, 南中高度, 等級, 視直径, 赤経, 赤緯, 星座 as ../shared/reference-figures.md gives them.
                string[,] rows =
                {
                    { "太陽", "06:42", "16:28", "11:35", "31.134", "-26.776", "1949.371", "17.364", "-23.146", "Oph" },
                    { "月", "10:15", "21:02", "15:35", "38.223", "-8.114", "1753.981", "20.871", "-18.762", "Cap" },
                    { "水星", "05:55", "15:46", "10:51", "32.122", "-0.69", "4.869", "16.637", "-22.067", "Oph" },
                    { "金星", "03:02", "14:02", "08:32", "43.07", "-4.776", "32.361", "14.33", "-11.063", "Vir" },
                    { "火星", "22:07", "11:23", "04:46", "66.059", "0.256", "8.774", "10.592", "11.757", "Leo" },
                    { "木星", "21:24", "10:50", "04:09", "67.624", "-2.291", "40.692", "9.969", "13.306", "Leo" },
                    { "土星", "12:37", "00:50", "18:42", "55.146", "0.651", "18.288", "0.529", "0.669", "Cet" },
                    { "天王星", "15:07", "05:20", "22:11", "74.915", "5.589", "3.811", "4.036", "20.531", "Tau" },
                    { "海王星", "12:17", "00:21", "18:17", "53.693", "7.87", "2.3", "0.112", "-0.781", "Psc" },
                    { "冥王星", "09:48", "19:28", "14:38", "30.921", "14.608", "0.09", "20.457", "-23.51", "Cap" },
                };
                // The reference's tolerance plus half the last digit shown; the diameter's is 2 %.
                double[] tolerance = { 0, 0, 0, 0, 0.25, 0.35, 0.005, 0.015, 0.15 };
                Assert.Equal(10, Find<DataGridView>(form, "dataGridViewBodies").Rows.Count);
                for (int row = 0; row < 10; row++)
                {
                    Assert.Equal(rows[row, 0], Cell(form, row, 0));
                    for (int column = 1; column <= 3; column++)
                    {
                        BodyTests.NearText(rows[row, column], Cell(form, row, column));
                    }
                    for (int column = 4; column <= 8; column++)
                    {
                        double expected = double.Parse(rows[row, column], System.Globalization.CultureInfo.InvariantCulture);
                        double within = tolerance[column] + (column == 6 ? Math.Abs(expected) * 0.02 : 0);
                        Assert.InRange(double.Parse(Cell(form, row, column)), expected - within, expected + within);
                    }
                    Assert.Equal(rows[row, 9], Cell(form, row, 9));
                }
                // Row 0 must carry the next eclipse anywhere and the one seen from the site. Row 1
                // must match the lunar eclipse text exactly. Row 3 (Venus) must name the morning
                // sky.
                Assert.StartsWith("日食 2027/02/07", Cell(form, 0, 10));
                Assert.Contains("観測地の日食 2030/06/01", Cell(form, 0, 10));
                Assert.Equal("月食 2027/02/21 08:12 半影月食 月齢 4.1", Cell(form, 1, 10));
                Assert.Contains("明け方の東空", Cell(form, 3, 10));
            }
        }

        [Fact]
        public void ChangeOfSiteOrDateFillsTheRowsAgain()
        {
            using (FormMain form = Open())
            {
                // Site then date here, date then site below, so that each kind of change is shown
                // to refill the grid.
                Choose(form, "那覇");
                ShowDate(form, 2027, 3, 21);
                BodyTests.NearText("06:32", Cell(form, 0, 1));
                BodyTests.NearText("17:34", Cell(form, 1, 1));
                ShowDate(form, 2027, 8, 2);
                Choose(form, "札幌");
                BodyTests.NearText("04:25", Cell(form, 0, 1));
                BodyTests.NearText("03:40", Cell(form, 1, 1));
            }
        }

        [Fact]
        public void SavedSiteIsTheOneShownAtTheNextStart()
        {
            using (FormMain form = Open())
            {
                Choose(form, "福岡");
                Find<Button>(form, "buttonSaveLocation").PerformClick();
            }
            using (FormMain form = Open())
            {
                Assert.Equal("福岡", Find<ComboBox>(form, "comboBoxLocation").Text);
            }
        }

        [Fact]
        public void RegisterSavesTheUserSiteAndChoosesIt()
        {
            using (FormMain form = Open())
            {
                Choose(form, "東京");
                ShowDate(form, 2026, 12, 14);
                // A site far enough north for polar night on 2026-12-14; registering must store
                // the two texts joined by a comma.
                Find<TextBox>(form, "textBoxKeido").Text = "15.6267";
                Find<TextBox>(form, "textBoxIdo").Text = "78.2232";
                Find<Button>(form, "buttonRegister").PerformClick();
                Assert.Equal("15.6267,78.2232", LocationFileOpen.Read());
                Assert.Equal("ユーザー定義", Find<ComboBox>(form, "comboBoxLocation").Text);
                // The polar night at that site: the Sun neither rises nor sets.
                Assert.Equal("-- : --", Cell(form, 0, 1));
                Assert.Equal("-- : --", Cell(form, 0, 2));
            }
        }

        [Fact]
        public void SavedGreatRedSpotTransitChangesJupitersNextTransit()
        {
            using (FormMain form = Open())
            {
                Choose(form, "札幌");
                ShowDate(form, 2027, 8, 2);
                // Moving the saved transit by one hour must move Jupiter's next transit, in row 5,
                // from 02:02 to 03:02. The store must hold the fields comma-separated and without
                // zero padding.
                Find<DateTimePicker>(form, "dateTimePickerGRS").Value = new DateTime(2023, 8, 28, 23, 2, 0);
                Find<Button>(form, "buttonSaveGRS").PerformClick();
                Assert.EndsWith("大赤斑 2027/08/02 02:02", Cell(form, 5, 10));
                Find<DateTimePicker>(form, "dateTimePickerGRS").Value = new DateTime(2023, 8, 29, 0, 2, 0);
                Find<Button>(form, "buttonSaveGRS").PerformClick();
                Assert.Equal("2023,8,29,0,2,0", GRSLocationFileOpen.Read());
                Assert.EndsWith("大赤斑 2027/08/02 03:02", Cell(form, 5, 10));
            }
        }
    }
}

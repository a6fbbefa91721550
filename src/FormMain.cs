/*
 * Keeps three stored settings and rebuilds the table from them. FileOpen holds the chosen site's
 * index, LocationFileOpen the user site as comma-separated longitude and latitude, and
 * GRSLocationFileOpen the Great Red Spot time as six comma-separated integers. Loading fills the
 * site list and copies the stored values into the controls, then sets the saved index, which
 * raises SelectedIndexChanged and runs Calculate. buttonSaveLocation only writes its file, while
 * buttonRegister and buttonSaveGRS write theirs and then recalculate. Calculate reads the files,
 * not the text boxes or the Great Red Spot picker, so only saved values reach the table.
 */
namespace PlanetRiseSet
{
    /// <summary>
    /// Main window: the site and date chosen here give every body's times and data, computed for
    /// 00:00 JST of the date and shown one body a row.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// 観測地リスト。ユーザー定義は最後に置き、経度・緯度は計算のたびに LocationFileOpen から読む。
        /// </summary>
        private readonly Location[] locations =
        {
            new Location { name = "東京", keido = 139.6917, ido = 35.6895 },
            new Location { name = "大阪", keido = 135.5023, ido = 34.6937 },
            new Location { name = "札幌", keido = 141.3544, ido = 43.0621 },
            new Location { name = "福岡", keido = 130.4017, ido = 33.5902 },
            new Location { name = "那覇", keido = 127.6809, ido = 26.2124 },
            new Location { name = "ユーザー定義" },
        };

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // Names go in array order, so a combo index is also an index into locations; Calculate
            // and the "last entry is the user site" tests depend on this.
            foreach (Location location in locations)
            {
                comboBoxLocation.Items.Add(location.name);
            }
            // The stored text must hold at least one comma, or indexing element 1 throws; the
            // boxes get the raw text without parsing.
            string[] userLocation = LocationFileOpen.Read().Split(',');
            textBoxKeido.Text = userLocation[0];
            textBoxIdo.Text = userLocation[1];
            // Throws FormatException if the Great Red Spot file holds anything but integers.
            dateTimePickerGRS.Value = GRSTransit();
            // 選択の変更で計算が走る
            comboBoxLocation.SelectedIndex = FileOpen.Read();
        }

        /// <summary>
        /// 保存された大赤斑の正中日時 (年,月,日,時,分,秒)
        /// </summary>
        private static DateTime GRSTransit()
        {
            // Fields are read in the order year, month, day, hour, minute, second; fewer than six
            // throw IndexOutOfRangeException, and any extra are ignored.
            int[] grs = GRSLocationFileOpen.Read().Split(',').Select(int.Parse).ToArray();
            // The result has DateTimeKind.Unspecified.
            return new DateTime(grs[0], grs[1], grs[2], grs[3], grs[4], grs[5]);
        }

        /// <summary>
        /// 選択中の観測地と日付から全天体を計算し、一覧に表示する
        /// </summary>
        private void Calculate()
        {
            // Needs a valid selection; an index of -1 would throw here.
            Location location = locations[comboBoxLocation.SelectedIndex];
            // The last entry has no coordinates in the table, so they are parsed from the file on
            // every run, and a newly registered site takes effect without restarting.
            if (comboBoxLocation.SelectedIndex == locations.Length - 1)
            {
                string[] userLocation = LocationFileOpen.Read().Split(',');
                location.keido = double.Parse(userLocation[0]);
                location.ido = double.Parse(userLocation[1]);
            }
            // 日本時間 00:00 を世界時で渡す
            DateTime time = DateTime.SpecifyKind(dateTimePickerDate.Value.Date.AddHours(-9), DateTimeKind.Utc);
            // Example: for a picker date D, time is 15:00 UT on the day before D and compareTime
            // is 15:00 UT on D, one full JST day that every body class gets as its window.
            DateTime compareTime = time.AddDays(1);
            // Applies only to the event column; the rise, set and culmination text comes
            // preformatted from the body classes.
            const string format = "yyyy/MM/dd HH:mm";

            // All ten bodies are built before the grid is cleared, so if any constructor throws,
            // the previous rows stay on screen.
            var sun = new Sun(location.keido, location.ido, time, compareTime);
            var moon = new Moon(location.keido, location.ido, time, compareTime);
            var mercury = new Mercury(location.keido, location.ido, time, compareTime);
            var venus = new Venus(location.keido, location.ido, time, compareTime);
            var mars = new Mars(location.keido, location.ido, time, compareTime);
            var jupiter = new Jupiter(location.keido, location.ido, time, compareTime);
            var saturn = new Saturn(location.keido, location.ido, time, compareTime);
            var uranus = new Uranus(location.keido, location.ido, time, compareTime);
            var neptune = new Neptune(location.keido, location.ido, time, compareTime);
            var pluto = new Pluto(location.keido, location.ido, time, compareTime);

            // Without the clear, each recalculation would add ten more rows.
            dataGridViewBodies.Rows.Clear();
            AddRow("太陽", sun.SunriseTime_Text, sun.SunsetTime_Text, sun.SunCulTime_Text, sun.SunAltitude, sun.SunMag, sun.ApDiameter, sun.SunRa, sun.SunDec, sun.Constellation,
                $"日食 {sun.SolarEclipse_World.ToString(format)} {sun.SolarEclipse_Kind} 観測地の日食 {sun.LocalSolarEclipse.ToString(format)} {sun.Local_Eclipse_Kind}");
            AddRow("月", moon.MoonriseTime_Text, moon.MoonsetTime_Text, moon.MoonCulTime_Text, moon.MoonAltitude, moon.MoonMag, moon.MoonApDiameter, moon.MoonRa, moon.MoonDec, moon.Moonconstellation,
                $"月食 {moon.Lunar_Ec_Date.ToString(format)} {moon.MoonEcKind} 月齢 {moon.Moonage:F1}");
            AddRow("水星", mercury.MercuryriseTime_Text, mercury.MercurysetTime_Text, mercury.MercuryCulTime_Text, mercury.MercuryAltitude, mercury.MercuryMag, mercury.MercuryApDiameter, mercury.MercuryRa, mercury.MercuryDec, mercury.Constellation,
                $"最大離角 {mercury.ElongDate.ToString(format)}");
            AddRow("金星", venus.VenusriseTime_Text, venus.VenussetTime_Text, venus.VenusCulTime_Text, venus.VenusAltitude, venus.VenusMag, venus.VenusApDiameter, venus.VenusRa, venus.VenusDec, venus.Constellation,
                $"最大離角 {venus.ElongDate.ToString(format)} {venus.Visibility}");
            AddRow("火星", mars.MarsriseTime_Text, mars.MarssetTime_Text, mars.MarsCulTime_Text, mars.MarsAltitude, mars.MarsMag, mars.MarsApDiameter, mars.MarsRa, mars.MarsDec, mars.Constellation,
                $"衝 {mars.ConjunctionTime.ToString(format)}");
            // GRSTransit re-reads the file here, so an unsaved change in the picker has no effect
            // until buttonSaveGRS is pressed.
            AddRow("木星", jupiter.JupiterriseTime_Text, jupiter.JupitersetTime_Text, jupiter.JupiterCulTime_Text, jupiter.JupiterAltitude, jupiter.JupiterMag, jupiter.JupiterApDiameter, jupiter.JupiterRa, jupiter.JupiterDec, jupiter.Constellation,
                $"衝 {jupiter.ConjunctionTime.ToString(format)} 大赤斑 {jupiter.GRSNextTransit(GRSTransit()).ToString(format)}");
            AddRow("土星", saturn.SaturnriseTime_Text, saturn.SaturnsetTime_Text, saturn.SaturnCulTime_Text, saturn.SaturnAltitude, saturn.SaturnMag, saturn.SaturnApDiameter, saturn.SaturnRa, saturn.SaturnDec, saturn.Constellation,
                $"衝 {saturn.ConjunctionTime.ToString(format)}");
            AddRow("天王星", uranus.UranusriseTime_Text, uranus.UranussetTime_Text, uranus.UranusCulTime_Text, uranus.UranusAltitude, uranus.UranusMag, uranus.UranusApDiameter, uranus.UranusRa, uranus.UranusDec, uranus.Constellation,
                $"衝 {uranus.ConjunctionTime.ToString(format)}");
            AddRow("海王星", neptune.NeptuneriseTime_Text, neptune.NeptunesetTime_Text, neptune.NeptuneCulTime_Text, neptune.NeptuneAltitude, neptune.NeptuneMag, neptune.NeptuneApDiameter, neptune.NeptuneRa, neptune.NeptuneDec, neptune.Constellation,
                $"衝 {neptune.ConjunctionTime.ToString(format)}");
            AddRow("冥王星", pluto.PlutoriseTime_Text, pluto.PlutosetTime_Text, pluto.PlutoCulTime_Text, pluto.PlutoAltitude, pluto.PlutoMag, pluto.PlutoApDiameter, pluto.PlutoRa, pluto.PlutoDec, pluto.Constellation,
                $"衝 {pluto.ConjunctionTime.ToString(format)}");
        }

        /// <summary>
        /// Values must follow the grid's column order. Example: altitude 45.678 shows as "45.7" and
        /// diameter 31.456 as "31.46"; a null string leaves its cell empty.
        /// </summary>
        private void AddRow(string name, string? rise, string? set, string? culmination, double altitude, double mag, double diameter, double ra, double dec, string? constellation, string phenomenon)
        {
            dataGridViewBodies.Rows.Add(name, rise, set, culmination, altitude.ToString("F1"), mag.ToString("F1"), diameter.ToString("F2"), ra.ToString("F2"), dec.ToString("F1"), constellation, phenomenon);
        }

        private void comboBoxLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            Calculate();
        }

        private void dateTimePickerDate_ValueChanged(object sender, EventArgs e)
        {
            Calculate();
        }

        /// <summary>
        /// Saves only the index; the user site's coordinates are saved separately by
        /// buttonRegister.
        /// </summary>
        private void buttonSaveLocation_Click(object sender, EventArgs e)
        {
            FileOpen.Write(comboBoxLocation.SelectedIndex.ToString());
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // Both values must parse in the current culture; on failure nothing is saved and the
            // table is left as it is.
            if (!double.TryParse(textBoxKeido.Text, out double keido) || !double.TryParse(textBoxIdo.Text, out double ido))
            {
                MessageBox.Show("経度と緯度は数値で入力してください。", "ERROR", MessageBoxButtons.OK);
                return;
            }
            LocationFileOpen.Write(keido + "," + ido);
            // Assigning the index it already holds raises no SelectedIndexChanged, so when the
            // user site is already selected Calculate must be called here directly.
            if (comboBoxLocation.SelectedIndex == locations.Length - 1)
            {
                Calculate();
            }
            else
            {
                // Changing the index raises SelectedIndexChanged, which runs Calculate with the
                // coordinates just saved.
                comboBoxLocation.SelectedIndex = locations.Length - 1;
            }
        }

        private void buttonSaveGRS_Click(object sender, EventArgs e)
        {
            DateTime grs = dateTimePickerGRS.Value;
            // Only whole seconds are stored, so sub-second parts of the picker value are dropped,
            // and Calculate then reads the value back through GRSTransit.
            GRSLocationFileOpen.Write($"{grs.Year},{grs.Month},{grs.Day},{grs.Hour},{grs.Minute},{grs.Second}");
            Calculate();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            new FormHelp().ShowDialog();
        }
    }
}

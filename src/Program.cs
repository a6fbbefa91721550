namespace PlanetRiseSet {
    internal static class Program {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {

            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            ApplicationConfiguration.Initialize();
            // The application runs on the message loop of FormMain until that form closes.
            Application.Run(new FormMain());
        }
    }
}

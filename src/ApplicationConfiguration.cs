using System.Windows.Forms;

namespace PlanetRiseSet
{
    static class ApplicationConfiguration
    {
        /// <summary>
        ///  Initialize the application configuration
        /// </summary>
        public static void Initialize()
        {
            // Both calls must run before the first window is created.
            // SetCompatibleTextRenderingDefault throws after that.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // See https://aka.ms/applicationconfiguration for more information
#if NETCOREAPP
            Application.SetHighDpiMode(HighDpiMode.SystemAware); //高DPI対策
#endif
        }
    }
}

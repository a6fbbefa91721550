/*
 * Checks that three stores give a fixed default while their file is missing and give back what was
 * written afterwards, and that the help window shows with a 16×16 icon. Every store test first
 * calls TemporaryHome to delete its file, which also fails the test unless HOME lies in the temp
 * folder.
 */
using PlanetRiseSet;

// The stores and the windows share one data folder, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlanetRiseSet.Tests
{
    internal static class TemporaryHome
    {
        /// <summary>
        /// The data folder of the stores, checked to lie in a temporary HOME so that no test
        /// touches the user's own files.
        /// </summary>
        public static string DataFolder()
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // TrimEnd strips the trailing slash GetTempPath returns, so a HOME that is exactly the
            // temp folder passes this prefix test too.
            Assert.True(home.StartsWith(Path.GetTempPath().TrimEnd('/')), "Run the tests with HOME set to a fresh temporary folder, not " + home);
            return Path.Combine(home, "PlanetRiseSet", "data");
        }

        public static void Delete(string file)
        {
            // Going through DataFolder means the HOME check runs before any file is deleted.
            string path = Path.Combine(DataFolder(), file);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }

    public class StoreTests
    {
        [Fact]
        public void FileOpenGivesZeroWithoutFileAndThenTheSavedIndex()
        {
            // Deleting first makes the zero default reachable whatever earlier runs left behind.
            TemporaryHome.Delete("default.txt");
            Assert.Equal(0, FileOpen.Read());
            // The string "3" is written and read back as the integer 3.
            FileOpen.Write("3");
            Assert.Equal(3, FileOpen.Read());
        }

        [Fact]
        public void LocationFileOpenGivesTheDefaultSiteWithoutFileAndThenTheSavedOne()
        {
            TemporaryHome.Delete("userlocation.txt");
            Assert.Equal("135.223,35.123", LocationFileOpen.Read());
            LocationFileOpen.Write("140.5,36.25");
            Assert.Equal("140.5,36.25", LocationFileOpen.Read());
        }

        [Fact]
        public void GRSLocationFileOpenGivesTheDefaultTransitWithoutFileAndThenTheSavedOne()
        {
            TemporaryHome.Delete("jupitergrs.txt");
            Assert.Equal("2023,8,28,23,2,0", GRSLocationFileOpen.Read());
            GRSLocationFileOpen.Write("2026,12,1,20,15,30");
            Assert.Equal("2026,12,1,20,15,30", GRSLocationFileOpen.Read());
        }

        [Fact]
        public void HelpWindowOpensWithItsIcon()
        {
            // The using block disposes the window even when an assertion throws.
            using (var help = new FormHelp())
            {
                help.Show();
                Assert.True(help.Visible);
                Assert.Equal(new Size(16, 16), help.Icon.Size);
                help.Close();
            }
        }
    }
}

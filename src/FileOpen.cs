/*
 * Saves and loads one integer setting as text in PlanetRiseSet/data/default.txt under the user
 * profile folder. Read returns 0 when the file is missing, and otherwise the number on the file's
 * last line. Write overwrites the file with the string it is given, creating the folder first.
 * Both methods show errors they catch in a message box instead of throwing them.
 */
using System.Text;

namespace PlanetRiseSet
{
    internal static class FileOpen
    {
        public static int Read()
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string dataPath = Path.Combine(folderPath, "PlanetRiseSet", "data");
            string filePath = Path.Combine(folderPath, "PlanetRiseSet", "data", "default.txt");

            int ReadVal = 0;

            if (File.Exists(filePath) == false)
            {
                return ReadVal;
            }
            try
            {
                using (StreamReader sr = new StreamReader(filePath, Encoding.UTF8))
                {
                    // Each parsed line replaces ReadVal, so a file with lines "3" then "7" yields
                    // 7, and an empty file leaves 0.
                    while (sr.EndOfStream == false)
                    {
                        var readline = sr.ReadLine();
                        if (readline == null)
                        {
                            break;
                        }
                        ReadVal = int.Parse(readline);
                    }
                }
                return ReadVal;
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("ファイルが見つかりません。", "ERROR", MessageBoxButtons.OK);
            }
            catch (IOException)
            {
                MessageBox.Show("ファイル読み込み中にエラーが発生", "ERROR", MessageBoxButtons.OK);
            }

            // Reached only after a caught I/O error; returns whatever was parsed before the
            // failure, or 0.
            return ReadVal;
        }

        public static void Write(string list)
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string dataPath = Path.Combine(folderPath, "PlanetRiseSet", "data");
            string filePath = Path.Combine(folderPath, "PlanetRiseSet", "data", "default.txt");

            // StreamWriter does not create missing folders, so the data folder is made before the
            // first save.
            if (Directory.Exists(dataPath) == false)
            {
                Directory.CreateDirectory(dataPath);
            }
            try
            {
                // The false argument overwrites rather than appends, so the file holds only the
                // latest string, which Read parses line by line as integers.
                using (StreamWriter sw = new StreamWriter(filePath, false))
                {
                    sw.Write(list);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Keeps one text value in the user profile at PlanetRiseSet/data/jupitergrs.txt. Read returns the
 * file's last line, or a built-in comma-separated default when the file is absent or empty. Write
 * creates the data folder if needed and replaces the file with the given string. The two methods
 * share only the path, so what Write stores is what the next Read returns.
 */
namespace PlanetRiseSet
{
    internal static class GRSLocationFileOpen
    {
        /// <summary>
        /// 大赤斑中央観測日時テキストファイル呼び出し
        /// </summary>
        public static string Read()
        {
            //ﾕｰｻﾞｰﾌｫﾙﾀﾞｰパス取得
            string folderpath = System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string folderAppData = Path.Combine(folderpath, "PlanetRiseSet", "data");
            string filepath = Path.Combine(folderpath, "PlanetRiseSet", "data", "jupitergrs.txt");

            // Default result, kept when the file is missing, empty, or removed before it is
            // opened.
            string list = "2023,8,28,23,2,0";
            //PlanetRiseSetフォルダがなければファイルなし、標準データー表示
            if (!File.Exists(filepath))
            {               
                return list;
            }
            else
            {
                try
                {
                    using StreamReader sr = new StreamReader(filepath, System.Text.Encoding.UTF8);
                    // Each line read replaces the one before, so only the last line survives; a
                    // three-line file yields its third line.
                    while (sr.EndOfStream == false)
                    {
                        // ファイルから一行読み込む
                        string? line = sr.ReadLine();
                        if (line is null)
                        {
                            break;
                        }
                        list = line;
                    }                 
                    return list;
                }
                catch (FileNotFoundException)
                {
                    // Only this exception is caught here; other I/O errors while reading reach the
                    // caller.
                    MessageBox.Show("ファイルが見つかりません。", "ERROR");
                    return list;
                }
            }
        }

        /// <summary>
        /// 大赤斑中央観測日時テキストファイル書込
        /// </summary>
        public static void Write(string list)
        {
            //ﾕｰｻﾞｰﾌｫﾙﾀﾞｰパス取得
            string folderpath = System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string folderAppData = Path.Combine(folderpath, "PlanetRiseSet", "data");
            string filepath = Path.Combine(folderpath, "PlanetRiseSet", "data", "jupitergrs.txt");

            //PlanetRiseSetフォルダがなければ作成
            if (!Directory.Exists(folderAppData))
            {
                Directory.CreateDirectory(folderAppData);
            }
           

            try
            {
                using StreamWriter sr = new StreamWriter(filepath, false);
                // The writer was opened with append set to false, so this replaces the whole file,
                // and no newline is added.
                sr.Write(list);

            }
            catch (Exception exception)
            {

                MessageBox.Show(exception.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

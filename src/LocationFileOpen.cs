/*
 * Saves and loads a single line in the user profile at PlanetRiseSet/data/userlocation.txt. Read
 * yields the file's last line, or a comma-separated default when the file is missing, empty or
 * unreadable, and shows a message box for read errors. Write creates the data folder if needed and
 * replaces the file with the given string, so Read returns what the last Write stored.
 */
namespace PlanetRiseSet
{
    internal static class LocationFileOpen
    {
        /// <summary>
        /// 観測所テキストファイル呼び出し
        /// </summary>
        public static string Read()
        {
            //ﾕｰｻﾞｰﾌｫﾙﾀﾞｰパス取得
            string folderpath = System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string folderAppData = Path.Combine(folderpath, "PlanetRiseSet","data");
            string filepath = Path.Combine(folderpath, "PlanetRiseSet", "data", "userlocation.txt");

            // Fallback, returned unchanged on every path that reads no line.
            string list = "135.223,35.123";
            //PlanetRiseSetフォルダがなければファイルなし、標準データー表示
            if (!File.Exists(filepath))
            {
                return list;
            }
            else
            {
                try
                {
                    using (StreamReader sr = new StreamReader(filepath, System.Text.Encoding.UTF8))
                    {
                        //ファイルが空かどうか
                        while (sr.EndOfStream == false)
                        {
                            // ファイルから一行読み込む
                            string? line = sr.ReadLine();
                            if (line is null)
                            {
                                break;
                            }
                            // Overwritten for each line, so a file of several lines returns only
                            // its final one.
                            list = line;
                        }
                      
                    }
                    return list;
                }
                catch (FileNotFoundException)
                {
                    // Covers the file being removed between the Exists check and the open.
                    MessageBox.Show("ファイルが見つかりません。", "ERROR");

                    return list;
                }
                catch(IOException)
                {
                    // FileNotFoundException derives from IOException, so its handler must come
                    // first; this handler takes every other I/O failure during the read.
                    MessageBox.Show("ファイル読み込み中にエラーが発生", "ERROR");

                    return list;
                }

            }
        }

        /// <summary>
        /// 観測所テキストファイル書込
        /// </summary>
        public static void Write(string list)
        {
            //ﾕｰｻﾞｰﾌｫﾙﾀﾞｰパス取得
            string folderpath = System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string folderAppData = Path.Combine(folderpath, "PlanetRiseSet", "data");
            string filepath = Path.Combine(folderpath, "PlanetRiseSet", "data", "userlocation.txt");

            //PlanetRiseSetフォルダがなければ作成
            if (!Directory.Exists(folderAppData))
            {
                // This call sits outside the try, so a failure creating the folder reaches the
                // caller rather than the message box.
                Directory.CreateDirectory(folderAppData);
            }
           

            try
            {
                using StreamWriter sr = new StreamWriter(filepath, false);
                sr.Write(list);

            }
            catch (Exception exception)
            {
                // Errors are reported only by this dialog; the caller gets no sign that nothing
                // was saved.
                MessageBox.Show(exception.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}

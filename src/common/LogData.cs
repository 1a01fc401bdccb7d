/*
 * Manages text files kept in one application data folder: every method joins that folder and a
 * file name with a backslash, then creates, renames, deletes, reads, overwrites or edits the file.
 * logSave calls logCreate first, so the file exists before its content is written. Several methods
 * catch exceptions and print to the console instead of throwing, handing back an empty array or
 * string where a value is expected. ConvertToDataTable and saveDataTableToFile move
 * comma-separated lines between a file and a DataTable.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace DalmeRex.common
{
    class LogData
    {
        /// <summary>
        /// Every path built in this class starts from this instance's ApplicationFolderPath, so all
        /// methods of one LogData object work in the same folder.
        /// </summary>
        private CommonApplicationData cd = new CommonApplicationData("sampleco", "dalmerex", true);

        public string getPath() // 로그파일 경로 가져오기
        {
            return cd.ApplicationFolderPath;
        }

        /// <summary>
        /// Creates an empty file only when none exists, so an existing log is never truncated;
        /// failures are printed and swallowed, so callers get no sign that creation failed.
        /// </summary>
        public void logCreate(string fileName)  //로그 파일 생성
        {
            string mFilePath = cd.ApplicationFolderPath + @"\" + fileName;
            try
            {
                if (File.Exists(mFilePath) == false)
                {
                    using (FileStream fs = File.Create(mFilePath))
                    {
                        Console.WriteLine("파일생성 :" + mFilePath);
                        fs.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("파일생성 에러 :" + fileName + " :" + ex.Message.ToString());
                Console.WriteLine("파일 위치 :" + mFilePath);
                return;
            }
        }
        /// <summary>
        /// Renames fileName to fileName2 within the log folder, only when the source exists; if
        /// fileName2 already exists File.Move throws and the error is printed, not rethrown.
        /// </summary>
        public void logRename(string fileName, string fileName2)  //로그 파일 변경
        {
            string mFilePath = cd.ApplicationFolderPath + @"\" + fileName;
            string mFilePath2 = cd.ApplicationFolderPath + @"\" + fileName2;

            try
            {
                if (File.Exists(mFilePath))
                {
                    File.Move(mFilePath, mFilePath2);
                    Console.WriteLine("파일이름 :" + mFilePath);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("파일생성 에러 :" + ex.Message.ToString());
                Console.WriteLine("파일 위치 :" + mFilePath);
                return;
            }
        }
        /// <summary>
        /// Deletes only a file that exists, so a missing file is a silent no-op; a delete failure,
        /// for example a file held open elsewhere, is printed, not thrown.
        /// </summary>
        public void logDel(string fileName) // 로그파일 삭제
        {
            string strFilePath = cd.ApplicationFolderPath + @"\" + fileName;
            try
            {
                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                    Console.WriteLine("파일삭제 :" + strFilePath);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("파일삭제 에러 :" + ex.Message.ToString());
                Console.WriteLine("파일 위치 :" + strFilePath);
                return;
            }
        }

        /// <summary>
        /// Replaces the whole file content with txt in UTF-8 rather than appending; logCreate runs
        /// first and a 200 ms pause separates creation from writing. Errors from the write are not
        /// caught here.
        /// </summary>
        public void logSave(string file_name, string txt)   //  로그 쓰기
        {
            logCreate(file_name);
            Thread.Sleep(200);
            File.WriteAllText(getPath() + @"\" + file_name, txt, Encoding.GetEncoding("utf-8"));
        }

        public DateTime getLast(string file_name)   //  마지막 로그 가져오기
        {
            return File.GetLastWriteTime(getPath() + @"\" + file_name);
        }


        /// <summary>
        /// Returns every line of file_name, looked up in path when one is given or the log folder
        /// when path is empty. A missing file or any exception gives an empty array, never null;
        /// the 1000-slot array is replaced on every path, so a three-line file yields three
        /// elements.
        /// </summary>
        public string[] readFlie(string file_name, string path = "")
        {
            string[] Lines = new string[1000];
            string readfile = "";
            if (path.Equals(""))
            {
                readfile = getPath();
            }
            else
            {
                readfile = path;
            }
            string filePath = readfile + @"\" + file_name;
            try
            {
                if (File.Exists(filePath))
                {
                    StreamReader sr = null;
                    FileStream fs = null;
                    try
                    {
                        using (fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            using (sr = new StreamReader(fs, Encoding.Default))
                            {
                                Lines = File.ReadLines(filePath).ToArray();
                                Console.WriteLine(filePath + " 파일 로드");
                            }
                        }
                    }
                    catch (FileNotFoundException ex)
                    {
                        Lines = new string[0];
                    }
                    finally
                    {
                        if (sr != null) sr.Close();
                        if (fs != null) fs.Close();
                    }
                }
                else
                {
                    Lines = new string[0];
                    return Lines;
                }
            }
            catch (Exception ex)
            {
                Lines = new string[0];
                Console.WriteLine(ex.ToString() + "파일이 존재하지 않습니다.");
                return Lines;
            }

            return Lines;

        }

        /// <summary>
        /// Keeps the line count but empties every line: a file of 3 lines ends up as 3 blank lines,
        /// and an empty file is left as it is because the loop body never runs.
        /// </summary>
        public void clear(string file_name) // 로그 클리어
        {
            StreamReader sr = null;
            FileStream fs = null;
            string sLine = null;
            string filePath = getPath() + @"\" + file_name;

            try
            {
                using (fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (sr = new StreamReader(fs, Encoding.Default))
                    {
                        // 파일을 다 불러올때까지 반복
                        string[] readText = File.ReadAllLines(filePath);
                        for (int i = 0; i < readText.Length; i++)
                        {
                            readText[i] = "";
                            File.WriteAllLines(filePath, readText);
                            Console.WriteLine("clear");
                        }
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                return;
            }
            finally
            {
                Console.WriteLine(filePath + " 존재하지 않습니다.");
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }
            return;
        }

        /// <summary>
        /// Returns the line at zero-based index line, so 0 is the first line; a missing file gives
        /// an empty string. An index below 0 or at or past the line count throws
        /// IndexOutOfRangeException, which is not caught here.
        /// </summary>
        public string getFileLine(string file_name, int line)
        {
            StreamReader sr = null;
            FileStream fs = null;
            string lineData = "";
            string filePath = getPath() + @"\" + file_name;

            try
            {
                using (fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (sr = new StreamReader(fs, Encoding.Default))
                    {
                        lineData = File.ReadAllLines(filePath)[line].ToString();
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                return lineData;
            }
            finally
            {
                Console.WriteLine(filePath + " 존재하지 않습니다.");
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }
            return lineData;
        }

        public void setFileLine(string file_name, int line, string content, string _path = "")
        {

            StreamReader sr = null;
            FileStream fs = null;
            string sLine = null;
            string filePath;
            if (_path.Equals(""))
            {
                filePath = getPath() + @"\" + file_name;
            }
            else
            {
                filePath = _path + @"\" + file_name;
            }
            try
            {
                using (fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (sr = new StreamReader(fs, Encoding.Default))
                    {
                        // 파일을 다 불러올때까지 반복
                        string[] readText = File.ReadAllLines(filePath);
                        for (int i = 0; i < readText.Length; i++)
                        {
                            sLine = sr.ReadLine();
                            // Only the entry at index line is replaced; an index outside 0 to
                            // Length−1 never matches, so the file is written back unchanged.
                            if (i == line)
                            {
                                using (TextWriter tw = new StreamWriter(filePath, true))
                                {
                                    readText[line] = content;
                                }
                            }
                        }
                        File.WriteAllLines(filePath, readText);
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                return;
            }
            catch (IOException ex)
            {
                // FileNotFoundException derives from IOException, so it has to be caught first;
                // any other IO error, such as a sharing conflict, also ends the method silently.
                return;
            }
            finally
            {
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }
            return;
        }

        /// <summary>
        /// Builds a table of numberOfColumns string columns named Column1, Column2 and so on, with
        /// one row per line split on commas. Only the first three fields are copied, so it needs at
        /// least three columns and three fields per line; line "a,b,c,d" gives row a, b, c.
        /// </summary>
        public DataTable ConvertToDataTable(string fileName, int numberOfColumns)
        {
            string filePath = getPath() + @"\" + fileName;
            DataTable tbl = new DataTable();

            for (int col = 0; col < numberOfColumns; col++)
                tbl.Columns.Add(new DataColumn("Column" + (col + 1).ToString()));

            string[] lineArray = File.ReadAllLines(filePath);
            foreach (string line in lineArray)
            {
                var fileds = line.Split(',');
                DataRow row = tbl.NewRow();
                for (int i = 0; i < 3; i++)
                {
                    row[i] = fileds[i];
                }
                tbl.Rows.Add(row);

            }
            return tbl;
        }


        /// <summary>
        /// Writes each row as one line of cell values joined by commas in column order, overwriting
        /// any existing file; values are written as ToString gives them, without quoting, so row a,
        /// b, c becomes a,b,c.
        /// </summary>
        public void saveDataTableToFile(string fileName, DataTable dt)
        {
            using (StreamWriter sw = File.CreateText(getPath() + @"\" + fileName))
            {
                // write each row and its data on its own line, separated by commas
                foreach (DataRow row in dt.Rows)
                {
                    bool first = true;
                    foreach (DataColumn column in dt.Columns)
                    {
                        if (!first)
                            sw.Write(",");
                        sw.Write(row[column].ToString());
                        first = false;
                    }
                    sw.WriteLine();
                }
            }
        }



    }
}

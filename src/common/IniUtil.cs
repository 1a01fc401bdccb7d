/*
 * Reads and writes INI-file entries through the Win32 private-profile functions, bound to one file
 * path given at construction and used by every call.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace DalmeRex.common
{
    class IniUtil
    {
        /// <summary>
        /// Win32 looks for a path with no directory in the Windows directory, not the working
        /// directory, so a full path is needed to reach a file elsewhere.
        /// </summary>
        private string iniPath;

        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        public IniUtil(string path)
        {
            iniPath = path;
        }
        ///<summary>
        /// 얻어오기
        /// </summary>
        public string GetIniValue(string Section, string Key)
        {
            // A missing key returns the default empty string; values longer than 254 characters
            // are cut off, because the 255-character buffer also holds the terminating null.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.iniPath);
            return temp.ToString();
        }

        ///<summary>
        /// 쓰기
        /// </summary>
        public void SetIniValue(string Section, string Key, string Value)
        {
            // Under the Win32 function, a null Value deletes the key and a null Key deletes the
            // whole section; the call's result is not passed back.
            WritePrivateProfileString(Section, Key, Value, this.iniPath);
        }
    }
}

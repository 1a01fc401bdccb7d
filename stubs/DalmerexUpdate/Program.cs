// Stand-in for the maker's updater, which WebLoginForm starts from the program's folder when the
// update server names a newer version. It updates nothing: it writes the folder it was started in
// to DalmerexUpdate.log beside itself, and exits.
using System;
using System.IO;

namespace DalmerexUpdate
{
    static class Program
    {
        static void Main()
        {
            // the program starts it by a path ending in "\\DalmerexUpdate.exe", which Mono keeps as one name
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
            File.WriteAllText(Path.Combine(folder, "DalmerexUpdate.log"), Environment.CurrentDirectory + Environment.NewLine);
        }
    }
}

using System;
using System.IO;

namespace DalmeRex.common
{
    /// <summary>
    /// The folder company\application under CommonApplicationData, made when missing. The all-users
    /// flag is taken from callers; granting other users access is left to the folder's own rights.
    /// </summary>
    public class CommonApplicationData
    {
        private readonly string applicationFolder;
        private readonly string companyFolder;

        public CommonApplicationData(string companyFolder, string applicationFolder, bool allUsers)
        {
            this.companyFolder = companyFolder;
            this.applicationFolder = applicationFolder;
            Directory.CreateDirectory(ApplicationFolderPath);
        }

        public string ApplicationFolderPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), companyFolder, applicationFolder);
            }
        }
    }
}

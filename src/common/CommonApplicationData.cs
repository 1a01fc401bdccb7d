using System;
using System.IO;

namespace DalmeRex.common
{
    /// <summary>
    /// The folder company\application under CommonApplicationData, made when missing. The all-users
    /// flag is kept for callers; granting other users access is left to the folder's own rights.
    /// </summary>
    public class CommonApplicationData
    {
        private readonly string applicationFolder;
        private readonly string companyFolder;
        private readonly bool allUsers;

        public CommonApplicationData(string companyFolder, string applicationFolder, bool allUsers)
        {
            this.companyFolder = companyFolder;
            this.applicationFolder = applicationFolder;
            this.allUsers = allUsers;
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

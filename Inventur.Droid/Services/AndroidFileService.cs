using System;
using System.IO;
using Inventur.Services;

namespace Inventur.Droid.Services
{
    public class AndroidFileService : IFileService
    {
        /// <summary>
        /// The app's private files folder, where the database lies too.
        /// </summary>
        public string GetRootPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        public void DeleteFile(string filename)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }
    }
}

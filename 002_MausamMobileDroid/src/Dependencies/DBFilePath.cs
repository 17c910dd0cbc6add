/*
 * Resolves where the local database file lives in the app's personal folder, and can delete it or
 * point at a storage folder beside it.
 */
using System;
using System.IO;
using Mausam.Mobile.Dependencies;

namespace Mausam.Mobile.Droid.Dependencies
{
    public class DBFilePath : IDBFilePath
    {
        /// <summary>
        /// A missing file is skipped, so calling this twice does not throw.
        /// </summary>
        public void DeleteFilePath(string dbName)
        {
            string docFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            docFolder = Path.Combine(docFolder, dbName);
            if (File.Exists(docFolder))
            {
                File.Delete(docFolder);
            }
        }

        public string GetDBFilePath(string dbName)
        {
            string docFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return Path.Combine(docFolder, dbName);
        }

        public string GetStorageFolderPath()
        {
            string docFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The ".." stays in the returned string and is not resolved: a personal folder
            // /x/files gives /x/files/../Library.
            return Path.Combine(docFolder, "..", "Library");
        }
    }
}

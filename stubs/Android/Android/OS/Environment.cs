// Stand-in for Android.OS.Environment: the phone's public folders, under $HOME.
using System.IO;

namespace Android.OS
{
    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        /// <summary>
        /// The shared folder of that kind ($HOME/Pictures for pictures), which a phone always has.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            string home = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
            return new Java.IO.File(Directory.CreateDirectory(Path.Combine(home, type)).FullName);
        }
    }
}

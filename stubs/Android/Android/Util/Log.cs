// Stand-in for Android.Util.Log: logcat, printed.
using System;

namespace Android.Util
{
    public static class Log
    {
        public static void Debug(string tag, string msg)
        {
            Console.WriteLine($"D/{tag}: {msg}");
        }
    }
}

// Stand-in for Android.Content.Intent: what to start or broadcast, with its data and extras.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        private readonly Bundle _extras = new Bundle();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>
        /// An explicit intent for a component of the app.
        /// </summary>
        public Intent(Context packageContext, System.Type type)
        {
            // The context is ignored and only the class is kept, in Target, whereas Android builds
            // a ComponentName from both.
            Target = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; private set; }

        /// <summary>
        /// The MIME type of the data.
        /// </summary>
        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>
        /// This is an empty set when no category was added, whereas Android returns null then.
        /// </summary>
        public ICollection<string> Categories { get; } = new HashSet<string>();

        internal System.Type Target { get; }

        public void SetAction(string action)
        {
            Action = action;
        }

        public void SetFlags(ActivityFlags flags)
        {
            Flags = flags;
        }

        public void AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
        }

        public void AddCategory(string category)
        {
            Categories.Add(category);
        }

        /// <summary>
        /// Android's setData clears any type set before, but this stub keeps the earlier Type.
        /// </summary>
        public void SetData(Android.Net.Uri data)
        {
            Data = data;
        }

        public void SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
        }

        public void PutExtra(string name, bool value)
        {
            _extras.Values[name] = value;
        }

        public void PutExtra(string name, string value)
        {
            _extras.Values[name] = value;
        }

        public void PutExtra(string name, int[] value)
        {
            _extras.Values[name] = value;
        }

        public string GetStringExtra(string name)
        {
            return GetExtra(name) as string;
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return GetExtra(name) is bool value ? value : defaultValue;
        }

        internal object GetExtra(string name)
        {
            return _extras.Values.TryGetValue(name, out object value) ? value : null;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000
    }
}

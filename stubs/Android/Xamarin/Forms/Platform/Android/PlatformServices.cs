// Stand-in for Xamarin.Forms.Platform.Android's platform services: what Forms asks of the phone
// (main loop, timers, sizes, device info, system resources, stored properties).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Looper = Android.OS.Looper;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Answers what Forms asks of a headless phone: main-thread work, timers and animation ticks go
    /// through the main Looper, and several answers are fixed values that are not read from a
    /// device.
    /// </summary>
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        private static readonly HttpClient s_http = new HttpClient();

        public bool IsInvokeRequired
        {
            get { return !Looper.MainLooper.IsCurrentThread; }
        }

        public OSAppTheme RequestedTheme
        {
            // Always Light here, whereas real Xamarin.Forms reads the theme from the device
            // configuration.
            get { return OSAppTheme.Light; }
        }

        public string RuntimePlatform
        {
            get { return Device.Android; }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            Looper.MainLooper.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new LoopTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        /// <summary>
        /// Font sizes in dp, as the phone's text appearances have them.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                case NamedSize.Default:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Title:
                    return 24;
                case NamedSize.Header:
                    return 96;
                default:
                    return 16;
            }
        }

        public Color GetNamedColor(string name)
        {
            // Always Color.Default in this stub; real Forms on Android looks the name up among
            // Android's system colours.
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return s_http.GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new IsolatedStorageFile();
        }

        /// <summary>
        /// Another app of the phone opens the URI.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            var intent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionView);
            intent.SetData(global::Android.Net.Uri.Parse(uri.ToString()));
            intent.AddFlags(global::Android.Content.ActivityFlags.NewTask);
            global::Android.App.Application.Context.StartActivity(intent);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Looper.MainLooper.PostDelayed(() =>
            {
                if (callback())
                {
                    StartTimer(interval, callback);
                }
            }, interval);
        }

        public void QuitApplication()
        {
            foreach (global::Android.App.Activity activity in new List<global::Android.App.Activity>(global::Android.App.Application.Activities))
            {
                activity.Finish();
            }
        }

        /// <summary>
        /// A text's size from its length and font size; other views take no room of their own.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Estimates the size instead of measuring a native view: a 10-character Label with
            // FontSize 14 gets width 10 × 14 × 0.55 = 77 (capped by widthConstraint) and height 14
            // × 1.4 = 19.6, while views without text get 0 × 0.
            string text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text;
            double font = (view as IFontElement)?.FontSize ?? 14;
            var size = new Size(Math.Min(widthConstraint, (text?.Length ?? 0) * font * 0.55), text == null ? 0 : font * 1.4);
            return new SizeRequest(size);
        }

        /// <summary>
        /// Animation frames every 16 ms on the main loop.
        /// </summary>
        private sealed class LoopTicker : Ticker
        {
            private bool _enabled;

            protected override void EnableTimer()
            {
                if (!_enabled)
                {
                    _enabled = true;
                    Tick();
                }
            }

            protected override void DisableTimer()
            {
                _enabled = false;
            }

            private void Tick()
            {
                Looper.MainLooper.PostDelayed(() =>
                {
                    if (_enabled)
                    {
                        SendSignals();
                        Tick();
                    }
                }, TimeSpan.FromMilliseconds(16));
            }
        }
    }

    /// <summary>
    /// A 1080 x 1920 phone screen at 2.625 pixels per dp, held upright.
    /// </summary>
    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        private const double Density = 2.625;

        public AndroidDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        /// <summary>
        /// Fixed sizes rather than the real display's metrics: 1080 / 2.625 ≈ 411.4 by 1920 / 2.625
        /// ≈ 731.4 dp.
        /// </summary>
        public override Size PixelScreenSize
        {
            get { return new Size(1080, 1920); }
        }

        public override Size ScaledScreenSize
        {
            get { return new Size(1080 / Density, 1920 / Density); }
        }

        public override double ScalingFactor
        {
            get { return Density; }
        }
    }

    /// <summary>
    /// The phone's system resources: none beyond the app's own.
    /// </summary>
    internal sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// Returns an empty dictionary, whereas real Forms supplies its built-in styles from here.
        /// </summary>
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    /// <summary>
    /// The app's private store (Forms caches downloaded images there): $HOME/.isolated-storage.
    /// </summary>
    internal sealed class IsolatedStorageFile : IIsolatedStorageFile
    {
        internal static readonly string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".isolated-storage");

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Path.Combine(Root, path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Path.Combine(Root, path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Path.Combine(Root, path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Path.Combine(Root, path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return OpenFileAsync(path, mode, access, FileShare.Read);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Root);
            return Task.FromResult<Stream>(new FileStream(Path.Combine(Root, path), mode, access, share));
        }
    }

    /// <summary>
    /// Keeps Application.Properties in the app's private store (PropertyStore.forms).
    /// </summary>
    internal sealed class Deserializer : IDeserializer
    {
        private static readonly string s_path = Path.Combine(IsolatedStorageFile.Root, "PropertyStore.forms");
        private static readonly DataContractSerializer s_serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(s_path))
            {
                return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
            }
            using (FileStream stream = File.OpenRead(s_path))
            {
                return Task.FromResult((IDictionary<string, object>)s_serializer.ReadObject(stream));
            }
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(IsolatedStorageFile.Root);
            using (FileStream stream = File.Create(s_path))
            {
                s_serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            }
            return Task.CompletedTask;
        }
    }
}

// Stand-in for Xamarin.Forms.Platform.Android's Forms and ExportRendererAttribute: start-up of the
// headless Forms platform.
using System;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// The activity Forms was started from.
        /// </summary>
        public static Context Context { get; private set; }

        /// <summary>
        /// Sets up Forms on the phone: platform services on the main loop, device info, the phone
        /// idiom, system resources, property storage, the renderers, effects and dependencies the
        /// loaded assemblies (and the activity's) export, and the alert dialogs.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            Registrar.ExtraAssemblies = new[] { activity.GetType().Assembly };
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            Platform.Android.Platform.Init();
        }
    }

    /// <summary>
    /// Names the renderer of a Forms element type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

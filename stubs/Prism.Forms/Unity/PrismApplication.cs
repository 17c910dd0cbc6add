// Stand-in for Prism.Unity.Forms: the application base class.
using Prism.Events;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism.Unity
{
    /// <summary>
    /// Creates the container, lets the platform and the app register their types, then calls
    /// <see cref="OnInitialized"/>, all while the application is constructed.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            var container = new UnityContainerExtension();
            Container = container;
            container.RegisterInstance<IContainerProvider>(container);
            container.Register<INavigationService, PageNavigationService>();
            container.RegisterSingleton<IPageDialogService, PageDialogService>();
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            initializer?.RegisterTypes(container);
            RegisterTypes(container);
            NavigationService = container.Resolve<INavigationService>();
            OnInitialized();
        }

        public IContainerProvider Container { get; }

        /// <summary>
        /// The application's own navigation service: any URI it is given replaces <see cref="Application.MainPage"/>.
        /// </summary>
        public INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}

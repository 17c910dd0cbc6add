// Stand-in for Prism.Unity.Forms: the container, handing on to Unity's UnityContainer.
using System;
using System.Linq;
using Prism.Ioc;
using Unity;
using Unity.Injection;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
    internal sealed class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        private readonly IUnityContainer _container = new UnityContainer();

        public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
        {
            return Register(typeof(TFrom), typeof(TTo));
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            _container.RegisterType(from, to);
            return this;
        }

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterSingleton<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry RegisterInstance<T>(T instance)
        {
            _container.RegisterInstance(instance);
            return this;
        }

        public IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page
        {
            // Unity takes the longest constructor it can fill; NavigationPage's would get an empty Page as root.
            var members = typeof(NavigationPage).IsAssignableFrom(typeof(TView)) ? new InjectionMember[] { new InjectionConstructor() } : new InjectionMember[0];
            _container.RegisterType<object, TView>(name ?? typeof(TView).Name, members);
            return this;
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        public object Resolve(Type type, string name)
        {
            return _container.Resolve(type, name);
        }

        public object Resolve(Type type, params (Type Type, object Instance)[] parameters)
        {
            return _container.Resolve(type, null, parameters.Select(p => new DependencyOverride(p.Type, p.Instance)).ToArray());
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }
    }
}

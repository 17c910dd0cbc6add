// Stand-in for Prism.Forms: registering types with the container.
using System;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        /// <summary>
        /// A new <typeparamref name="TTo"/> on each resolve.
        /// </summary>
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;

        /// <summary>
        /// A new <paramref name="to"/> on each resolve; open generic types map onto each other.
        /// </summary>
        IContainerRegistry Register(Type from, Type to);

        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        IContainerRegistry RegisterInstance<T>(T instance);

        /// <summary>
        /// Makes a page reachable by navigation under <paramref name="name"/> (its type name when null);
        /// its view model is found by convention.
        /// </summary>
        IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page;
    }
}

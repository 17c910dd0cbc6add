// Stand-in for Prism.Forms: resolving from the container.
using System;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);

        /// <summary>
        /// Resolves the registration made under a name, e.g. a page registered for navigation.
        /// </summary>
        object Resolve(Type type, string name);

        /// <summary>
        /// Resolves a type, handing it the given instances wherever it depends on their types.
        /// </summary>
        object Resolve(Type type, params (Type Type, object Instance)[] parameters);

        T Resolve<T>();
    }
}

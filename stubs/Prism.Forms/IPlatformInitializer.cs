// Stand-in for Prism.Forms: the platform head's registrations.
using Prism.Ioc;

namespace Prism
{
    /// <summary>
    /// Registers the platform's own types before the application registers its types.
    /// </summary>
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

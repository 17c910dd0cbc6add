// Stand-in for Prism.Forms: a view model's application sleep and resume calls.
namespace Prism.AppModel
{
    public interface IApplicationLifecycleAware
    {
        void OnResume();

        void OnSleep();
    }
}

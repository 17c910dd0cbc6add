// Stand-in for Prism.Forms: the calls a view model gets when navigation reaches or leaves its page.
namespace Prism.Navigation
{
    /// <summary>
    /// Called on a new page's view model before its page is shown.
    /// </summary>
    public interface INavigatingAware
    {
        void OnNavigatingTo(INavigationParameters parameters);
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware, INavigatingAware
    {
    }
}

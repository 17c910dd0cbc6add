// Stand-in for Prism.Forms: the navigation service behind INavigationService.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    /// <summary>
    /// Navigates relative to the page it belongs to: a MasterDetailPage (any FlyoutPage) takes the
    /// next page as its Detail, a NavigationPage (or a page inside one) pushes it, any other page
    /// shows it modally.
    /// The application's own service (no page) and URIs starting with "/" build the pages from the
    /// root and make the first one <see cref="Application.MainPage"/>.
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        private readonly IContainerProvider _container;

        public PageNavigationService(IContainerProvider container)
        {
            _container = container;
        }

        /// <summary>
        /// The page this service navigates from; null for the application's own service.
        /// </summary>
        internal Page Page { get; set; }

        /// <summary>
        /// The page on screen: the top modal page (or the main page), down through Details and
        /// NavigationPages.
        /// </summary>
        protected static Page CurrentPage
        {
            get
            {
                var page = Application.Current?.MainPage;
                page = page?.Navigation.ModalStack.LastOrDefault() ?? page;
                while (page is FlyoutPage || page is NavigationPage navigation && navigation.CurrentPage != null)
                {
                    page = page is FlyoutPage flyout ? flyout.Detail : ((NavigationPage)page).CurrentPage;
                }
                return page;
            }
        }

        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            try
            {
                bool absolute = Page == null || name.StartsWith("/", StringComparison.Ordinal);
                NavigatedFrom(absolute ? CurrentPage : Page, parameters);
                var viewModels = new List<object>();
                Page root = null;
                Page current = absolute ? null : Page;
                foreach (var segment in name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var page = _container.Resolve(typeof(object), segment) as Page
                        ?? throw new InvalidOperationException($"No page is registered for navigation as '{segment}'.");
                    if (!page.IsSet(ViewModelLocator.AutowireViewModelProperty))
                    {
                        ViewModelLocator.SetAutowireViewModel(page, true);
                    }
                    if (page.BindingContext != null)
                    {
                        viewModels.Add(page.BindingContext);
                        (page.BindingContext as INavigatingAware)?.OnNavigatingTo(parameters);
                    }
                    if (current == null)
                    {
                        root = page;
                    }
                    else
                    {
                        // The new tree becomes the main page before anything is shown modally above it.
                        if (root != null && (useModalNavigation == true || !(current is FlyoutPage || NavigationPageOf(current) != null)))
                        {
                            Application.Current.MainPage = root;
                            root = null;
                        }
                        await ShowAsync(current, page, useModalNavigation, animated);
                    }
                    current = page;
                }
                if (root != null)
                {
                    Application.Current.MainPage = root;
                }
                foreach (var viewModel in viewModels.Distinct())
                {
                    (viewModel as INavigatedAware)?.OnNavigatedTo(parameters);
                }
                return Result();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"Navigation to '{name}' failed: {ex}");
                return Result(ex);
            }
        }

        /// <summary>
        /// Pops the page from its NavigationPage, or closes it when it was shown modally; the page
        /// then on screen gets OnNavigatedTo with <paramref name="parameters"/>.
        /// </summary>
        public virtual async Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null)
        {
            var page = Page ?? CurrentPage;
            var navigationPage = NavigationPageOf(page);
            var modalRoot = page;
            while (modalRoot?.Parent is Page parent)
            {
                modalRoot = parent;
            }
            if (navigationPage != null && navigationPage.Navigation.NavigationStack.Count > 1)
            {
                page = navigationPage.CurrentPage;
                await navigationPage.PopAsync();
            }
            else if (modalRoot != null && Application.Current.MainPage.Navigation.ModalStack.Contains(modalRoot))
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();
            }
            else
            {
                return Result(new InvalidOperationException("There is no page to go back to."));
            }
            NavigatedFrom(page, parameters);
            NavigatedTo(CurrentPage, parameters);
            return Result();
        }

        /// <summary>
        /// Pops the NavigationPage of this page (or of a MasterDetailPage's Detail) down to its root page.
        /// </summary>
        public async Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null)
        {
            var navigationPage = NavigationPageOf(Page ?? CurrentPage);
            if (navigationPage != null && navigationPage.Navigation.NavigationStack.Count > 1)
            {
                var page = navigationPage.CurrentPage;
                await navigationPage.PopToRootAsync();
                NavigatedFrom(page, parameters);
                NavigatedTo(navigationPage.CurrentPage, parameters);
            }
            return Result();
        }

        /// <summary>
        /// Shows <paramref name="page"/> from <paramref name="current"/>.
        /// </summary>
        protected virtual Task ShowAsync(Page current, Page page, bool? useModalNavigation, bool animated)
        {
            if (useModalNavigation != true)
            {
                if (current is FlyoutPage flyoutPage)
                {
                    flyoutPage.Detail = page;
                    return Task.CompletedTask;
                }
                var navigationPage = NavigationPageOf(current);
                if (navigationPage != null)
                {
                    return navigationPage.PushAsync(page, animated);
                }
            }
            return current.Navigation.PushModalAsync(page, animated);
        }

        protected static void NavigatedFrom(Page page, INavigationParameters parameters)
        {
            (page?.BindingContext as INavigatedAware)?.OnNavigatedFrom(parameters ?? new NavigationParameters());
        }

        protected static void NavigatedTo(Page page, INavigationParameters parameters)
        {
            (page?.BindingContext as INavigatedAware)?.OnNavigatedTo(parameters ?? new NavigationParameters());
        }

        protected static INavigationResult Result(Exception exception = null)
        {
            return new NavigationResult(exception);
        }

        private static NavigationPage NavigationPageOf(Page page)
        {
            return page as NavigationPage ?? (page as FlyoutPage)?.Detail as NavigationPage ?? page?.Parent as NavigationPage;
        }

        private sealed class NavigationResult : INavigationResult
        {
            public NavigationResult(Exception exception)
            {
                Exception = exception;
            }

            public bool Success
            {
                get { return Exception == null; }
            }

            public Exception Exception { get; }
        }
    }
}

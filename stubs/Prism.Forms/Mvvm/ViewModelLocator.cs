// Stand-in for Prism.Forms: finds and creates a page's view model.
using System;
using Prism.Navigation;
using Prism.Unity;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        /// <summary>
        /// Set to true (in XAML: mvvm:ViewModelLocator.AutowireViewModel="True") to give the page its
        /// view model: X.ViewModels.[Sub.]PViewModel for the view X.Views.[Sub.]P (X.ViewModels.PViewModel
        /// for X.P). No such type, nothing happens.
        /// </summary>
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool), typeof(ViewModelLocator), false, propertyChanged: OnAutowireViewModelChanged);

        public static bool GetAutowireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutowireViewModelProperty);
        }

        public static void SetAutowireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutowireViewModelProperty, value);
        }

        /// <summary>
        /// The view model comes from the application's container, with a navigation service that
        /// navigates from this page.
        /// </summary>
        private static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var container = (Application.Current as PrismApplication)?.Container;
            var viewType = bindable.GetType();
            if (!(bool)newValue || !(bindable is Page page) || container == null)
            {
                return;
            }
            var name = viewType.FullName;
            name = name.Contains(".Views.") ? name.Replace(".Views.", ".ViewModels.") : name.Insert(name.LastIndexOf('.') + 1, "ViewModels.");
            var viewModelType = viewType.Assembly.GetType(name + "ViewModel");
            if (viewModelType == null)
            {
                return;
            }
            var navigationService = container.Resolve<INavigationService>();
            if (navigationService is PageNavigationService pageNavigationService)
            {
                pageNavigationService.Page = page;
            }
            page.BindingContext = container.Resolve(viewModelType, (typeof(INavigationService), navigationService), (navigationService.GetType(), navigationService));
        }
    }
}

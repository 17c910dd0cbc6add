// Stand-in for Xamarin.Forms.Platform.Android.Platform: puts the application's pages on the
// (headless) screen, gives every element a renderer and answers alerts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;
using AViewGroup = Android.Views.ViewGroup;
using Context = Android.Content.Context;
using Looper = Android.OS.Looper;

namespace Xamarin.Forms.Platform.Android
{
    public static class Platform
    {
        private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> s_renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        private static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> s_items = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        private static readonly object s_alerts = new object();
        private static bool s_started;
        private static AViewGroup s_screen;
        private static List<Page> s_shown = new List<Page>();

        /// <summary>
        /// How the user answers an alert: true taps the accept button. Default: accept.
        /// </summary>
        public static Func<AlertArguments, bool> AlertAnswer { get; set; } = alert => true;

        /// <summary>
        /// Pages on screen outside the application's own tree (the launcher hands over the popup
        /// stack), rendered like its pages.
        /// </summary>
        public static Func<IEnumerable<Page>> ExtraPages { get; set; }

        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            return s_renderers.TryGetValue(element, out IVisualElementRenderer renderer) ? renderer : null;
        }

        /// <summary>
        /// Makes the element's renderer: the one registered for its type (or a base type), else a
        /// plain one. The element gets its effects attached and becomes platform-enabled.
        /// </summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            Type type = Registrar.Registered.GetHandlerType(element.GetType());
            IVisualElementRenderer renderer = type != null && typeof(IVisualElementRenderer).IsAssignableFrom(type)
                ? (IVisualElementRenderer)Activator.CreateInstance(type, context)
                : new DefaultRenderer(context);
            s_renderers.AddOrUpdate(element, renderer);
            renderer.SetElement(element);
            element.IsPlatformEnabled = true;
            return renderer;
        }

        internal static void Init()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(s_alerts, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(s_alerts, Page.AlertSignalName, (page, alert) =>
            {
                bool accept = alert.Accept != null && AlertAnswer(alert);
                Console.WriteLine($"[Alert] {alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}] -> {(accept ? alert.Accept : alert.Cancel)}");
                Looper.MainLooper.Post(() => alert.SetResult(accept));
            });
            if (!s_started)
            {
                s_started = true;
                Looper.MainLooper.Idle += Render;
            }
        }

        internal static void Show(Context activity)
        {
            s_screen = new AViewGroup(activity);
            // The pages of the screen this one replaces leave it.
            foreach (Page gone in s_shown)
            {
                gone.SendDisappearing();
            }
            s_shown = new List<Page>();
        }

        /// <summary>
        /// The screen's frame: renders whatever the application shows now (main page, modal pages,
        /// extra pages) that has no renderer yet.
        /// </summary>
        private static void Render()
        {
            Application application = Application.Current;
            if (application?.MainPage == null || s_screen == null)
            {
                return;
            }
            var roots = new List<Page> { application.MainPage };
            roots.AddRange(application.MainPage.Navigation.ModalStack);
            roots.AddRange(ExtraPages?.Invoke() ?? Enumerable.Empty<Page>());
            foreach (Page root in roots)
            {
                Render(root, s_screen);
            }
            // As page renderers attach to and detach from the window: the pages the top modal page
            // (or the main page) shows get Appearing when they come on screen, Disappearing when
            // they leave it.
            List<Page> shown = PagesShown(application.MainPage.Navigation.ModalStack.LastOrDefault() ?? application.MainPage).ToList();
            foreach (Page gone in s_shown.Except(shown))
            {
                gone.SendDisappearing();
            }
            foreach (Page page in shown.Except(s_shown))
            {
                page.SendAppearing();
            }
            s_shown = shown;
        }

        /// <summary>
        /// The page and the pages it shows: a master-detail page's master and detail, a
        /// navigation page's current page.
        /// </summary>
        private static IEnumerable<Page> PagesShown(Page page)
        {
            var inner = page is MasterDetailPage masterDetail ? new[] { masterDetail.Master, masterDetail.Detail }
                : page is NavigationPage navigation ? new[] { navigation.CurrentPage } : new Page[0];
            return new[] { page }.Concat(inner.Where(p => p != null).SelectMany(PagesShown));
        }

        private static void Render(Element element, AViewGroup parent)
        {
            if (element is VisualElement visual)
            {
                IVisualElementRenderer renderer = GetRenderer(visual) ?? CreateRendererWithContext(visual, parent.Context);
                parent.AddView(renderer.View);
                parent = (AViewGroup)renderer.View;
            }
            if (element is ItemsView items)
            {
                RealiseItems(items);
            }
            foreach (Element child in Children(element))
            {
                Render(child, parent);
            }
        }

        /// <summary>
        /// What an element shows inside it: its logical children, a list's realised cells and a
        /// view cell's view.
        /// </summary>
        public static List<Element> Children(Element element)
        {
            var children = new List<Element>(((IElementController)element).LogicalChildren);
            if (element is ListView list)
            {
                ITemplatedItemsList<Cell> cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                for (int i = 0; i < cells.Count; i++)
                {
                    children.Add(cells[i]);
                }
            }
            else if (element is ViewCell cell && cell.View != null && !children.Contains(cell.View))
            {
                children.Add(cell.View);
            }
            return children;
        }

        /// <summary>
        /// Makes a view from the item template for each item of a CollectionView or CarouselView
        /// and drops the views of items that left.
        /// </summary>
        private static void RealiseItems(ItemsView items)
        {
            Dictionary<object, View> views = s_items.GetOrCreateValue(items);
            var source = (items.ItemsSource ?? Array.Empty<object>()).Cast<object>().ToList();
            foreach (object gone in views.Keys.Where(item => !source.Contains(item)).ToList())
            {
                items.RemoveLogicalChild(views[gone]);
                views.Remove(gone);
            }
            DataTemplate template = items.ItemTemplate;
            foreach (object item in source.Where(item => item != null && !views.ContainsKey(item)))
            {
                DataTemplate chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : template;
                if (chosen?.CreateContent() is View view)
                {
                    view.BindingContext = item;
                    items.AddLogicalChild(view);
                    views[item] = view;
                }
            }
        }
    }
}

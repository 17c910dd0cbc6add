// Stand-in for Xamarin.Forms.Platform.Android's renderers and effects: each Forms element gets a
// native (stand-in) Android view, which it hands to the element's platform effects.
using System;
using Android.Content;
using AColor = Android.Graphics.Color;
using AListView = Android.Widget.ListView;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using AWebView = Android.Webkit.WebView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(ListViewRenderer))]
[assembly: ExportRenderer(typeof(WebView), typeof(WebViewRenderer))]

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }

        AView View { get; }

        void SetElement(VisualElement element);
    }

    /// <summary>
    /// Only NewElement is carried here; the Xamarin.Forms class also has OldElement, the element
    /// the renderer held before.
    /// </summary>
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement newElement)
        {
            NewElement = newElement;
        }

        public TElement NewElement { get; }
    }

    /// <summary>
    /// A renderer is a view group (the effects' Container); a view renderer adds its native control
    /// (the effects' Control).
    /// </summary>
    public abstract class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element
        {
            get { return Element; }
        }

        public AView View
        {
            get { return this; }
        }

        internal virtual AView EffectControl
        {
            get { return null; }
        }

        public void SetElement(VisualElement element)
        {
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(Element));
            element.EffectControlProvider = this;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
            {
                platformEffect.SetContainer(this);
                platformEffect.SetControl(EffectControl);
            }
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        internal override AView EffectControl
        {
            get { return Control; }
        }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }
    }

    public class ListViewRenderer : ViewRenderer<ListView, AListView>
    {
        public ListViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                SetNativeControl(new AListView(Context));
            }
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, AWebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                SetNativeControl(new AWebView(Context));
            }
        }
    }

    /// <summary>
    /// The renderer of elements with none registered: text input gets an edit text as its control,
    /// everything else draws in the renderer's own view group.
    /// </summary>
    internal sealed class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        private AView _control;

        public DefaultRenderer(Context context) : base(context)
        {
        }

        internal override AView EffectControl
        {
            get { return _control; }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<VisualElement> e)
        {
            if (_control == null && (e.NewElement is Entry || e.NewElement is Editor || e.NewElement is SearchBar))
            {
                _control = new FormsEditText(Context);
                AddView(_control);
            }
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    public abstract class PlatformEffect : PlatformEffect<AViewGroup, AView>
    {
    }

    public static class ColorExtensions
    {
        /// <summary>
        /// Each channel is clamped to 0..1 and rounded here, so 0.5 gives 128, where Xamarin.Forms
        /// truncates 255 times the channel to a byte, giving 127.
        /// </summary>
        public static AColor ToAndroid(this Color self)
        {
            return new AColor(Part(self.R), Part(self.G), Part(self.B), Part(self.A));
        }

        private static int Part(double value)
        {
            return (int)Math.Round(Math.Clamp(value, 0, 1) * 255);
        }
    }
}

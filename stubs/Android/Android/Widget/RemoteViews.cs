// Stand-in for Android.Widget.RemoteViews: a widget's views, recorded by view id.
using System.Collections.Generic;
using Android.App;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Keeps the last text, visibility, image and click intent set for each view id in dictionaries
    /// that can be read back, and Click sends a view's click intent; real Android RemoteViews
    /// offers neither and instead records actions to apply to the layout in another process.
    /// </summary>
    public class RemoteViews
    {
        private readonly Dictionary<int, string> _texts;
        private readonly Dictionary<int, ViewStates> _visibilities;
        private readonly Dictionary<int, int> _images;
        private readonly Dictionary<int, PendingIntent> _clickIntents;

        public RemoteViews(string packageName, int layoutId)
        {
            PackageName = packageName;
            LayoutId = layoutId;
            _texts = new Dictionary<int, string>();
            _visibilities = new Dictionary<int, ViewStates>();
            _images = new Dictionary<int, int>();
            _clickIntents = new Dictionary<int, PendingIntent>();
        }

        private RemoteViews(RemoteViews other)
        {
            PackageName = other.PackageName;
            LayoutId = other.LayoutId;
            _texts = new Dictionary<int, string>(other._texts);
            _visibilities = new Dictionary<int, ViewStates>(other._visibilities);
            _images = new Dictionary<int, int>(other._images);
            _clickIntents = new Dictionary<int, PendingIntent>(other._clickIntents);
        }

        public string PackageName { get; }

        public int LayoutId { get; }

        public IReadOnlyDictionary<int, string> Texts
        {
            get { return _texts; }
        }

        public IReadOnlyDictionary<int, ViewStates> Visibilities
        {
            get { return _visibilities; }
        }

        /// <summary>
        /// Drawable resource ids by image view id.
        /// </summary>
        public IReadOnlyDictionary<int, int> Images
        {
            get { return _images; }
        }

        public void SetTextViewText(int viewId, string text)
        {
            _texts[viewId] = text;
        }

        public void SetViewVisibility(int viewId, ViewStates visibility)
        {
            _visibilities[viewId] = visibility;
        }

        public void SetImageViewResource(int viewId, int srcId)
        {
            _images[viewId] = srcId;
        }

        public void SetOnClickPendingIntent(int viewId, PendingIntent pendingIntent)
        {
            _clickIntents[viewId] = pendingIntent;
        }

        /// <summary>
        /// The user taps the view: its click intent is sent. False when the view has none.
        /// </summary>
        public bool Click(int viewId)
        {
            if (!_clickIntents.TryGetValue(viewId, out PendingIntent intent))
            {
                return false;
            }
            intent.Send();
            return true;
        }

        internal RemoteViews Copy()
        {
            return new RemoteViews(this);
        }
    }
}

// Stand-in for Android.Views.View and ViewGroup: the native views a renderer hands to effects.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public IViewParent Parent { get; private set; }

        public Drawable Background { get; set; }

        public bool LongClickable { get; set; }

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        /// <summary>
        /// The user presses and holds the view. False when it is not long-clickable or nothing
        /// listens.
        /// </summary>
        public bool PerformLongClick()
        {
            if (!LongClickable || LongClick == null)
            {
                return false;
            }
            var e = new LongClickEventArgs(true);
            LongClick(this, e);
            return e.Handled;
        }

        internal void SetParent(IViewParent parent)
        {
            Parent = parent;
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

    public interface IViewParent
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public View GetChildAt(int index)
        {
            return _children[index];
        }

        public void AddView(View child)
        {
            if (!_children.Contains(child))
            {
                _children.Add(child);
            }
            child.SetParent(this);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        /// <summary>
        /// A child asks its parents not to take over the gesture; the request goes up the tree.
        /// </summary>
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }
}

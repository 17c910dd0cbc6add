// Stand-in for Android.App.Dialog and AlertDialog: a window over the activity.
using System;
using Android.Content;
using Android.Views;

namespace Android.App
{
    public class Dialog
    {
        private bool _cancelable = true;

        public Dialog(Context context)
        {
        }

        public Window Window { get; } = new Window();

        public bool IsShowing { get; private set; }

        /// <summary>
        /// The layout resource shown in the dialog.
        /// </summary>
        public int ContentView { get; private set; }

        public event EventHandler CancelEvent;

        public void SetContentView(int layoutResID)
        {
            ContentView = layoutResID;
        }

        public void SetCancelable(bool flag)
        {
            _cancelable = flag;
        }

        public void Show()
        {
            IsShowing = true;
        }

        public void Dismiss()
        {
            IsShowing = false;
        }

        /// <summary>
        /// The user presses back: a cancelable dialog raises CancelEvent and closes.
        /// </summary>
        public void Cancel()
        {
            if (_cancelable && IsShowing)
            {
                CancelEvent?.Invoke(this, EventArgs.Empty);
                Dismiss();
            }
        }
    }

    /// <summary>
    /// LocationSettings.cs aliases it and builds none.
    /// </summary>
    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context)
        {
        }
    }
}

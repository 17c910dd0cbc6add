/*
 * Wraps an Android dialog that shows a cancelable progress layout, centred, on MainActivity.
 */
using Android.App;
using Mausam.Mobile.GlobalHelpers;


namespace Mausam.Mobile.Droid.Helpers
{
    public class CustomProgressDialog
    {
        private Dialog dialog;
        /// <summary>
        /// MainActivity.Instance must already be set when this object is constructed.
        /// </summary>
        public CustomProgressDialog()
        {
            dialog = new Dialog(MainActivity.Instance);
        }

        public Dialog Show()
        {
            dialog.SetContentView(Resource.Layout.CancelableProgressBarView);
            dialog.Window.SetGravity(Android.Views.GravityFlags.Center);
            dialog.SetCancelable(true);
            // Cancelling dismisses the dialog; each Show call adds one more handler.
            dialog.CancelEvent += delegate
            {
                dialog.Dismiss();
            };
            dialog.Show();
            return dialog;
        }

        public void Dismiss()
        {
            dialog.Dismiss();
        }
    }
}

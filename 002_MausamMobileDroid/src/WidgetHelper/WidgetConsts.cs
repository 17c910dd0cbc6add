/*
 * Intent action strings and a log tag for the home-screen widget; the update and disabled actions
 * are Android's standard app widget broadcasts.
 */
namespace Mausam.Mobile.Droid.WidgetHelper
{
    public static class WidgetConsts
    {
        public const string DebugTag = "com.renrotro.WIDGET";
        public const string ActionWakeup = "com.renrotro.WIDGET_WAKEUP";
        public const string ActionWidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ActionWidgetDisabled = "android.appwidget.action.APPWIDGET_DISABLED";
    }
}

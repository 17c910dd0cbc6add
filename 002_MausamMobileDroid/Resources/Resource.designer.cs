namespace Mausam.Mobile.Droid
{
    /// <summary>
    /// Xamarin's R: the ids of the files under Resources/ (a device build generates this class).
    /// </summary>
    public partial class Resource
    {
        public static class Drawable
        {
            public const int icon = 0x7f020000;
            public const int n00h = 0x7f020001;
            public const int n01h = 0x7f020002;
            public const int n02h = 0x7f020003;
            public const int n03h = 0x7f020004;
            public const int n04h = 0x7f020005;
            public const int n05h = 0x7f020006;
            public const int n06h = 0x7f020007;
            public const int n07h = 0x7f020008;
            public const int n08h = 0x7f020009;
            public const int n09h = 0x7f02000a;
            public const int n10h = 0x7f02000b;
            public const int n11h = 0x7f02000c;
            public const int n12h = 0x7f02000d;
            public const int n13h = 0x7f02000e;
            public const int n14h = 0x7f02000f;
            public const int n15h = 0x7f020010;
            public const int n16h = 0x7f020011;
            public const int n17h = 0x7f020012;
            public const int n18h = 0x7f020013;
            public const int n19h = 0x7f020014;
            public const int n20h = 0x7f020015;
            public const int n21h = 0x7f020016;
            public const int n22h = 0x7f020017;
            public const int n23h = 0x7f020018;
            public const int n24h = 0x7f020019;
            public const int n25h = 0x7f02001a;
            public const int n26h = 0x7f02001b;
            public const int n27h = 0x7f02001c;
            public const int n28h = 0x7f02001d;
            public const int n29h = 0x7f02001e;
            public const int n30h = 0x7f02001f;
            public const int n31h = 0x7f020020;
            public const int n32h = 0x7f020021;
            public const int n33h = 0x7f020022;
            public const int n34h = 0x7f020023;
            public const int n35h = 0x7f020024;
            public const int n36h = 0x7f020025;
            public const int n37h = 0x7f020026;
            public const int n38h = 0x7f020027;
            public const int n39h = 0x7f020028;
        }

        public static class Id
        {
            public const int lay_widget_root = 0x7f0b0000;
            public const int widget_weather_view = 0x7f0b0001;
            public const int txt_weather_state = 0x7f0b0002;
            public const int image_weather_layer = 0x7f0b0003;
            public const int txt_degree = 0x7f0b0004;
            public const int txt_updated_at = 0x7f0b0005;
            public const int widget_msg_view = 0x7f0b0006;
            public const int txt_msg = 0x7f0b0007;
            public const int widget_loader = 0x7f0b0008;
            public const int widget_refresh = 0x7f0b0009;
            public const int image_refresh = 0x7f0b000a;
        }

        public static class Layout
        {
            public const int CancelableProgressBarView = 0x7f040000;
            public const int widget_white_layout = 0x7f040001;
        }

        public static class Xml
        {
            public const int appwidgetprovider = 0x7f0e0000;
        }
    }
}

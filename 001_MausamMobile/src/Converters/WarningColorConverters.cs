using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mausam.Mobile.Converters
{
    /// <summary>
    /// Base of the warning colour converters: maps a warning level ("Green", "Yellow", "Orange",
    /// "Red", any case) to one colour of a table each converter gives; any other value gets the
    /// table's last colour.
    /// </summary>
    public abstract class WarningColorConverter : IValueConverter
    {
        private static readonly string[] Levels = { "green", "yellow", "orange", "red" };

        /// <summary>
        /// The colours for Green, Yellow, Orange, Red and an unknown level, in that order.
        /// </summary>
        protected abstract string[] ColorTable { get; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var index = Array.IndexOf(Levels, (value as string)?.Trim().ToLowerInvariant());
            return Color.FromHex(ColorTable[index < 0 ? Levels.Length : index]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Background of the warning popup: the level's own colour.
    /// </summary>
    public class WarningPopupColorConverter : WarningColorConverter
    {
        protected override string[] ColorTable => new[] { "#43A047", "#FDD835", "#FB8C00", "#E53935", "#FFFFFF" };
    }

    /// <summary>
    /// Background of the popup's message band: a light tint of the level.
    /// </summary>
    public class WarningMessageBackgroundColorConverter : WarningColorConverter
    {
        protected override string[] ColorTable => new[] { "#C8E6C9", "#FFF9C4", "#FFE0B2", "#FFCDD2", "#FFFFFF" };
    }

    /// <summary>
    /// Text of the popup's message band: a dark shade of the level, readable on its tint.
    /// </summary>
    public class WarningMessageColorConveter : WarningColorConverter
    {
        protected override string[] ColorTable => new[] { "#1B5E20", "#5D4D00", "#8A3A00", "#B71C1C", "#000000" };
    }

    /// <summary>
    /// Background of the popup's time-of-issue band: a deeper shade of the level.
    /// </summary>
    public class WarningColorCodeConverter : WarningColorConverter
    {
        protected override string[] ColorTable => new[] { "#2E7D32", "#F9A825", "#EF6C00", "#C62828", "#EEEEEE" };
    }

    /// <summary>
    /// Text of the popup's time-of-issue band.
    /// </summary>
    public class WarningTimeofIssueColorConverter : WarningColorConverter
    {
        protected override string[] ColorTable => new[] { "#FFFFFF", "#000000", "#FFFFFF", "#FFFFFF", "#000000" };
    }

    /// <summary>
    /// Background of a warning's message band in the menu's warning list.
    /// </summary>
    public class WarningListMessageBackgroundColorConverter : WarningColorConverter
    {
        protected override string[] ColorTable => new[] { "#43A047", "#FDD835", "#FB8C00", "#E53935", "#FFFFFF" };
    }

    /// <summary>
    /// Text of a warning's message band in the menu's warning list.
    /// </summary>
    public class WarningListTextColorConverter : WarningColorConverter
    {
        protected override string[] ColorTable => new[] { "#FFFFFF", "#000000", "#FFFFFF", "#FFFFFF", "#000000" };
    }
}

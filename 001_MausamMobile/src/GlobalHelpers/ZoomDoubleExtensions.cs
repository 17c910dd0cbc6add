using System;

namespace Mausam.Mobile.GlobalHelpers
{
    /// <summary>
    /// Extension class to double to clamp values.
    /// </summary>
    public static class ZoomDoubleExtensions
    {
        public static double Clamp(this double self, double min, double max)
        {
            // If self is out of range, the nearer bound wins: 5.0.Clamp(0, 3) gives 3 and
            // -1.0.Clamp(0, 3) gives 0.
            return Math.Min(max, Math.Max(self, min));
        }
    }
}

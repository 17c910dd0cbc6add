// Stand-in for Microsoft.AppCenter.Crashes: a tracked error is written to stderr.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        /// <summary>Writes the exception and its properties to stderr.</summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var text = new StringBuilder("Crashes.TrackError: ").Append(exception);
            foreach (KeyValuePair<string, string> property in properties ?? new Dictionary<string, string>())
            {
                text.AppendLine().Append($"    {property.Key}: {property.Value}");
            }
            Console.Error.WriteLine(text);
        }
    }
}

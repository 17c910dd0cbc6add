// Stand-in for Android.OS.Bundle and IBinder: an intent's extras, and a bound service's channel.
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// Named values carried by an intent.
    /// </summary>
    public sealed class Bundle
    {
        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
    }

    public interface IBinder
    {
    }
}

// Stand-in for Prism.Forms: the values handed to the view models a navigation reaches.
using System.Collections;
using System.Collections.Generic;

namespace Prism.Navigation
{
    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        /// <summary>
        /// The value under <paramref name="key"/>, or null when there is none.
        /// </summary>
        object this[string key] { get; }

        void Add(string key, object value);
    }

    public class NavigationParameters : INavigationParameters
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string key]
        {
            get { return _values.TryGetValue(key, out var value) ? value : null; }
        }

        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

// Stand-in for the phone's isolated storage settings: the app's key-value store.
using System.Collections.Generic;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings { get; private set; }

        // A new store for the app the phone starts.
        internal static void Reset(string folder)
        {
            ApplicationSettings = new IsolatedStorageSettings();
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Save()
        {
        }
    }
}

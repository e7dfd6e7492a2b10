// Stand-in for the phone's isolated storage settings: the app's key-value store, kept in a file in
// the phone's store folder. Each value comes back with the type it was stored with.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string file;

        public static IsolatedStorageSettings ApplicationSettings { get; private set; }

        // Reads the store of the app the phone starts: a line a value, key, type and value by tabs.
        internal static void Reset(string folder)
        {
            ApplicationSettings = new IsolatedStorageSettings(Path.Combine(folder, "settings"));
        }

        IsolatedStorageSettings(string file)
        {
            this.file = file;
            if (File.Exists(file))
                foreach (string[] value in File.ReadAllLines(file).Select(line => line.Split('\t')))
                    values[value[0]] = Convert.ChangeType(value[2], Type.GetType(value[1]), CultureInfo.InvariantCulture);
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
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, values.Select(value => value.Key + "\t" + value.Value.GetType() + "\t"
                + Convert.ToString(value.Value, CultureInfo.InvariantCulture)));
        }
    }
}

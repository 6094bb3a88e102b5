// Stand-in for the Windows Phone runtime: the app's settings, kept in its isolated store.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
        private static IsolatedStorageSettings applicationSettings;
        private readonly Application owner = Application.Current;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(FileName))
                {
                    using (Stream stream = store.OpenFile(FileName, FileMode.Open))
                    {
                        values = (Dictionary<string, object>)serializer.ReadObject(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Read from the store once for each start of the app.
        /// </summary>
        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                // A new instance is made, and the file is read again, whenever Application.Current
                // changes. So values that were never saved are gone after the app is created
                // again. On the phone, one instance lasts for the app's run.
                if (applicationSettings == null || applicationSettings.owner != Application.Current)
                    applicationSettings = new IsolatedStorageSettings();
                return applicationSettings;
            }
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

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public void Save()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (Stream stream = store.OpenFile(FileName, FileMode.Create))
                {
                    serializer.WriteObject(stream, values);
                }
            }
        }
    }
}

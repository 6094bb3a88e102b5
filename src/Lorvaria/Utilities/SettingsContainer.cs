/*
 * Keeps one object of type T in memory and reads or writes it as JSON in an isolated-storage file
 * through DataContractJsonSerializer. Load replaces Data only when a file was read, so it returns
 * the last value read, which starts as the new T() from the constructor. Save writes the current
 * Data and replaces the whole file. Both I/O methods are virtual and take a file name, while Save
 * and Load always pass FileName.
 */
namespace Lorvaria.Utilities
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Windows;

    public class SettingsContainer<T> where T : new()
    {
        /// <summary>
        /// Every closed type of this class uses this same file name.
        /// </summary>
        protected static readonly string FileName = "scorelist.dat";

        private T mydata;

        public SettingsContainer()
        {
            // default(T) is null for reference types, so for those Data starts as a new T(); a
            // value type keeps its default.
            T data = default(T);
            Data = data != null ? data : new T();
        }

        public T Data
        {
            get { return mydata; }
            private set { mydata = value; }
        }

        public bool Save()
        {
            return SaveSettingsInternal(FileName, Data);
        }

        public T Load()
        {
            T data = ReadSettingsInternal(FileName);
            // A missing or unreadable file leaves Data unchanged, so for a reference type Load
            // never returns null.
            if (data != null)
                Data = data;
            return Data;
        }

        protected virtual bool SaveSettingsInternal(string fileName, T data)
        {
            IsolatedStorageFile store = null;
            bool bRetValue = false;
            var ser = new DataContractJsonSerializer(typeof(T));

            try
            {
                store = IsolatedStorageFile.GetUserStoreForApplication();
                using (store)
                {
                    // FileMode.Create truncates an existing file, so its old contents are replaced
                    // rather than appended to.
                    using(IsolatedStorageFileStream isf = store.OpenFile(fileName, FileMode.Create))
                    {
                        ser.WriteObject(isf, data);
                        // Set only after WriteObject returns, so any caught exception leaves the
                        // result false.
                        bRetValue = true;
                    }
                }
            }
            catch (InvalidDataContractException)
            {
                // The using block has already disposed the store, so the file is deleted
                // through a new one.
                if (store != null)
                    using (store = IsolatedStorageFile.GetUserStoreForApplication())
                        store.DeleteFile(fileName);
            }
            catch (SerializationException)
            {
                // As above, the file is removed, so the next Load finds no file and keeps Data.
                if (store != null)
                    using (store = IsolatedStorageFile.GetUserStoreForApplication())
                        store.DeleteFile(fileName);
            }
            catch
            {
                // ignored
            }

            // False also covers any other exception, which is swallowed without deleting the file.
            return bRetValue;
        }

        /// <summary>
        /// Returns default(T) when the file does not exist or its content is malformed. Only
        /// null-reference, isolated-storage and serialization exceptions are caught.
        /// </summary>
        protected virtual T ReadSettingsInternal(string fileName)
        {
            IsolatedStorageFile store = null;
            T val = default(T);
            var ser = new DataContractJsonSerializer(typeof(T));
            try
            {
                store = IsolatedStorageFile.GetUserStoreForApplication();
                using (store)
                {
                    // With no file, val stays default(T), which Load treats as nothing read.
                    if (store.FileExists(fileName))
                    {
                        using(IsolatedStorageFileStream isf = store.OpenFile(fileName, FileMode.Open))
                        {
                            val = (T) ser.ReadObject(isf);
                        }
                    }
                }
            }
            catch (NullReferenceException)
            {
            }
            catch (SerializationException)
            {
            }
            catch (IsolatedStorageException)
            {
                // A storage error removes the file so the next read starts with no file; the
                // delete goes through a fresh store.
                if (store != null)
                    using (store = IsolatedStorageFile.GetUserStoreForApplication())
                        store.DeleteFile(fileName);
            }
            return val;
        }
    }
}

using System.IO.IsolatedStorage;
using PhoneHost;
using Xunit;

// The app keeps its state in statics and in one isolated store, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GuessPivot.Tests
{
    /// <summary>
    /// Starts GuessPivot on the stand-in phone, as the start command does, and plays it.
    /// </summary>
    internal static class Player
    {
        public static Phone StartFromEmptyStore()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (string file in store.GetFileNames())
                    store.DeleteFile(file);
            }
            return new Phone(typeof(App));
        }

        public static Phone StartBasicGame()
        {
            Phone phone = StartFromEmptyStore();
            phone.Do("type PlayerName ann");
            phone.Do("tap start");
            return phone;
        }

        public static string Guess(Phone phone, object number)
        {
            phone.Do(string.Format("type NumberTxt {0}", number));
            return phone.Do("tap try");
        }

        public static string Win(Phone phone)
        {
            return Guess(phone, App.NumberToGuess);
        }
    }
}

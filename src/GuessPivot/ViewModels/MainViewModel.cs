namespace GuessPivot
{
    /// <summary>
    /// The main page's data context. The scores themselves are loaded by the page's list box.
    /// </summary>
    public class MainViewModel
    {
        private bool isDataLoadedApp;

        public bool IsDataLoaded
        {
            get { return isDataLoadedApp; }
            private set { isDataLoadedApp = value; }
        }

        public void LoadData()
        {
            IsDataLoaded = true;
        }
    }
}

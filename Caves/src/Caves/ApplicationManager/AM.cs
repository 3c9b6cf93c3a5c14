namespace Caves.ApplicationManager
{
    /// <summary>
    /// Holds the one AppManager of the application.
    /// </summary>
    public static class AM
    {
        public static AppManager I { get; private set; }

        /// <summary>
        /// I is assigned before Init runs, because managers built inside Init already read AM.I.
        /// </summary>
        public static void InitInstance()
        {
            I = new AppManager();
            I.Init();
        }
    }
}

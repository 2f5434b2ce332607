namespace IXRANEX.Lab
{
    /// <summary>
    /// The application's record of what was used recently; LabConfiguration saves the one
    /// instance as RecentlyUsedManager.
    /// </summary>
    public class UsageManager
    {
        private static UsageManager instance = new UsageManager();

        public static UsageManager GetInstance()
        {
            return instance;
        }

        public static void SetInstance(UsageManager manager)
        {
            instance = manager;
        }
    }
}

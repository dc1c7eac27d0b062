/*
 * SetUp runs once per process: the first call sets sInited, and later calls return at once. The
 * other static methods do nothing with their arguments.
 */
namespace DRALEBEX
{
    public static class KernalImpl
    {
        private static bool sInited;

        public static void GetAlterationsData()
        {
        }

        public static void GetFullStatusData()
        {
        }

        public static void TryToConnectServer(string ip, int port)
        {
        }

        public static void CleanUp()
        {
        }

        public static void SetUp()
        {
            if (sInited)
            {
                return;
            }
            sInited = true;
        }
    }
}

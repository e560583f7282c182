// Stand-in for the IGAWorks Adbrix plugin (no analytics here): retention events succeed and do nothing else.
namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static class Adbrix
        {
            public static void retention(string activityName)
            {
            }

            public static void retention(string activityName, string subActivityName)
            {
            }
        }
    }
}

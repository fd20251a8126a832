// Stand-in for the GameAnalytics SDK, an outside analytics service that cannot run here: it sends nothing.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize()
        {
        }
    }
}

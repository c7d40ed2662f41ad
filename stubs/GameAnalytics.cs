// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK), which can't be had here: each event is printed
// with its values on standard output in place of being sent. Not the SDK's code.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Console.WriteLine("GameAnalytics.NewDesignEvent " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Console.WriteLine("GameAnalytics.NewDesignEvent " + eventName + " " + eventValue);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Console.WriteLine("GameAnalytics.NewBusinessEvent " + string.Join(" ", currency, amount, itemType, itemId, cartType));
        }
    }
}

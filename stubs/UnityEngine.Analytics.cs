// Stand-in for Unity Analytics (UnityEngine.Analytics), which can't be had here: each event is printed on
// standard output in place of being sent. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics.CustomEvent " + customEventName + " " + string.Join(" ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
        }

        public static void Transaction(string productId, decimal amount, string currency)
        {
            Console.WriteLine("Analytics.Transaction " + productId + " " + amount + " " + currency);
        }
    }
}

// Plain stand-in for Unity Analytics, written from the game's calls (not the vendor's code): the event is printed,
// not sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            System.Console.WriteLine("Analytics: " + customEventName + " {" + data + "}");
        }
    }
}

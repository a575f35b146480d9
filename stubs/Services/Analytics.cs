// Stands in for the GameAnalytics SDK: prints each event it would send.
using UnityEngine;

namespace GA
{
    /// <summary>
    /// Events are only printed here; the GameAnalytics SDK sends them to its servers.
    /// </summary>
    public static class API
    {
        public static class Business
        {
            public static void NewEvent(string eventName, string currency, int amount)
            {
                Engine.Print("Analytics: business event " + eventName + " " + amount + " " + currency);
            }
        }

        public static class Design
        {
            public static void NewEvent(string eventName)
            {
                Engine.Print("Analytics: design event " + eventName);
            }
        }

        public static class Error
        {
            public static void NewEvent(GA_Error.SeverityType severity, string message)
            {
                Engine.Print("Analytics: error event " + severity + " " + message);
            }
        }
    }
}

public class GA_Error
{
    public enum SeverityType { critical, error, warning, info, debug }
}

// Stand-ins for the analytics and tracking services (Fabric Answers, Kochava) and Unity Ads:
// each prints the event or ad it is given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null) =>
            Console.WriteLine("[answers] " + eventName + Kochava.Tracker.Describe(customAttributes));

        /// <summary>
        /// itemName and itemType are ignored here, while Fabric Answers sends them with the
        /// purchase event.
        /// </summary>
        public static void LogPurchase(decimal? price, string currency, bool? success, string itemName, string itemType, string itemId) =>
            Console.WriteLine("[answers] purchase " + itemId + " " + price + " " + currency + " success=" + success);
    }
}

namespace Kochava
{
    public enum DebugLogLevel { none, error, info }
    public enum EventType { Purchase }

    public class Event
    {
        public EventType type;
        public string price, currency, name;
        public Event(EventType type) { this.type = type; }
    }

    public static class Tracker
    {
        public static class Config
        {
            public static void SetAppGuid(string guid) => appGuid = guid;
            public static void SetLogLevel(DebugLogLevel level) => logLevel = level;
        }

        static string appGuid;
        static DebugLogLevel logLevel;

        public static void Initialize() => Console.WriteLine("[kochava] initialised " + appGuid + " log " + logLevel);

        public static void SendEvent(Event e) => Console.WriteLine("[kochava] " + e.type + " " + e.name + " " + e.price + " " + e.currency);

        public static void SendEvent(string name, string info) => Console.WriteLine("[kochava] " + name + " " + info);

        internal static string Describe(Dictionary<string, object> attributes) =>
            attributes == null ? "" : " {" + string.Join(", ", attributes.Select(a => a.Key + "=" + a.Value)) + "}";
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) => Console.WriteLine("[unity ads] shows " + placementId);
    }
}

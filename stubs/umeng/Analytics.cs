// Stand-in for the Umeng analytics SDK: not the project's code. Sends nothing; keeps what it was
// told, in order, in calls, where a caller can read it.
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<string> calls = new List<string>();

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            calls.Add("Start:" + appKey + ":" + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            calls.Add("SetLogEnabled:" + value);
        }

        public static void PageBegin(string pageName)
        {
            calls.Add("PageBegin:" + pageName);
        }

        public static void PageEnd(string pageName)
        {
            calls.Add("PageEnd:" + pageName);
        }

        public static void Event(string eventId)
        {
            calls.Add("Event:" + eventId);
        }

        public static void EventBegin(string eventId)
        {
            calls.Add("EventBegin:" + eventId);
        }

        public static void EventEnd(string eventId)
        {
            calls.Add("EventEnd:" + eventId);
        }
    }

    public class GA : Analytics
    {
        public static void ProfileSignIn(string userId)
        {
            calls.Add("ProfileSignIn:" + userId);
        }

        public static void ProfileSignOff()
        {
            calls.Add("ProfileSignOff");
        }
    }
}

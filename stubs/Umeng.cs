// Stand-in for the Umeng analytics SDK: nothing is sent, each call prints what it is given.
using System;

namespace Umeng;

public static class Analytics
{
    public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Console.WriteLine("[umeng] start " + appKey + " " + channelId);
    public static void EnableActivityDurationTrack(bool enable) => Console.WriteLine("[umeng] activity duration track " + enable);
}

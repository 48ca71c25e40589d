// Stand-in for the ad service: it shows nothing and reports the ad watched at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string zoneId, ShowOptions options)
        {
            options.resultCallback(ShowResult.Finished);
        }
    }
}

// Stand-in for the Facebook SDK: an app invite sends nothing and is reported sent.
using System;

namespace Facebook.Unity
{
    public class AppRequestResult { public bool Cancelled; }

    public static class FB
    {
        public static void AppRequest(string message, Action<AppRequestResult> callback)
        {
            Console.WriteLine("Facebook invite: " + message);
            callback(new AppRequestResult());
        }
    }
}

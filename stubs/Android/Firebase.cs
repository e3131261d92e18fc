// Stand-in for Xamarin.Firebase.Analytics: an analytics service, not rebuilt; events are taken and dropped.
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context)
        {
            return instance;
        }

        public void LogEvent(string name, Bundle parameters)
        {
        }

        public static class Param
        {
            public const string ContentType = "content_type";
            public const string ItemId = "item_id";
            public const string ItemName = "item_name";
            public const string SearchTerm = "search_term";
        }

        public static class Event
        {
            public const string Search = "search";
            public const string SelectContent = "select_content";
        }
    }
}

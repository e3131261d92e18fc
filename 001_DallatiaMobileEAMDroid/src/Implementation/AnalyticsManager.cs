/*
 * Sends app events to Firebase Analytics through the static MainActivity.firebaseAnalytics
 * instance, which has to be set before any method here runs. Errors, button clicks and screen
 * views are all logged as SelectContent events, told apart by item id and content type, with the
 * text in the item name. Searches go out as Search events that carry the query as the search term.
 */
using Dallatia.Mobile.EAM.Core.Interfaces;
using Firebase.Analytics;
using Android.OS;
using Firebase;

namespace Dallatia.Mobile.EAM.Droid.Implementation
{
    public class AnalyticsManager : IAnalyticsManager
    {
        public void LogError(string error)
        {
            Bundle bundle = new Bundle();

            bundle.PutString(FirebaseAnalytics.Param.ItemId, "3");
            bundle.PutString(FirebaseAnalytics.Param.ItemName, error);
            bundle.PutString(FirebaseAnalytics.Param.ContentType, "Error");
            // Only errors also copy their text under a custom content key beside the item name.
            bundle.PutString("content", error);

            MainActivity.firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.SelectContent, bundle);
        }

        public void ReportCrash()
        {
        }

        public void TrackButtonClick(string buttonName)
        {
            Bundle bundle = new Bundle();

            bundle.PutString(FirebaseAnalytics.Param.ItemId, "2");
            bundle.PutString(FirebaseAnalytics.Param.ItemName, buttonName);
            bundle.PutString(FirebaseAnalytics.Param.ContentType, "ButtonClicked");

            MainActivity.firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.SelectContent, bundle);
        }

        public void TrackScreen(string screen)
        {
            Bundle bundle = new Bundle();

            bundle.PutString(FirebaseAnalytics.Param.ItemId, "1");
            bundle.PutString(FirebaseAnalytics.Param.ItemName, screen);
            bundle.PutString(FirebaseAnalytics.Param.ContentType, "ScreenView");

            MainActivity.firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.SelectContent, bundle);
        }

        public void TrackSearch(string searchQuery)
        {
            Bundle bundle = new Bundle();

            // Unlike the other calls, no item id or content type is set here.
            bundle.PutString(FirebaseAnalytics.Param.SearchTerm, searchQuery);
            MainActivity.firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.Search, bundle);
        }
    }
}

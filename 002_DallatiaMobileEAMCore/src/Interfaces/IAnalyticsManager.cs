/*
 * Declares analytics calls for screens, button clicks, searches and errors, each taking one
 * string; ReportCrash takes none.
 */
namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    public interface IAnalyticsManager
    {
        void TrackScreen(string screen);

        void ReportCrash();

        void TrackButtonClick(string buttonName);

        void LogError(string error);

        void TrackSearch(string searchQuery);
    }
}

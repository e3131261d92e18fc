/*
 * Is itself a List of ScanHistoryModel; ScanHistoryModels returns that same instance, and Heading
 * labels the group.
 */
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ScanHistoryListModel : List<ScanHistoryModel>
    {
        #region Properties
        public List<ScanHistoryModel> ScanHistoryModels => this;
        public string Heading { get; set; }
        #endregion
    }
}

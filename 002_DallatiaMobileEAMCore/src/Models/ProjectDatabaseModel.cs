/*
 * Holds a project as flat scalar values mirroring ProjectModel, except that products is one string
 * instead of a list of ProductModel, so converting between the two has to serialize or parse that
 * field.
 */
using System;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ProjectDatabaseModel
    {
        #region Property
        public string projectID { get; set; }
        public string projectName { get; set; }
        public string projectStatus { get; set; }
        public string description { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public string zip { get; set; }
        public string latLong { get; set; }
        public string notes { get; set; }
        public string type { get; set; }
        public string products { get; set; }
    }
    #endregion
}

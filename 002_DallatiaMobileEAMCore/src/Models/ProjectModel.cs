/*
 * Describes a project with dates, address fields, notes and its products. The products list starts
 * empty, so adding to it needs no null check; startDate and endDate stay at DateTime.MinValue
 * until assigned.
 */
using System;
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ProjectModel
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
        /// <summary>
        /// Holds full ProductModel objects, whereas ProjectDatabaseModel keeps products as a single
        /// string.
        /// </summary>
        public List<ProductModel> products { get; set; } = new List<ProductModel>();
    }
    #endregion
}

/*
 * Wraps a list of test results with an error code and message; TestSeqNum has no attribute, so it
 * binds by its property name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
	public class TestDataListModel
	{
        #region Properties
        [JsonProperty("ErrorCode")]
        public string ErrorCode { get; set; }

        [JsonProperty("ErrorMessage")]
        public string ErrorMessage { get; set; }

        [JsonProperty("testResults")]
        public List<TestDataModel> TestResults { get; set; }

        public string TestSeqNum { get; set; }
        #endregion
    }
}

/*
 * Describes one test result row. TestName is read from "InstructionName", and the limits, results
 * and status are strings, so checking a result against its limits needs parsing first.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class TestDataModel
    {
        #region Properties
        [JsonProperty("InstructionName")]
        public string TestName { get; set; }

        [JsonProperty("UpperLimit")]
        public string UpperLimit { get; set; }

        [JsonProperty("LowerLimit")]
        public string LowerLimit { get; set; }

        [JsonProperty("Results")]
        public string Results { get; set; }

        [JsonProperty("Units")]
        public string Units { get; set; }

        [JsonProperty("Status")]
        public string Status { get; set; }
        #endregion
    }
}

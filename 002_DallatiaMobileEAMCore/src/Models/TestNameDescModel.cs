/*
 * Pairs a test name with its description, read from the lowercase keys "testname" and
 * "testdescription".
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class TestNameDescModel
    {
        #region Properties

        [JsonProperty("testname")]
        public string TestName { get; set; }

        [JsonProperty("testdescription")]
        public string TestDesc { get; set; }

        #endregion
    }
}

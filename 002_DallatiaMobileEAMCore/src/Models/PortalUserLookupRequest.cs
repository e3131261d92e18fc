/*
 * Wraps the single uid value used to look up a portal user, serialized under the key "uid".
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class PortalUserLookupRequest
    {
        #region Property
        [JsonProperty("uid")]
        public string UID { get; set; }
        #endregion
    }
}

/*
 * JSON shapes for serial-number hierarchy links: each BoMRelation pairs a serial with its parent
 * serial, and BoMRelations carries a list of these alongside a user id.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class BoMRelation
    {
        [JsonProperty("epasSerialNumber")]
        public string EpasSerialNumber { get; set; }
        [JsonProperty("parentSerialNumber")]
        public string ParentSerialNumber { get; set; }
    }

    public class BoMRelations
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }
        [JsonProperty("relationship")]
        public List<BoMRelation> Relation { get; set; }
    }
}

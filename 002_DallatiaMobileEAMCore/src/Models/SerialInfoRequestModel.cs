/*
 * Requests details for several serial numbers at once, along with plant code, serialization type
 * and user id; SerialNumbers stays null until assigned.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
	public class SerialInfoRequestModel
	{
        #region Properties
        [JsonProperty("SERIAL_NUMBERS")]
        public List<string> SerialNumbers { get; set; }

        [JsonProperty("plantCode")]
        public string PlantCode { get; set; }

        [JsonProperty("serializationType")]
        public string SerializationType { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
        #endregion
    }
}

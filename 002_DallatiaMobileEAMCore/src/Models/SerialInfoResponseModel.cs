/*
 * Reads the reply to a serial lookup: records from "EPAS_RECORDS", an error code, and ErrorMessage
 * taken from the "V_RESULT" key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class SerialInfoResponseModel
    {
        #region Properties

        [JsonProperty("EPAS_RECORDS")]
        public List<SerialInfoModel> Serial_Info { get; set; }

        [JsonProperty("V_ERRORCODE")]
        public string ErrorCode { get; set; }

        [JsonProperty("V_RESULT")]
        public string ErrorMessage { get; set; }

        #endregion
    }
}

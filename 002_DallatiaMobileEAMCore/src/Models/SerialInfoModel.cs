/*
 * Maps one serial-number record from upper-case JSON keys onto readable property names. Every
 * value, counts and dates included, is a string, so parsing is left to the reader.
 */
using Newtonsoft.Json;
using Prism.Mvvm;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Although it derives from BindableBase, every property is an auto-property, so none raises a
    /// change notification and a bound view sees only the values set before it reads them.
    /// </summary>
    public class SerialInfoModel : BindableBase
    {
        #region Properties
        [JsonProperty("V_SERNUM")]
        public string SerialNum { get; set; }

        [JsonProperty("ALTSERNUM")]
        public string AltSerialNum { get; set; }

        [JsonProperty("TDMNUM")]
        public string TDMNum { get; set; }

        [JsonProperty("PDHCATNUM")]
        public string PDHCatNum { get; set; }

        [JsonProperty("PDHSTLNUM")]
        public string PDHStyleNum { get; set; }

        [JsonProperty("PARSERNUM")]
        public string ParentSerialNum { get; set; }

        [JsonProperty("ERPORDRNUM")]
        public string ERPOrderNum { get; set; }

        [JsonProperty("ERPLINENUM")]
        public string ERPLineNum { get; set; }

        [JsonProperty("PRIAUTHCD")]
        public string PrimaryAuthCode { get; set; }

        [JsonProperty("AUTHBLKFLG")]
        public string AuthBlkFlg { get; set; }

        [JsonProperty("V_COUNTRYMFG")]
        public string CountryMfg { get; set; }

        [JsonProperty("V_PLANTCODE")]
        public string PlantCode { get; set; }

        [JsonProperty("V_CELLNUM")]
        public string CellNum { get; set; }

        /// <summary>
        /// Date comes from "V_DATE_TIME" as raw text, with no DateTime conversion here.
        /// </summary>
        [JsonProperty("V_DATE_TIME")]
        public string Date { get; set; }

        [JsonProperty("V_ALTURL")]
        public string AltURL { get; set; }

        /// <summary>
        /// AuthCount is text too, so comparing counts needs a parse first.
        /// </summary>
        [JsonProperty("V_AUTH_COUNT")]
        public string AuthCount { get; set; }

        [JsonProperty("V_ERPSYS")]
        public string ERPSystem { get; set; }

        [JsonProperty("V_FIRSTSOLDTO")]
        public string FirstSoldTo { get; set; }

        [JsonProperty("V_SECAUTHCD")]
        public string SecAuthCode { get; set; }

        [JsonProperty("V_ASSEMBLYFLAG")]
        public string AssemblyFlag { get; set; }
        #endregion
    }
}

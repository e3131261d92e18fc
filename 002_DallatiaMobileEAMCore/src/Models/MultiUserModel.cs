/*
 * Flat user record with string and string-array properties and no logic, so each value is exactly
 * what the code that fills it sets.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class MultiUserModel
    {
        public string Dn { get; set; }
        public string DallatiaPersonType { get; set; }
        public string DallatiaPersonSubType { get; set; }
        public string DallatiaBusinessUnit { get; set; }
        public string Mail { get; set; }
        public string Cn { get; set; }
        public string GivenName { get; set; }
        public string Sn { get; set; }
        public string C { get; set; }
        public string PreferredLanguage { get; set; }
        public string PreferredLocale { get; set; }
        public string CreateTimestamp { get; set; }
        public string DallatiaLastPortalLogin { get; set; }
        public string Uid { get; set; }
        public string DallatiaC3Id { get; set; }
        public string DallatiaSiebelId { get; set; }
        public string DallatiaEpicIdentifier { get; set; }
        /// <summary>
        /// NsRoles, ObjectClasses and NsRoleDns are arrays because one record can hold several
        /// values; they stay null unless assigned.
        /// </summary>
        public string[] NsRoles { get; set; }
        public string[] ObjectClasses { get; set; }
        public string DallatiaDrcId { get; set; }
        public string DallatiaLmsId { get; set; }
        public string[] NsRoleDns { get; set; }
    }
}

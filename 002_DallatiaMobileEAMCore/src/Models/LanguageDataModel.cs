/*
 * Builds, once per process, the static list of languages offered to the user, each with a display
 * name and a locale key.
 */
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public static class LanguageDataModel
    {
        /// <summary>
        /// The private setter only prevents replacing the list; the returned List itself can still
        /// be modified by any caller, and those changes are seen everywhere.
        /// </summary>
        public static List<LanguageModel> LanguageList { get; private set; }

        /// <summary>
        /// A static constructor runs once, before LanguageList is first read, so the list is never
        /// null when accessed.
        /// </summary>
        static LanguageDataModel()
        {
            // Entries keep their insertion order, so index 0 is "English US" and the list shows in
            // this order. Keys follow the language_REGION pattern with an underscore, such as
            // "pt_BR". Adding a language means adding one more line with a unique Key. Duplicate
            // keys are not rejected, and a lookup by key would find the first match.
            LanguageList = new List<LanguageModel>();
            // New language support to be updated here
            LanguageList.Add(new LanguageModel { Name = "English US", Key = "en_US" });
            LanguageList.Add(new LanguageModel { Name = "English UK", Key = "en_GB" });
            LanguageList.Add(new LanguageModel { Name = "Portuguese", Key = "pt_BR" });
            LanguageList.Add(new LanguageModel { Name = "Spanish", Key = "es_ES" });
            LanguageList.Add(new LanguageModel { Name = "German", Key = "de_DE" });
            LanguageList.Add(new LanguageModel { Name = "Dutch", Key = "nl_NL" });
            LanguageList.Add(new LanguageModel { Name = "French", Key = "fr_FR" });
            LanguageList.Add(new LanguageModel { Name = "Italian", Key = "it_IT" });
            LanguageList.Add(new LanguageModel { Name = "Chinese", Key = "zh_CN" });
            LanguageList.Add(new LanguageModel { Name = "Japanese", Key = "ja_JP" });
            LanguageList.Add(new LanguageModel { Name = "Danish", Key = "da_DK" });
            LanguageList.Add(new LanguageModel { Name = "Arabic", Key = "ar_AE" });
            LanguageList.Add(new LanguageModel { Name = "Polish", Key = "pl_PL" });
            LanguageList.Add(new LanguageModel { Name = "Russian", Key = "ru_RU" });
            LanguageList.Add(new LanguageModel { Name = "Korean", Key = "ko_KR" });
            LanguageList.Add(new LanguageModel { Name = "Czech", Key = "cs_CZ" });
            LanguageList.Add(new LanguageModel { Name = "Indonesian", Key = "in_ID" });
            LanguageList.Add(new LanguageModel { Name = "Malaysian", Key = "ms_MY" });
            LanguageList.Add(new LanguageModel { Name = "Finnish", Key = "fi_FI" });
            LanguageList.Add(new LanguageModel { Name = "Norwegian", Key = "no_NO" });
            LanguageList.Add(new LanguageModel { Name = "Romanian", Key = "ro_RO" });
            LanguageList.Add(new LanguageModel { Name = "Swedish", Key = "sv_SE" });
            LanguageList.Add(new LanguageModel { Name = "Thai", Key = "th_TH" });
            LanguageList.Add(new LanguageModel { Name = "Filipino", Key = "tl_PH" });
            LanguageList.Add(new LanguageModel { Name = "Turkish", Key = "tr_TR" });
        }
    }
}

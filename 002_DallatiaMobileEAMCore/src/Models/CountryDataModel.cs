using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Fixed list of the countries that can be chosen, built once when the class is first used.
    /// Value is the two-letter code, Value2 the three-letter code.
    /// </summary>
    public static class CountryDataModel
    {
        public static List<CountryModel> CountryList { get; private set; }

        static CountryDataModel()
        {
            CountryList = new List<CountryModel>();
            CountryList.Add(new CountryModel { Name = "Australia", Value = "AU", Value2 = "AUS" });
            CountryList.Add(new CountryModel { Name = "Brazil", Value = "BR", Value2 = "BRA" });
            CountryList.Add(new CountryModel { Name = "Canada", Value = "CA", Value2 = "CAN" });
            CountryList.Add(new CountryModel { Name = "China", Value = "CN", Value2 = "CHN" });
            CountryList.Add(new CountryModel { Name = "Czech Republic", Value = "CZ", Value2 = "CZE" });
            CountryList.Add(new CountryModel { Name = "Denmark", Value = "DK", Value2 = "DNK" });
            CountryList.Add(new CountryModel { Name = "Finland", Value = "FI", Value2 = "FIN" });
            CountryList.Add(new CountryModel { Name = "France", Value = "FR", Value2 = "FRA" });
            CountryList.Add(new CountryModel { Name = "Germany", Value = "DE", Value2 = "DEU" });
            CountryList.Add(new CountryModel { Name = "India", Value = "IN", Value2 = "IND" });
            CountryList.Add(new CountryModel { Name = "Indonesia", Value = "ID", Value2 = "IDN" });
            CountryList.Add(new CountryModel { Name = "Italy", Value = "IT", Value2 = "ITA" });
            CountryList.Add(new CountryModel { Name = "Japan", Value = "JP", Value2 = "JPN" });
            CountryList.Add(new CountryModel { Name = "Korea", Value = "KR", Value2 = "KOR" });
            CountryList.Add(new CountryModel { Name = "Malaysia", Value = "MY", Value2 = "MYS" });
            CountryList.Add(new CountryModel { Name = "Mexico", Value = "MX", Value2 = "MEX" });
            CountryList.Add(new CountryModel { Name = "Netherlands", Value = "NL", Value2 = "NLD" });
            CountryList.Add(new CountryModel { Name = "Norway", Value = "NO", Value2 = "NOR" });
            CountryList.Add(new CountryModel { Name = "Philippines", Value = "PH", Value2 = "PHL" });
            CountryList.Add(new CountryModel { Name = "Poland", Value = "PL", Value2 = "POL" });
            CountryList.Add(new CountryModel { Name = "Portugal", Value = "PT", Value2 = "PRT" });
            CountryList.Add(new CountryModel { Name = "Romania", Value = "RO", Value2 = "ROU" });
            CountryList.Add(new CountryModel { Name = "Russia", Value = "RU", Value2 = "RUS" });
            CountryList.Add(new CountryModel { Name = "Spain", Value = "ES", Value2 = "ESP" });
            CountryList.Add(new CountryModel { Name = "Sweden", Value = "SE", Value2 = "SWE" });
            CountryList.Add(new CountryModel { Name = "Thailand", Value = "TH", Value2 = "THA" });
            CountryList.Add(new CountryModel { Name = "Turkey", Value = "TR", Value2 = "TUR" });
            CountryList.Add(new CountryModel { Name = "United Arab Emirates", Value = "AE", Value2 = "ARE" });
            CountryList.Add(new CountryModel { Name = "United Kingdom", Value = "GB", Value2 = "GBR" });
            CountryList.Add(new CountryModel { Name = "United States", Value = "US", Value2 = "USA" });
        }
    }
}

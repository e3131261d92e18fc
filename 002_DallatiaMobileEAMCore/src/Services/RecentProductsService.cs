/*
 * Keeps up to five recent catNo values in a static list and persists them as JSON in
 * Xamarin.Essentials Preferences under RecentProducts. Both public methods load the list lazily
 * first. Adding a new value rewrites the stored JSON and broadcasts RecentProductsChanged through
 * MessagingCenter.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Dallatia.Mobile.EAM.Core.Services
{
    public static class RecentProductsService
    {
        private static List<string> RecentProductCatNoList;
        /// <summary>
        /// Loads at most once per process; later changes written straight to Preferences are not
        /// read back.
        /// </summary>
        private static void SetRecentProductCatNoList()
        {
            if (RecentProductCatNoList == null)
            {
                RecentProductCatNoList = new List<string>();
                if (Preferences.ContainsKey("RecentProducts"))
                {
                    RecentProductCatNoList = JsonConvert.DeserializeObject<List<string>>(Preferences.Get("RecentProducts", null));
                }
            }
        }
        public static void AddRecentProduct(string catNo)
        {
            SetRecentProductCatNoList();
            // The trim happens before the duplicate check: with a,b,c,d,e stored, adding f drops a
            // and appends f, giving b,c,d,e,f.
            if (RecentProductCatNoList.Count == 5)
            {
                RecentProductCatNoList.RemoveAt(0);
            }
            if (!RecentProductCatNoList.Contains(catNo))
            {
                RecentProductCatNoList.Add(catNo);
                if (Preferences.ContainsKey("RecentProducts"))
                {
                    Preferences.Remove("RecentProducts");
                }
                Preferences.Set("RecentProducts", JsonConvert.SerializeObject(RecentProductCatNoList));
                // Subscribers are told only when a value is actually added.
                MessagingCenter.Send<App>(Application.Current as App, "RecentProductsChanged");
            }

        }



        /// <summary>
        /// Returns the cached list itself, so holders of it see later additions.
        /// </summary>
        public static List<string> GetRecentProductCatNo()
        {
            SetRecentProductCatNoList();
            return RecentProductCatNoList;
        }
    }
}

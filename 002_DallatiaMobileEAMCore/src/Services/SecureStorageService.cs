/*
 * Wraps Xamarin.Essentials SecureStorage so that exceptions become return values: false when a
 * save fails and null when a read fails.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
namespace Dallatia.Mobile.EAM.Core.Services
{
    public static class SecureStorageService
    {
        public static async Task<bool> SecureSaveAsync(string key, string value)
        {
            try
            {
                await SecureStorage.SetAsync(key, value);
                return true;
            }
            catch (Exception ex)
            {
                //Possible that device doesn't support secure storage on device.
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        public static async Task<string> GetSecureValueForKeyAsync(string key)
        {
            try
            {
                // A null result can mean either an absent key or a storage failure, because
                // GetAsync also returns null for a missing key.
                return await SecureStorage.GetAsync(key);
            }
            catch (Exception ex)
            {
                //Possible that device doesn't support secure storage on device.
                Console.WriteLine(ex.Message);
                return null;
            }
        }
    }
}

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Does no encryption: both methods give the text back unchanged. The app hands DecryptString
    /// the API key and secret that it keeps encrypted; by this project's rule no working decoder
    /// is written for them and no plain value is put in their place, so they stay as written.
    /// Remembered credentials pass through both methods, so they still come back as saved.
    /// </summary>
    public static class AesOperation
    {
        public static string EncryptString(string key, string plainText)
        {
            return plainText;
        }

        public static string DecryptString(string key, string cipherText)
        {
            return cipherText;
        }
    }
}

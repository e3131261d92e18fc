/*
 * Adds small helpers on lists and strings: batching a list into fixed-size chunks, building a Uri
 * without throwing, and case conversion that treats null as empty, plus a class with two key
 * properties.
 */
using System;
using System.Collections.Generic;
using Dallatia.Mobile.EAM.Core.Models;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Copies consecutive ranges: 65 items with size 30 give chunks of 30, 30 and 5; an empty
        /// list gives no chunks, and size must be positive for the loop to advance.
        /// </summary>
        public static List<List<T>> SplitList<T>(this List<T> me, int size = 30)
        {
            var list = new List<List<T>>();
            for (int i = 0; i < me.Count; i += size)
                list.Add(me.GetRange(i, Math.Min(size, me.Count - i)));
            return list;
        }
        public static Uri GetUri(this string s)
        {
            try
            {
                // UriBuilder adds a scheme when the text has none; any parse failure ends in a
                // null return instead of an exception.
                return new UriBuilder(s).Uri;
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static string NullSafeToUpper(this string s)
        {
            if (s == null)
                s = string.Empty;
            return s.ToUpper();
        }
        public static string NullSafeToLower(this string s)
        {
            if (s == null)
                s = string.Empty;
            return s.ToLower();
        }
    }
    public class GetKeys
    {
        public string APIKey { get; set; }
        public string APISecrete { get; set; }
    }
}

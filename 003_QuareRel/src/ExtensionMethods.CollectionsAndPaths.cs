using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuareRel.Engine.Scanner;

namespace QuareRel
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Cuts the dictionary into dictionaries of at most nSize entries each, in its order.
        /// </summary>
        public static List<Dictionary<TKey, TValue>> Split<TKey, TValue>(this Dictionary<TKey, TValue> source, int nSize)
        {
            return source.Select((kvp, nIndex) => new { kvp, nIndex })
                         .GroupBy(x => x.nIndex / nSize)
                         .Select(g => g.ToDictionary(x => x.kvp.Key, x => x.kvp.Value))
                         .ToList();
        }

        /// <summary>
        /// Each path with a trailing backslash.
        /// </summary>
        public static List<string> AddBackSlash(this List<string> source)
        {
            return source.Select(x => FileFunctions.AddBackSlash(x)).ToList();
        }

        /// <summary>
        /// Drops every folder that lies under another folder of the list (paths end with a backslash), so each
        /// subtree is left once.
        /// </summary>
        public static void RemoveChildDirectories(this List<string> source)
        {
            List<string> lsParents = source.Distinct().ToList();
            source.RemoveAll(x => lsParents.Any(parent => parent.Length < x.Length && x.StartsWith(parent, StringComparison.OrdinalIgnoreCase)));
        }

        public static long GetFileSizeEx(this string sFilePath)
        {
            return NativeMethodsExtensions.GetFileSize(sFilePath);
        }

        /// <summary>
        /// Seconds from 1970-01-01 00:00, the form dates are stored in the databases (no time zone conversion).
        /// </summary>
        public static double GetSecondsFromDateTimeInDB(DateTime dt)
        {
            return (dt - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}

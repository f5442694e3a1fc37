/*
 * Static helpers shared across the program: path joining and comparison, dictionary merging,
 * subtraction and filtering over Dictionary<TKey, List<TValue>> and over string-keyed
 * cDirectoryFileItem maps, binary-serialization deep copies, write-lock and try/catch wrappers
 * that log through cGlobalSettings.oLogger, and one-shot timer scheduling. The helpers do not call
 * each other except where a wrapper pairs EnterWriteLock with SafeExitWriteLock, or Clone forwards
 * to l_Clone. Most dictionary helpers return a new Dictionary; AddRange, Add and Except instead
 * change the dictionary they are given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Threading;
using QuareRel.RightBackupClient;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Scanner;

namespace QuareRel
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Folds the arguments left to right, passing the accumulated left part through
        /// FileFunctions.AddBackSlash before each Path.Combine. Every element is turned to text
        /// with ToString, so a null element throws. A single argument is returned as its text
        /// without any combining, and an empty array makes Aggregate throw
        /// InvalidOperationException.
        /// </summary>
        public static string CombinePaths(params object[] paths)
        {
            return Convert.ToString(paths.Aggregate((x, y) => Path.Combine(FileFunctions.AddBackSlash(x.ToString()), y.ToString())));
        }

        /// <summary>
        /// For a key present in both dictionaries, source keeps its own value and the one in
        /// collection is ignored, so existing entries are never overwritten.
        /// </summary>
        public static void AddRange<T, S>(this Dictionary<T, S> source, Dictionary<T, S> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(@"Collection is null");
            }

            foreach (var item in collection)
            {
                if (!source.ContainsKey(item.Key))
                {
                    source.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Keeps the first element of each key group, and groups come out in the order their keys
        /// first appear, so keys [a1, b1, a2] yield [a1, b1]. The middle Select passes groups
        /// through unchanged, and the result is evaluated lazily.
        /// </summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> @this
                        , Func<T, TKey> keySelector)
        {
            return @this
                .GroupBy(keySelector)
                .Select(grps => grps)
                .Select(e => e.First())
                ;
        }

        /// <summary>
        /// Flattens all pairs in array order, groups the values by key, and lets resolveDuplicates
        /// pick one value per key. A null resolver falls back to the first value seen, so earlier
        /// dictionaries win: {k:1} and {k:2} give {k:1}.
        /// </summary>
        public static Dictionary<TKey, TValue> Merge<TKey, TValue>(
                            Dictionary<TKey, TValue>[] dicts
                            , Func<IGrouping<TKey, TValue>, TValue> resolveDuplicates)
        {
            if (resolveDuplicates == null)
            {
                resolveDuplicates = group => group.First();
            }

            return dicts.SelectMany(dict => dict)
                             .ToLookup(pair => pair.Key, pair => pair.Value)
                             .ToDictionary(group => group.Key, group => resolveDuplicates(group));
        }

        /// <summary>
        /// Same merge as the array overload, available as an extension on any sequence of
        /// dictionaries.
        /// </summary>
        public static Dictionary<TKey, TValue> Merge<TKey, TValue>(
                            this IEnumerable<Dictionary<TKey, TValue>> dicts
                            , Func<IGrouping<TKey, TValue>, TValue> resolveDuplicates)
        {
            if (resolveDuplicates == null)
            {
                resolveDuplicates = group => group.First();
            }

            return dicts.SelectMany(dict => dict)
                             .ToLookup(pair => pair.Key, pair => pair.Value)
                             .ToDictionary(group => group.Key, group => resolveDuplicates(group));
        }

        /// <summary>
        /// A dictionary whose keys all map to empty lists also counts as empty here, not only null
        /// or keyless ones; a null list inside it would throw.
        /// </summary>
        public static bool IsNullOrEmpty<TKey, TValue>(this Dictionary<TKey, List<TValue>> dict)
        {
            if (dict == null || dict.Count <= 0 || dict.Values.Sum(x => x.Count) <= 0) return true;

            return false;
        }

        /// <summary>
        /// Same emptiness rule, measured by the fileItems count of each folder entry.
        /// </summary>
        public static bool IsNullOrEmpty<TKey>(this Dictionary<TKey, cDirectoryFileItem> dict)
        {
            if (dict == null || dict.Count <= 0 || dict.Values.Sum(x => x.fileItems.Count) <= 0) return true;

            return false;
        }


        /// <summary>
        /// Concat puts dictToMergeIn's pair first in each group, so First() is its list and Last()
        /// is dictToMerge's. The flag picks which list leads the Union, which fixes the item order
        /// and which instance of equal items is kept. Example: {k:[a,b]} merged with {k:[b,c]}
        /// gives [a,b,c] when true and [b,c,a] when false. A key in only one dictionary unions its
        /// list with itself, which only drops duplicates.
        /// </summary>
        public static Dictionary<TKey, List<TValue>> Merge<TKey, TValue>(
                            this Dictionary<TKey, List<TValue>> dictToMergeIn
                            , Dictionary<TKey, List<TValue>> dictToMerge
                            , bool bUseSameObjectsFromDictFirst
                            )
        {
            if (bUseSameObjectsFromDictFirst)
            {
                return dictToMergeIn.Concat(dictToMerge)
                                 .GroupBy(d => d.Key)
                                 .ToDictionary(d => d.Key, d => d.Select(p => p.Value).First().Union(d.Select(p => p.Value).Last()).ToList());
            }
            else
            {
                return dictToMergeIn.Concat(dictToMerge)
                                    .GroupBy(d => d.Key)
                                    .ToDictionary(d => d.Key, d => d.Select(p => p.Value).Last().Union(d.Select(p => p.Value).First()).ToList());
            }
        }

        /// <summary>
        /// Builds a new cDirectoryFileItem per key. IsDirectoryUnChecked comes from the preferred
        /// side, which is dictToMergeIn when the flag is true and dictToMerge otherwise, and
        /// fileItems is the union of both lists with the preferred side's items first.
        /// </summary>
        public static Dictionary<string, cDirectoryFileItem> Merge(
              this Dictionary<string, cDirectoryFileItem> dictToMergeIn, 
              Dictionary<string, cDirectoryFileItem> dictToMerge, 
              bool bUseSameObjectsFromDictFirst
            )
        {
            if (bUseSameObjectsFromDictFirst)
            {
                return dictToMergeIn.Concat(dictToMerge)
                                 .GroupBy(d => d.Key)
                                 .ToDictionary(d => d.Key, d => new cDirectoryFileItem(
                                         d.Select(p => p.Value).First().IsDirectoryUnChecked,
                                         d.Select(p => p.Value).First().fileItems.Union(d.Select(p => p.Value).Last().fileItems).ToList()));
            }
            else
            {
                return dictToMergeIn.Concat(dictToMerge)
                                    .GroupBy(d => d.Key)
                                    .ToDictionary(d => d.Key, d => new cDirectoryFileItem(
                                            d.Select(p => p.Value).Last().IsDirectoryUnChecked,
                                            d.Select(p => p.Value).Last().fileItems.Union(d.Select(p => p.Value).First().fileItems).ToList()));
            }
        }

        /// <summary>
        /// Total size of the files of one folder entry.
        /// </summary>
        public static long getTotalSize(this cDirectoryFileItem oDirectoryFileItem)
        {
            // An entry with no files gives 0.
            return oDirectoryFileItem.fileItems.Sum(x => x.FileSize);
        }

        /// <summary>
        /// Changes dtAll in place: each shared key's list is replaced by a new list without the
        /// removed items. Except also collapses duplicates left in that list, so {k:[a,a,b]} minus
        /// {k:[b]} gives {k:[a]}. Keys left with empty lists are then dropped only from the
        /// returned copy; the caller's dtAll still holds them.
        /// </summary>
        public static Dictionary<TKey, List<TValue>> Except<TKey, TValue>(this Dictionary<TKey, List<TValue>> dtAll, Dictionary<TKey, List<TValue>> dictToRemove)
        {
            foreach (var item in dictToRemove)
            {
                if (dtAll.ContainsKey(item.Key))
                {
                    dtAll[item.Key] = dtAll[item.Key].Except(item.Value).ToList();
                }
            }

            dtAll = dtAll.Where(x => x.Value.Count > 0).ToDictionary(x => x.Key, x => x.Value);

            return dtAll;
        }

        public static Dictionary<TKey, List<TValue>> RemoveBlankKeys<TKey, TValue>(this Dictionary<TKey, List<TValue>> dict)
        {
            // Returns a new dictionary without keys whose list is empty; the remaining lists are
            // the same list objects, not copies.
            return dict.Where(x => x.Value.Count > 0).ToDictionary(x => x.Key, x => x.Value);
        }

        public static Dictionary<string, cDirectoryFileItem> RemoveBlankKeys(this Dictionary<string, cDirectoryFileItem> dict)
        {
            // Same filtering, judged by each entry's fileItems count.
            return dict.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);
        }


        public static Dictionary<T, U> RemoveAll<T, U>(this Dictionary<T, U> source, Func<KeyValuePair<T, U>, bool> func)
        {
            // Builds a new dictionary from the pairs for which func returns false; source itself
            // is left unchanged.
            return source.Where(x => !(func(x))).ToDictionary(x => x.Key, x => x.Value);
        }

        public static List<string> ToLower(this List<string> source)
        {
            // Lowercases with the current culture into a new list; a null element throws.
            return source.Select(x => x.ToLower()).ToList();
        }

        public static long GetTotalValuesCount<TKey, TValue>(this Dictionary<TKey, List<TValue>> dict)
        {
            // Counts all items across every list, so duplicates in different keys are counted
            // separately.
            return dict.Values.Sum(x => x.Count);
        }

        public static long GetTotalValuesCount(this Dictionary<string, cDirectoryFileItem> dict)
        {
            return dict.Values.Sum(x => x.fileItems.Count);
        }

        /// <summary>
        /// Disposes elements in index order and then empties the list. The count is read once, so
        /// an element's Dispose must not add to or remove from the list.
        /// </summary>
        public static void Dispose<T>(this List<T> list) where T : IDisposable
        {
            for (int i = 0, iMax = list.Count; i < iMax; i++)
            {
                list[i].Dispose();
            }
            list.Clear();
            list = null;
        }

        /// <summary>
        /// Deep copy by serializing to memory and reading the result back. The serializable check
        /// runs on the static type T before the null check, so even a null source of a
        /// non-serializable T throws.
        /// </summary>
        public static T CloneEx<T>(T source)
        {
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException(
                    @"The type must be serializable.",
                    "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            var formatter = new BinaryFormatter();
            using (System.IO.Stream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // Serialize leaves the stream positioned at its end; rewinding is needed before
                // Deserialize can read the data.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }


        public static T Clone<T>(this object item)
        {
            // The object is cast to T first, so an item of another type throws
            // InvalidCastException before any copying.
            return l_Clone((T)item);
        }

        public static T Clone<T>(T item)
        {
            return l_Clone(item);
        }

        /// <summary>
        /// Performs the same serialize-and-read-back copy as CloneEx but without the serializable
        /// check, so an unserializable object fails inside Serialize. A null item returns
        /// default(T).
        /// </summary>
        public static T l_Clone<T>(T item)
        {
            if (item != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                MemoryStream memStream = new MemoryStream();
                formatter.Serialize(memStream, item);
                memStream.Seek(0, SeekOrigin.Begin);
                T cloneObject = (T)formatter.Deserialize(memStream);
                memStream.Close();
                return cloneObject;
            }
            else
            {
                return default(T);
            }
        }

        public static void SafeExitWriteLock(this ReaderWriterLockSlim LockSlim)
        {
            // Exiting only when this thread holds the write lock lets the wrappers below call this
            // from finally even when EnterWriteLock failed, without raising
            // SynchronizationLockException.
            if (LockSlim.IsWriteLockHeld)
            {
                LockSlim.ExitWriteLock();
            }
        }

        public static string GetRandomFileName(this string fileName)
        {
            // Any directory part of fileName is dropped. Example: "dir\report.txt" becomes
            // "report_" plus the eight random characters of Path.GetRandomFileName plus ".txt".
            return Path.GetFileNameWithoutExtension(fileName) + "_" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + Path.GetExtension(fileName);
        }

        public static bool AreTwoFilePathsEqual(this string filePath1, string filePath2)
        {
            // Both paths go through the same AddBackSlash step and are lowercased, so they compare
            // equal regardless of letter case.
            return FileFunctions.AddBackSlash(filePath1).ToLower() == FileFunctions.AddBackSlash(filePath2).ToLower();
        }

        public static bool IsEqualTo(this string str1, string str2)
        {
            // Two nulls count as equal, while one null against any string does not. Other strings
            // are compared after culture-sensitive lowercasing.
            if (str1 == null && str2 == null) return true;

            if (str1 == null || str2 == null) return false;

            return str1.ToLower() == str2.ToLower();
        }

        public static string RegExAddEscapeSequenceToSpecialCharacters(this string sRegex)
        {
            // Lowercases the whole pattern, then puts two more backslashes before each listed
            // escaped character. Example: "A\.b" becomes "a\\\.b". The replacements run in
            // sequence, so the result of one step is the input to the next.
            sRegex = sRegex.ToLower()
                .Replace(@"\\", @"\\\")
                .Replace(@"\-", @"\\\-")
                .Replace(@"\/", @"\\\/")
                .Replace(@"\$", @"\\\$")
                .Replace(@"\^", @"\\\^")
                .Replace(@"\.", @"\\\."); ;

            return sRegex;
        }

        public static IEnumerable<T> GetAllItems<T>(this Enum value)
        {
            // The value itself is ignored; only T matters. Because the sequence is lazy, a
            // non-enum T throws ArgumentException from Enum.GetValues on first enumeration, not at
            // the call.
            foreach (object item in Enum.GetValues(typeof(T)))
            {
                yield return (T)item;
            }
        }

        public static IEnumerable<T> GetAllItems<T>() where T : struct
        {
            // The struct constraint still admits non-enum structs, which throw ArgumentException
            // when the result is first enumerated.
            foreach (object item in Enum.GetValues(typeof(T)))
            {
                yield return (T)item;
            }
        }

        public static Func<Exception, cEnums.eErrorCodes, cEnums.eErrorCodes> GetCommonPathExceptionErrorCode
            = new Func<Exception, cEnums.eErrorCodes, cEnums.eErrorCodes>((ex, defaultErrorCode) =>
            {
                // Maps known IO exception types to client error codes, and a missing drive shares
                // the directory-not-found code. Any other exception, or a null ex, yields
                // defaultErrorCode.
                cEnums.eErrorCodes errorCode = defaultErrorCode;

                if (ex is UnauthorizedAccessException)
                {
                    errorCode = cEnums.eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED;
                }
                else if (ex is DirectoryNotFoundException)
                {
                    errorCode = cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (ex is DriveNotFoundException)
                {
                    errorCode = cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (ex is FileNotFoundException)
                {
                    errorCode = cEnums.eErrorCodes.CIIENT_FILENOTFOUNDEXCEPTION;
                }
                else if (ex is PathTooLongException)
                {
                    errorCode = cEnums.eErrorCodes.CLIENT_PATH_TOO_LONG;
                }
                else
                {
                    errorCode = defaultErrorCode;
                }

                return errorCode;
            });

        public static void Add<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue data, Action actionIfKeyExists)
        {
            // An existing key keeps its value and the callback runs instead; a null callback only
            // throws in that case.
            if (dict.ContainsKey(key))
            {
                actionIfKeyExists.Invoke();
            }
            else
            {
                dict.Add(key, data);
            }
        }

        public static bool RunInTryCatchBlock(Action action, string MesssageToAddInCatch)
        {
            try
            {
                // Any exception from the action is logged with the given message and swallowed.
                // The return value is the only sign of failure.
                action.Invoke();
                return true;
            }
            catch (Exception e)
            {
                cGlobalSettings.oLogger.WriteLogException(@"Exceptio in " + MesssageToAddInCatch, e);
                return false;
            }
        }

        public static void RunInReaderWriterLockSlim(ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            // EnterWriteLock sits inside try so that finally still runs if entering throws, and
            // SafeExitWriteLock then skips the exit.
            try
            {
                readerWriterLockSlim.EnterWriteLock();
                action.Invoke();
            }
            finally
            {
                readerWriterLockSlim.SafeExitWriteLock();
            }
        }

        public static void RunInTryCatchBlockWithReadWriteLock(Action action, ReaderWriterLockSlim readerWriterLockSlim, string catchMsg)
        {
            // Exceptions from entering the lock or from the action are logged and swallowed, and
            // the lock is released in finally. The caller gets no indication of failure.
            try
            {
                readerWriterLockSlim.EnterWriteLock();
                action.Invoke();
            }
            catch (Exception e)
            {
                cGlobalSettings.oLogger.WriteLogException(@"Exceptio in " + catchMsg, e);
            }
            finally
            {
                readerWriterLockSlim.SafeExitWriteLock();
            }
        }

        public static R ExecuteWithTimeout<R>(Func<R> proc
                                        , TimeSpan timeout)
        {
            R r = default(R);
            Exception ex = null;

            // The worker writes r and ex through the closure; they are read only after Join
            // returns in time, so the caller sees the worker's result or its exception.
            Thread t = new Thread(() =>
            {
                try
                {
                    r = proc();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            });

            t.Start();

            // On timeout the worker is aborted and then polled for up to 20 one-millisecond joins
            // so it can unwind; after that the method returns without waiting further, giving
            // default(R).
            if (!t.Join(timeout))
            {
                t.Abort();
                for (int i = 0; !t.Join(1) && i < 20; i++)
                {
                }
                return default(R);
            }

            if (ex != null)
            {
                // Rethrows the worker's exception on the calling thread, so proc failures reach
                // the caller like a direct call.
                throw ex;
            }

            return r;
        }

        public static void DelayExecution(TimeSpan delay, System.Action action)
        {
            // The timer is created stopped and started only after the variable is assigned, so the
            // callback always finds a non-null timer to dispose. A due time with a period of -1
            // makes it fire once, on a thread-pool thread, where it disposes itself before running
            // action.
            Timer timer = null;
            timer = new Timer(ignore =>
            {
                timer.Dispose();
                action();
            }, null, Timeout.Infinite, Timeout.Infinite);
            timer.Change(delay, TimeSpan.FromMilliseconds(-1));
        }

        public static Timer DelayExecutionIfConditionFailed(TimeSpan delay, System.Action action, Func<bool> condition)
        {
            // Condition is checked when the timer fires, not when it is scheduled: action runs
            // only if condition() is false at that moment. The returned timer lets the caller
            // dispose it to cancel before it fires.
            Timer timer = null;
            timer = new Timer(ignore =>
            {
                timer.Dispose();
                if (!condition())
                {
                    action();
                }
            }, null, Timeout.Infinite, Timeout.Infinite);
            timer.Change(delay, TimeSpan.FromMilliseconds(-1));

            return timer;
        }

        public static void Post(this SynchronizationContext context
                                              , TimeSpan delay
                                              , Action action)
        {
            Timer timer = null;

            // After the delay the action is not run on the timer thread but posted to the context,
            // so it runs wherever that context dispatches work.
            timer = new Timer(ignore =>
            {
                timer.Dispose();
                context.Post(ignore2 => action(), null);
            }, null, Timeout.Infinite, Timeout.Infinite);
            timer.Change(delay, TimeSpan.FromMilliseconds(-1));
        }

        public static bool StartTimer(this System.Timers.Timer timer)
        {
            // Returns false only for a null timer. An already enabled timer is left running
            // without a restart, so its current interval is not reset.
            if (timer == null)
                return false;

            if (timer.Enabled)
                return true;

            timer.Start();
            timer.Enabled = true;

            return true;
        }

        public static void StopTmer(System.Timers.Timer timer)
        {
            // Does nothing for a null or already stopped timer.
            if (timer != null && timer.Enabled)
            {
                timer.Stop();
                timer.Enabled = false;
            }
        }

        public static bool SafeIsMatch(this Regex regex, string input)
        {
            // A null regex gives false, but a null input with a non-null regex still throws from
            // IsMatch.
            return (regex == null) ? false : regex.IsMatch(input);
        }


        public static string RemoveStringIfStartsWith(this string str, string searchText)
        {
            // Removes a single leading occurrence using a culture-sensitive StartsWith. Example:
            // "C:\data\x" with "C:\data\" gives "x", and an empty searchText leaves str unchanged.
            if (str.StartsWith(searchText))
            {
                str = str.Remove(0, searchText.Length);
            }

            return str;
        }
    }
}

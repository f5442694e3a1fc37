/*
 * Derives a 64-bit machine id and keeps it in registry values under the common application data
 * root. GetHardwareHash first returns a stored id. If there is none, it tries an id that
 * GetOldHash recovers from a log file. Only then does it build an id from hardware data: it runs
 * four WMI queries through WmiHelper.ExecuteWmiQuery, each reading the properties named in its
 * matching option list, and adds the list returned by fVAvhxfGB4j. It hashes the sorted, distinct
 * values with ComputeSha1Hash and reduces that text with Crc64New. MachineUniqueId is shared
 * static state that holds the last id found or computed.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Linq;
using System.Security;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Management;
using QuareRel.Engine.Settings;

namespace QuareRel
{
    public class HardwareHash
    {
        /// <summary>
        /// Each option list pairs with the query string of the same class name below;
        /// ExecuteWmiQuery reads these properties from every object its query returns, in list
        /// order.
        /// </summary>
        public static readonly List<string> Win32_BIOS_OptionNames = new List<string> { j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(356309831 ^ 356293421), j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1956690436 ^ -1956706934), j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1570055150 ^ -1570071424), j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1126684515 ^ -1126668251), j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1620982225 >> 3 ^ -202606575) };
		public static readonly List<string> Win32_BaseBoard_OptionNames = new List<string>
		{
			j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(638799882 >> 1 ^ 319416555),
			j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(160668280 >> 5 ^ 5037221),
			j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1364213779 ^ -1364197547),
			j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(1437805067 >> 6 ^ 22449576)
		};
		public static readonly List<string> Win32_NetworkAdapter_OptionNames = new List<string>
		{
			j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(286541954 ^ 286525840)
		};
		public static readonly List<string> Win32_ComputerSystem_OptionNames = new List<string>
		{
			j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1257063578 ^ -1257047476),
			j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(885361217 ^ 885377591)
		};
		public static readonly string query_BIOS = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-2126650989 + 689705805) ^ -1436961320);
        public static readonly string query_BaseBoard = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-649056513 + 808481209) ^ 159441234);
        public static readonly string query_NetworkAdapter = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-656849174 ^ -328172587 ^ 883523393);
        public static readonly string query_ComputerSystem = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(51006710 ^ 50990906);

        /// <summary>
        /// Starts at Int64.MaxValue and is overwritten on each successful path of GetHardwareHash;
        /// if that method fails before assigning it, it returns this field as it stands, so
        /// MaxValue on a first failed call.
        /// </summary>
        public static Int64 MachineUniqueId = Int64.MaxValue;

		public static Int64 GetHardwareHash()
		{
			List<string> cpuInfo = null;

			try
			{
				// A missing value yields the default -1, which marks "no stored id"; a stored
				// value that really equals -1 is treated as absent as well.
				Int64 nStoredId = Convert.ToInt64(cGlobalSettings.GetCommonAppDataRootRegistryValue(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-1240387217 - 346336280) ^ -1586710189), -1));
				if (nStoredId != -1)
				{
					cGlobalSettings.oLogger.WriteLogVerbose(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(160668280 >> 5 ^ 5021941), new object[]
					{
						nStoredId
					});
					MachineUniqueId = nStoredId;
					return MachineUniqueId;
				}

				cGlobalSettings.oLogger.WriteLogVerbose(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-1874775522 ^ 1874784663), false);
				string sOldHash = GetOldHash();

				// The recovered text is used only if it parses as an Int64; it is then written to
				// the registry and returned without querying any hardware.
				if (!string.IsNullOrEmpty(sOldHash) && Int64.TryParse(sOldHash, out nStoredId))
				{
					cGlobalSettings.oLogger.WriteLogVerbose(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(2115096842 << 5 ^ -1036378738), new object[]
					{
						nStoredId
					});
					MachineUniqueId = nStoredId;
					cGlobalSettings.SetCommonAppDataRootRegistryValue(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1570055150 ^ -1570054122), MachineUniqueId, RegistryValueKind.QWord);
					return MachineUniqueId;
				}

				string hashAll = string.Empty;
				cpuInfo = new List<string>();

				var Win32_BIOS = WmiHelper.ExecuteWmiQuery(query_BIOS, Win32_BIOS_OptionNames);
				var Win32_BaseBoard = WmiHelper.ExecuteWmiQuery(query_BaseBoard, Win32_BaseBoard_OptionNames);
				// Network adapter values have one fixed substring removed before they join the
				// pool, so two values that differ only by it collapse into one after Distinct.
				var Win32_NetworkAdapter = WmiHelper.ExecuteWmiQuery(query_NetworkAdapter, Win32_NetworkAdapter_OptionNames).Select(x => x.Replace(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-549559951 ^ -549556563), "")).ToList();
				var Win32_ComputerSystem = WmiHelper.ExecuteWmiQuery(query_ComputerSystem, Win32_ComputerSystem_OptionNames);
				// fVAvhxfGB4j's result is used both with AddRange and with List.ForEach below, so
				// it must be a List of strings.
				var Win32_PnPEntity = d9HlGdvhCUGpjMxAyQdh.DOYi99vhE8GbkIBCfugF.fVAvhxfGB4j();

				cpuInfo.AddRange(Win32_BIOS);
				cpuInfo.AddRange(Win32_BaseBoard);
				cpuInfo.AddRange(Win32_NetworkAdapter);
				cpuInfo.AddRange(Win32_ComputerSystem);
				cpuInfo.AddRange(Win32_PnPEntity);

				// Sorting before and after Distinct makes the joined text independent of query
				// order and counts a repeated value once; for example b, a, b sorts to a, b, b,
				// becomes a, b, and joins to "ab".
				cpuInfo.Sort();
				cpuInfo = cpuInfo.Distinct().ToList();
				cpuInfo.Sort();

				// Values are joined with no separator, so the pairs ("ab","c") and ("a","bc") give
				// the same text and therefore the same id.
				hashAll = string.Join("", cpuInfo.ToArray());

				// When every query returned nothing, hashAll is empty and ComputeSha1Hash returns
				// an empty string, which still goes through the CRC step below.
				var hash = WmiHelper.ComputeSha1Hash(hashAll);
				// The lowercase hash text is encoded as UTF-16 bytes and passed to
				// Crc64New.Compute with seed 0, and the result is cast to Int64.
				MachineUniqueId = (Int64)Engine.Utility.Crc64New.Compute(0, Encoding.Unicode.GetBytes(hash.ToLower()));
				// The id is stored as a QWord before the diagnostic text is built, so a failure in
				// the logging block below cannot lose it.
				cGlobalSettings.SetCommonAppDataRootRegistryValue(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(1238559365 ^ 1238554241), MachineUniqueId, RegistryValueKind.QWord);

				// This block only records how the id was derived; its own catch keeps any failure
				// from reaching the outer handler, so the computed id is still returned.
				try
				{
					StringBuilder sb = new StringBuilder();
					Win32_BIOS.ForEach(x => { sb.Append(string.Format(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-(-1998360640)) ^ 1998417722), x)); });
					Win32_BaseBoard.ForEach(x => { sb.Append(string.Format(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(786435726 ^ 1605505112 ^ 1901322564), x)); });
					Win32_NetworkAdapter.ForEach(x => { sb.Append(string.Format(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1219669656 ^ -1219711268), x)); });
					Win32_PnPEntity.ForEach(x => { sb.Append(string.Format(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-(1214220368)) ^ -1214150576), x)); });
					Win32_ComputerSystem.ForEach(x => { sb.Append(string.Format(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-(964267992)) ^ -964399056), x)); });

					// Unlike hashAll, this joins the same sorted values with a separator string,
					// so the logged text shows where each value ends.
					var hashAllFormatted = string.Join(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(778409724 ^ 883221554 ^ 448876540), cpuInfo.ToArray());

					sb.Append(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-94407181 ^ 2142614345 ^ -2048197758) + hashAllFormatted);
					sb.Append(string.Format(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-344389768 ^ 344376775), hashAllFormatted, hashAll, hash, MachineUniqueId));

					cGlobalSettings.oLogger.WriteLogVerbose(sb.ToString(), false);
					// The same text is also saved as a string registry value after one substring
					// in it is replaced by another.
					cGlobalSettings.SetCommonAppDataRootRegistryValue(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-73965576 ^ -36258890 ^ 104978942), sb.ToString().Replace(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-1257741136 ^ 1257743991), j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1891605427 ^ -1468979519 ^ 657555286)), RegistryValueKind.String);

					sb.Remove(0, sb.Length - 1);
					sb = null;
				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(1482622887 + -1098995699) ^ 383619670), ex);
				}

				return MachineUniqueId;
			}
			catch (Exception ex)
			{
				// A failure in the registry read or write, or anywhere else in the outer block,
				// lands here, and the method falls through to return MachineUniqueId as it stands.
				cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-1875291323 ^ 1875284650), ex);
			}
			finally
			{
				// Runs on every exit, including the early returns, where cpuInfo is still null.
				if (cpuInfo != null)
				{
					cpuInfo.Clear();
				}
				cpuInfo = null;
			}
			return MachineUniqueId;
		}

		/// <summary>
		/// Returns an empty string unless the lowercased command-line arguments include one of
		/// three fixed arguments; then it reads a file under cGlobalSettings.LogPath and tries
		/// three regular expressions in turn, keeping a named group from the first that yields
		/// non-empty text.
		/// </summary>
		public static string GetOldHash()
		{
			string result = string.Empty;
			try
			{
				result = string.Empty;
				var cmdLine = Environment.GetCommandLineArgs().Select(x => x.ToLower()).ToList();
				cGlobalSettings.oLogger.WriteLogVerbose(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1257782943 ^ -1257767077) + string.Join(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(533291657 ^ 533284559), cmdLine.ToArray()), false);

				if (cmdLine.Contains(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-579142269 << 3 ^ -338177350)) || cmdLine.Contains(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1672189127 ^ -1672194685)) || cmdLine.Contains(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-335534251 >> 1 ^ -167760516)))
				{
					cGlobalSettings.oLogger.WriteLogVerbose(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1307256995 ^ -1307252299), false);

					// A missing or unreadable file throws here; the catch logs it and the method
					// returns the empty result.
					var sr = new StreamReader(System.IO.Path.Combine(cGlobalSettings.LogPath, j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-871926445 ^ -190281364 ^ 951042821)));
					var text = sr.ReadToEnd();
					sr.Close();
					sr.Dispose();

					var regex_STAgent = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-335534251 >> 1 ^ -167760650);
					var regex_RCAgent = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1068317589 ^ -1068303401);
					var regex_ServerFormat = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(1532969012 - -1470783657) ^ -1291198257);

					// A failed Regex.Match gives a group whose Value is empty, so each fallback
					// pattern runs only when the one before it found nothing.
					result = System.Text.RegularExpressions.Regex.Match(text, regex_STAgent, System.Text.RegularExpressions.RegexOptions.Compiled).Groups[j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-656849174 ^ -328172587 ^ 883522935)].Value;
					if (string.IsNullOrEmpty(result))
					{
						result = System.Text.RegularExpressions.Regex.Match(text, regex_RCAgent, System.Text.RegularExpressions.RegexOptions.Compiled).Groups[j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-181218452 ^ -181234908)].Value;
					}
					if (string.IsNullOrEmpty(result))
					{
						result = System.Text.RegularExpressions.Regex.Match(text, regex_ServerFormat, System.Text.RegularExpressions.RegexOptions.Compiled).Groups[j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(1192910219 + 517613405) ^ 1710539936)].Value;
					}
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1405754910 ^ -1405771344), ex);
			}

			return result;
		}
	}

	static class WmiHelper
	{
        /// <summary>
        /// Returns the lowercased, trimmed values of the named properties for every object the
        /// query returns, objects in result order and properties in fieldNames order, dropping
        /// empty values. A failing property is logged and skipped; a failing query is logged and
        /// returns whatever was collected.
        /// </summary>
        public static List<string> ExecuteWmiQuery(string query, List<string> fieldNames)
        {
			List<string> wmiValues = new List<string>();
			try
			{
				using (var searcher = new ManagementObjectSearcher(query))
				using (var results = searcher.Get())
				{
					foreach (ManagementObject result in results)
					{
						foreach (var fieldName in fieldNames)
						{
							try
							{
								// A property whose value converts to null makes ToLower throw, and
								// the catch below logs it and skips that field.
								var value = GetManagementObjectPropertyValue(result, fieldName, string.Empty).ToLower().Trim();

								if (!string.IsNullOrEmpty(value))
								{
									wmiValues.Add(value);
								}
							}
							catch (Exception ex)
							{
								cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-1888191518 ^ 1888206885), ex);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-701882733 ^ -2112304736 ^ 1412600685), ex);
			}
			return wmiValues;
		}

		/// <summary>
		/// Converts the named property to T with Convert.ChangeType; a null result object gives
		/// DefaultValue directly, while an unknown property name or a failed conversion is logged
		/// and also gives DefaultValue.
		/// </summary>
		public static T GetManagementObjectPropertyValue<T>(ManagementObject result, string name, T DefaultValue)
		{
			T retVal = DefaultValue;
			try
			{
				if (result == null)
				{
					return DefaultValue;
				}
				retVal = (T)Convert.ChangeType(result.Properties[name].Value, typeof(T));
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-1057013504 ^ 1057028735), ex);
			}
			return retVal;
		}

		/// <summary>
		/// Hashes the UTF-16 bytes of the input with SHA-1 and returns BitConverter's text of the
		/// digest, with one fixed substring stripped, in lowercase; null or empty input, or any
		/// exception, yields an empty string.
		/// </summary>
		public static string ComputeSha1Hash(string inputstr)
		{
			string retVal = string.Empty;
			try
			{
				if (!string.IsNullOrEmpty(inputstr))
				{
					byte[] asciiBytes = Encoding.Unicode.GetBytes(inputstr);
					using (var sha1 = SHA1.Create())
					{
						sha1.TransformFinalBlock(asciiBytes, 0, asciiBytes.Length);

						retVal = BitConverter.ToString(sha1.Hash);
						retVal = retVal.Replace(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-969239875 ^ -969242157), string.Empty);

						if (!string.IsNullOrEmpty(retVal))
						{
							retVal = retVal.ToLower();
						}
					}
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLog(string.Format(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1595665346 << 6 ^ 956648248), ex.Message), false);
			}
			return retVal;
		}
    }
}

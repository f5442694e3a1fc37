/*
 * Builds a fixed list of eight exclusion rules and writes it as XML, either to the install-folder
 * path or to the current user's path supplied by Settings.cGlobalSettings.
 */
namespace QuareRel.Engine.Scanner
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// With XmlSerializer, elements of this type are named ssi, and its public fields are what gets
    /// written.
    /// </summary>
    [XmlType(TypeName = "ssi")]
    public class SmartRule
    {
        public int Id;
        public string ext;
        public List<string> path;
    }

    public class SBRulesDefault
    {
        public static void SBWriteRulesInAppInstallFolder()
        {
            SBWriteDefaultRules(Settings.cGlobalSettings.GetDefaultSmartBackupRulesPath());
        }

        public static void SBWriteRulesForCurrentUser()
        {
            SBWriteDefaultRules(Settings.cGlobalSettings.GetUserSmartBackupRulesPath());
        }

        /// <summary>
        /// Any failure while building or serializing is logged under a fixed key and not rethrown,
        /// so callers get no sign that the file was not written.
        /// </summary>
        public static void SBWriteDefaultRules(string path)
        {
            SmartRule r1 = null, r2 = null, r3 = null, r4 = null, r5 = null, r6 = null, r7 = null, r8 = null;

            List<SmartRule> myc = null;
            try
            {
                // Each Id is a different power of two from 1 to 0x80, and every rule pairs the ext
                // value ".exclude" with a single path pattern.
                r1 = new SmartRule { Id = 0x01, ext = ".exclude", path = new List<string> { @"%musicpath%" } };
                r2 = new SmartRule { Id = 0x02, ext = ".exclude", path = new List<string> { @"%videopath%" } };
                r3 = new SmartRule { Id = 4, ext = ".exclude", path = new List<string> { @"%userprofile%" } };
                r4 = new SmartRule { Id = 0x08, ext = ".exclude", path = new List<string> { @":\$recycle.bin\" } };
                r5 = new SmartRule { Id = 0x10, ext = ".exclude", path = new List<string> { @":\System Volume Information\" } };
                r6 = new SmartRule { Id = 0x20, ext = ".exclude", path = new List<string> { @"\appdata\Local\temp\" } };
                r7 = new SmartRule { Id = 0x40, ext = ".exclude", path = new List<string> { @"%program files%\" } };
                r8 = new SmartRule { Id = 0x080, ext = ".exclude", path = new List<string> { @"%programfiles(x86)%\" } };

                myc = new List<SmartRule>();
                myc.Add(r1);
                myc.Add(r2);
                myc.Add(r3);
                myc.Add(r4);
                myc.Add(r5);
                myc.Add(r6);
                myc.Add(r7);
                myc.Add(r8);

                cSerializer cs = new cSerializer();
                cs.SerializeToXML(myc, path);
            }

            catch (Exception ex)
            {
                Settings.cGlobalSettings.oLogger.WriteLogException("error.failedtowriteinitialsmartbackuprules", ex);
            }
            finally
            {
                // Runs whether or not serialization succeeded; myc is still null if the failure
                // came before the list was created.
                if(myc != null)
                {
                    myc.Clear();
                    myc = null;
                }
                r1 = null;
                r2 = null;
                r3 = null;
                r4 = null;
                r5 = null;
                r6 = null;
                r7 = null;
                r8 = null;

            }
        }
    }
}

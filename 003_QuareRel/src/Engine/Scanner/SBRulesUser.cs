/*
 * Loads smart-backup rules, each an Id tied to a smart option plus an ext string, and turns each
 * option's ext string into a compiled Regex kept in a public field. The constructor calls Init,
 * which runs l_Init. l_Init reads the per-user rules file, seeds the user rules from the default
 * rules file if they are still null, then calls GenerateRegEx to build all eight patterns.
 * GetPattern returns the pattern built for an option. Reset and ResetSmartBackupUserRules both
 * copy default rules into the user list. Reset rebuilds the patterns; ResetSmartBackupUserRules
 * leaves them unchanged until GenerateRegEx runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using QuareRel.Engine.Settings;
using QuareRel.Engine.DataParser;

namespace QuareRel.Engine.Scanner
{
    public class SBRulesUser
    {
        /// <summary>
        /// Result of the last Init. It is false when no user rules could be loaded, when a pattern
        /// could not be built, or when l_Init caught an exception.
        /// </summary>
        public bool bIsLoadedSuccessfully;
        /// <summary>
        /// list of default rules
        /// </summary>
        public List<SmartRule> LsSmartRuleDefault; 
        /// <summary>
        /// list of user data
        /// </summary>
        public List<SmartRule> LsSmartRuleUser; 

        /// <summary>
        /// reg expersion of the desktop folder
        /// </summary>
        public Regex DesktopPattern;   

        /// <summary>
        /// reg expersion of documents
        /// </summary>
        public Regex DocumentsPattern; 
         
        /// <summary>
        /// reg expersion of pictures
        /// </summary>
        public Regex PicturePattern;    

        /// <summary>
        /// reg expersion of music
        /// </summary>
        public Regex MusicPattern;     

        /// <summary>
        /// reg expersion of videos
        /// </summary>
        public Regex VideoPattern;  
   
        /// <summary>
        /// reg expersion of financial files
        /// </summary>
        public Regex FinancialPattern; 

        /// <summary>
        /// reg expersion of ebooks and pdfs
        /// </summary>
        public Regex eBookAndPdfPattern; 
        
        /// <summary>
        /// reg expersion of browser data
        /// </summary>
        public Regex BrowserDataPattern;

        /// <summary>
        /// Loading happens at construction. Failures do not throw; they show only in
        /// bIsLoadedSuccessfully.
        /// </summary>
        public SBRulesUser()
{
            Init();
        }

        /// <summary>
        /// Get the RegEx for the given option
        /// </summary>
        /// <param name="smartOption"></param>
        /// <returns></returns>
        public Regex GetPattern(cClientEnum.eSmartOptions smartOption)
        {
            // Stays null for CUSTOM_SELECTION and unlisted options. It is also null when the
            // chosen field was never assigned, because GenerateRegEx leaves a field untouched when
            // the user list has no rule with that Id.
            Regex pattern = null;
            switch (smartOption)
            {
                case cClientEnum.eSmartOptions.DESKTOP:
                    pattern = DesktopPattern;
                    break;
                case cClientEnum.eSmartOptions.DOCUMENTS:
                    pattern = DocumentsPattern;
                    break;
                case cClientEnum.eSmartOptions.VIDEOS:
                    pattern = VideoPattern;
                    break;
                case cClientEnum.eSmartOptions.PICTURES:
                    pattern = PicturePattern;
                    break;
                case cClientEnum.eSmartOptions.MUSIC:
                    pattern = MusicPattern;
                    break;
                case cClientEnum.eSmartOptions.BROWSER_DATA:
                    pattern = BrowserDataPattern;
                    break;
                case cClientEnum.eSmartOptions.FINANCIALS:
                    pattern = FinancialPattern;
                    break;
                case cClientEnum.eSmartOptions.EBOOKs_AND_PDFs:
                    pattern = eBookAndPdfPattern;
                    break;
                case cClientEnum.eSmartOptions.CUSTOM_SELECTION:
                    {
                        break;
                    }
                default:
                    break;

            }
            return pattern;

        }

        public bool Init()
        {
            bIsLoadedSuccessfully = l_Init();
            return bIsLoadedSuccessfully;
        }

        public bool l_Init()
        {
            try
            {
                string userRulesPath = cGlobalSettings.GetUserSmartBackupRulesPath();
                if (File.Exists(userRulesPath))
                {
                    // When the file is missing, LsSmartRuleUser keeps its current value, which is
                    // null on first construction. That null sends control into the default-rule
                    // fallback below.
                    LoadRules(cGlobalSettings.GetUserSmartBackupRulesPath(), ref LsSmartRuleUser);
                }
                if (LsSmartRuleUser == null)
                {
                    // On success, the loaded defaults are copied into a fresh user list and
                    // written out as the user's own rules file. If the defaults cannot be loaded,
                    // SBRulesDefault writes a rules file for the current user, and that file is
                    // then read back.
                    if (LoadDefaultRules())
                    {
                        LsSmartRuleUser = new List<SmartRule>();
                        // Union against an empty list copies the default rules in order, dropping
                        // any that compare equal under SmartRule's equality.
                        LsSmartRuleUser = LsSmartRuleUser.Union(LsSmartRuleDefault).ToList();
                        SaveUserRules();
                    }
                    else
                    {
                        SBRulesDefault.SBWriteRulesForCurrentUser();
                        LoadUserRulesFromFile();
                    }


                }

                // Reached when both the user file and the fallback produced nothing. Patterns are
                // then not built, and the old field values remain.
                if (LsSmartRuleUser == null)
                    return false;

                return GenerateRegEx();
            }
            catch (Exception ex)
            {
                // Any exception during loading or pattern building ends up here, and Init reports
                // false.
                cGlobalSettings.oLogger.WriteLogException("reason:SBRulesUser.Init - error in generating the desktop pattern", ex);
                return false;
            }

        }


        /// <summary>
        ///  Reset the smart backup rule for specified option
        /// </summary>
        /// <param name="smartOption"></param>
        /// <returns></returns>
        public bool Reset(cClientEnum.eSmartOptions smartOption)
        {
            //remove the exisitng item 
            LsSmartRuleUser.RemoveAll(x => x.Id == (int)smartOption);
            //load the default rules
            if (LsSmartRuleDefault == null)
            {
                // Loaded lazily, only the first time a reset needs the defaults.
                LoadDefaultRules();
            }

            if (LsSmartRuleDefault == null)
                return false;

            //add the rule for given smart option
            SmartRule defaultRule = LsSmartRuleDefault.Where(x => x.Id == (int)smartOption).FirstOrDefault();
            // The default rule is appended to the end of the list. Because RemoveAll has already
            // removed every entry with this Id, GenerateRegEx's FirstOrDefault lookup finds this
            // one.
            LsSmartRuleUser.Add(defaultRule);

            return GenerateRegEx();
        }

        /// <summary>
        /// Builds every pattern, even after an earlier one fails, and returns true only if none
        /// counted as an error. A Desktop failure counts only when
        /// cGlobalSettings.DesktopTypeAllowed is true.
        /// </summary>
        public bool GenerateRegEx()
        {
            bool bError = false;
            if (!GenerateRegEx(cClientEnum.eSmartOptions.DESKTOP, ref DesktopPattern))
            {
                // If Windows OS is not installed then Desktop folder does not exist
                if (cGlobalSettings.DesktopTypeAllowed==true)
                {
                bError = true;
                }
            }
            if (!GenerateRegEx(cClientEnum.eSmartOptions.DOCUMENTS, ref DocumentsPattern))
                bError = true;
            if (!GenerateRegEx(cClientEnum.eSmartOptions.PICTURES, ref PicturePattern))
                bError = true;
            if (!GenerateRegEx(cClientEnum.eSmartOptions.MUSIC, ref MusicPattern))
                bError = true;
            if (!GenerateRegEx(cClientEnum.eSmartOptions.VIDEOS, ref VideoPattern))
                bError = true;

            if (!GenerateRegEx(cClientEnum.eSmartOptions.FINANCIALS, ref FinancialPattern))
                bError = true;

            if (!GenerateRegEx(cClientEnum.eSmartOptions.EBOOKs_AND_PDFs, ref eBookAndPdfPattern))
                bError = true;

            if (!GenerateRegEx(cClientEnum.eSmartOptions.BROWSER_DATA, ref BrowserDataPattern))
                bError = true;

            return !bError;
        }

        public bool GenerateRegEx(cClientEnum.eSmartOptions option,ref Regex regex)
        {
            // Only the first rule with a matching Id is used. When no rule matches, the method
            // returns true and leaves the field as it was.
            SmartRule ruleData = LsSmartRuleUser.Where(x => x.Id == (int)option).FirstOrDefault();
            if (ruleData != null)
            {
                // CreateRegexExp returns null on failure, so a failed rule overwrites the field
                // with null and reports false.
                regex = CreateRegexExp(ruleData.ext);
                return regex != null;
            }
            else
            {
                return true;
            }
                    
        }

        /// <summary>
        /// Two forms are handled. Text containing %Desktop% becomes a path pattern; any other text
        /// is treated as a comma-separated extension list. Null is returned on any failure.
        /// </summary>
        public Regex CreateRegexExp(string input)
        {
            Regex regEx = null;
            try
            {
                //strip last ';' character,as split will make last element as blank
                if(input.EndsWith(";"))
                {
                    input = input.Substring(0, input.Length - 1);
                }
                string split = input;
                // Every backslash is removed from the rule text before either form is built. The
                // only backslashes in a Desktop pattern therefore come from the substituted path.
                split = split.Replace(@"\", "");

                if (input.Contains("%Desktop%"))
                {
                    //very important to get current user from user data
                    cBackupData UserData = new cBackupData();
                    // Reads the saved backup data so that the global desktop path reflects the
                    // user recorded there before it is used.
                    cBackupDataXML.GetFromXML(ref UserData);

                    if (UserData != null)
                    {
                        cGlobalSettings.sCurrentDesktopPath = UserData.CurrentDesktopPath; 
                    }
                    else
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Function:Create Regex User data file is not found" + cGlobalSettings.GetUserBackupDataPath(), false);
                    }
                    if (!string.IsNullOrEmpty(cGlobalSettings.sCurrentDesktopPath))
                    {
                        // Keeps the text before the last backslash, the desktop's parent folder.
                        // For example, "C:\Users\a\Desktop" gives "C:\Users\a".
                        string desktopFolderPath = cGlobalSettings.sCurrentDesktopPath.Substring(0, cGlobalSettings.sCurrentDesktopPath.LastIndexOf(@"\"));
                        split = split.Replace(@"%Desktop%", (desktopFolderPath.Replace(@"\", @"\\") + @"\\")).ToLower();
                        regEx = new Regex(string.Format(@"{0}", split), RegexOptions.Compiled);
                    }
                    else
                    {
                        // regEx stays null here, so GenerateRegEx reports this option as failed.
                        cGlobalSettings.oLogger.WriteLog(string.Format("Function:{0}.CreateRegexExp - error generating reg exp User desktop folder not found", this), false);
                    }
                }
                else
                {
                    // Comma-separated extensions are lowercased, trimmed and de-duplicated, then
                    // joined into one alternation anchored at the end. "PDF, .epub,pdf" gives
                    // "(?:pdf|.epub)$", so each extension is matched only at the end of the path.
                    string[] splitItems = split.Split(',').Select(x => x.ToLower().Trim()).Distinct().ToArray();
                    string tempRegEx = string.Join("|", splitItems).ToLower();
                    regEx = new Regex(@"(?:" + tempRegEx + @")$", RegexOptions.Compiled);
                    split = null;
                    tempRegEx = null;
                }
            }
            catch (Exception ex)
            {
                // Invalid pattern text from a rule, or a null input (EndsWith throws), is logged
                // here and yields null.
                cGlobalSettings.oLogger.WriteLogException("Function:CreateRegexExp - error generating reg exp", ex);
            }

            return regEx;
        }

        /// <summary>
        /// Returns false without reading anything when the file is missing or disk space is low. In
        /// the low-space case, the list passed in has already been cleared and set to null.
        /// </summary>
        public bool LoadRules(string rulesFilePath,ref List<SmartRule> LsSmartRules)
        {
            if (!File.Exists(rulesFilePath))
                return false;

            if (LsSmartRules != null)
            {
                // Clearing before dropping the reference also empties the list for any other
                // holder of the same object.
                LsSmartRules.Clear();
                LsSmartRules = null;
            }
            //check availablity of minimum space before accessing the logger, which needs to write log
            if (!cWin32APIs.IsMinDiskAvalaible())
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Error Reading Smart rules , disk space not available", false);
                return false;
            }

            cSerializer serializer = new cSerializer();
            // The deserializer fills the list through ref. True is returned whether or not a list
            // was produced, so callers test the list for null.
            serializer.DeserializeFromXML<SmartRule>(ref LsSmartRules, rulesFilePath);

            return true;
        }

        public bool LoadDefaultRules()
        {
            string defaultRulesFile = cGlobalSettings.GetDefaultSmartBackupRulesPath();
            if (!File.Exists(defaultRulesFile))
            {
                // When the default rules file is absent, it is written to the install folder first
                // so the load below has a file to read.
                SBRulesDefault.SBWriteRulesInAppInstallFolder();
            }
            return LoadRules(defaultRulesFile, ref LsSmartRuleDefault);
        }

        public bool LoadUserRulesFromFile()
        {
            return LoadRules(cGlobalSettings.GetUserSmartBackupRulesPath(), ref LsSmartRuleUser);
        }

        public void SaveUserRules()
        {
            cSerializer serializer = new cSerializer();
            // Overwrites the user rules file with the current in-memory list.
            serializer.SerializeToXML<SmartRule>(LsSmartRuleUser, cGlobalSettings.GetUserSmartBackupRulesPath());          
        }

        public void ResetSmartBackupUserRules()
        {
            //user updated smart scan rules will be overwritten with the default rules

            LoadDefaultRules();
            if (LsSmartRuleUser != null)
            {
                LsSmartRuleUser.Clear();
                LsSmartRuleUser = null;
            }

            // Builds the user list as a copy of the defaults. Nothing is saved and no pattern is
            // rebuilt; SaveUserRules and GenerateRegEx are separate calls.
            LsSmartRuleUser = new List<SmartRule>();
            LsSmartRuleUser = LsSmartRuleUser.Union(LsSmartRuleDefault).ToList();
        }               
    }
}

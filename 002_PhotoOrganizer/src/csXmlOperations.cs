/*
 * Persists the app's data as XML files. OrganizeDetails, OrganizedFolders and the organize
 * settings go through one shared cSerializer, which Init creates lazily. The scan-path file is
 * edited directly with LINQ to XML as a root element holding Path and Import_Path entries. Every
 * public method catches its own exceptions and logs them through cGlobalSettings.oLogger. Callers
 * therefore learn of a failure only through a null, false, unchanged or default result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;

using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace PhotoOrganizer
{
    /// <summary>
    /// class encapsulating serialization functions used by this app
    /// </summary>
    public class csXmlOperations
    {

        /// <summary>
        /// Shared by all serializer-based methods. Those that do not call Init themselves rely on
        /// an earlier call having created it.
        /// </summary>
        static cSerializer oSerializer;

        /// <summary>
        /// Creates the serializer only once, so repeated calls are harmless.
        /// </summary>
        public static void Init()
        {
            if (oSerializer == null)
            {
                oSerializer = new cSerializer();
            }
        }

        #region "Get from XML methods"

        /// <summary>
        /// If the file does not exist, this returns without logging, and the caller cannot tell a
        /// missing file from a failed read.
        /// </summary>
        public static void GetPhotoDetailfromXML(string XMLFilePath, ref OrganizeDetails orgDetails)
        {

            // The ref result is cleared first, so it is null on every path that does not read the
            // file, including the early return and the catch.
            orgDetails = null;
            try
            {
                if (File.Exists(XMLFilePath) == false)
                {
                    return;
                }

                Init();
                // The serializer fills the ref argument, which is handed straight back to the
                // caller.
                oSerializer.DeserializeFromXML<OrganizeDetails>(ref orgDetails, XMLFilePath);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("csXMlOperations.GetPhotoDetailFromXML", ex, false);
            }
        }

        #endregion

        #region "Save to XML methods"

        /// <summary>
        /// Replaces sFileName with a fresh empty file and then serializes oOrgDetails into it. The
        /// file is left hidden afterwards. An existing file that another handle holds open is
        /// skipped, and no data is written. If serialization throws, the step that re-hides the
        /// file is never reached, so the file stays visible.
        /// </summary>
        public static void SaveOrganizeDetailsToXML(OrganizeDetails oOrgDetails, string sFileName)
        {

            FileInfo fileInfo = null;
            try
            {
                if (File.Exists(sFileName) == false)
                {
                    // File.Create returns an open stream. Closing it at once releases the handle
                    // so that the serializer can open the file.
                    File.Create(sFileName).Close();
                    fileInfo = new FileInfo(sFileName);
                }
                else
                {
                    fileInfo = new FileInfo(sFileName);
                    // An existing file is only replaced when it can be opened exclusively. This
                    // avoids deleting a file that is still in use.
                    if (IsFileLocked(fileInfo) == false)
                    {
                        // Delete-then-create leaves an empty file, so no earlier content survives
                        // a shorter write.
                        File.Delete(sFileName);
                        File.Create(sFileName).Close();
                    }
                    else
                    {
                        // Skip this file
                        return;
                    }
                }

                // Remove hidden so we can write to the file
                fileInfo.Attributes &= ~FileAttributes.Hidden;

                oSerializer.SerializeToXML<OrganizeDetails>(oOrgDetails, sFileName);

                // Sets the Hidden bit again without touching the other attributes.
                fileInfo.Attributes |= FileAttributes.Hidden;
               
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException
                    ("csXmlOperations.SaveOrganizeDetailsToXML", ex, false);
            }
            finally {
                if (fileInfo != null)
                {
                    fileInfo = null;
                }
            
            }
        }

        /// <summary>
        /// Tries to open the file for reading with FileShare.None. This fails when any other handle
        /// is open. Any IOException, including file-not-found, counts as locked, and the exception
        /// is logged. Other exception types are not caught here and go back to the caller.
        /// </summary>
        protected static bool IsFileLocked(FileInfo file)
        {
            try
            {
                // The using block closes the probe stream before the method returns, so the check
                // itself leaves no lock behind.
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                {
                   return false;
                    
                }
                
            }
            catch (IOException ex)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("csXMlOperations.IsFileLocked", ex, false);
                return true;
            }
           
        }

        #endregion



        #region "Organized Folders XML Methods"


        /// <summary>
        /// Same pattern as GetPhotoDetailfromXML. The ref result is null when the file is missing
        /// or reading fails.
        /// </summary>
        public static void GetOrganizedFoldersfromXML(string XMLFilePath, ref OrganizedFolders orgDetails)
        {

            orgDetails = null;
           
            try
            {
                if (File.Exists(XMLFilePath) == false)
                {
                    return;
                }

                Init();
                oSerializer.DeserializeFromXML<OrganizedFolders>(ref orgDetails, XMLFilePath);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("csXMlOperations.GetOrganizedFoldersfromXML", ex, false);
            }
        }

        /// <summary>
        /// Always deletes and recreates the file before serializing. Unlike
        /// SaveOrganizeDetailsToXML, it has no lock check and does not change the Hidden attribute.
        /// </summary>
        public static void SaveOrganizedFoldersToXML(OrganizedFolders oOrgFolders, string sFileName)
        {
            FileInfo fileInfo = null;
            try
            {
                if (File.Exists(sFileName) == false)
                {
                    File.Create(sFileName).Close();                    
                }
                else
                {
                    //Delete existing file for reorganizing gallery.
                    File.Delete(sFileName);
                    File.Create(sFileName).Close();

                }                

                fileInfo = new FileInfo(sFileName);

                oSerializer.SerializeToXML<OrganizedFolders>(oOrgFolders, sFileName);
                
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException
                    ("csXmlOperations.SaveOrganizedFoldersToXML", ex, false);
            }
            finally
            {
                if (fileInfo != null)
                {
                    fileInfo = null;
                }

            }
        }

        #endregion //"Organized Folders XML Methods"



    #region "OLD XML Serializer methods"
        /// <summary>
        /// Creates the scan-path file with an empty root when it is missing. Returns true when the
        /// file already exists or was created. Failures are swallowed without being logged, and
        /// then the method returns false.
        /// </summary>
        public static bool createXmLDocument()
        {
            bool creationSuccessfull = false;
            try
            {
                if (!File.Exists(PhotoOrganizerCore.cGlobalSettings.xmlFilePath))
                {
                    // If the select Element does not exist, create it.
                    var xDoc = new System.Xml.Linq.XElement("Import_Path",
                             null
                          );

                    xDoc.Save(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);

                }

                creationSuccessfull = true;
            }
            catch
            {
            }
            

            return creationSuccessfull;
        }

        /// <summary>
        /// Builds the default organize settings, writes them to xmlOrganizeSettings and returns
        /// true when the write succeeds. The ref argument is replaced before the try block. The
        /// caller therefore gets a new object even when the method returns false, possibly only
        /// partly filled.
        /// </summary>
        public static bool createSettingsXmLDocument(ref ClassDictionary.cOrganizeSettings oOrganizeSettings)
        {
            bool creationSuccessfull = false;
            oOrganizeSettings = new ClassDictionary.cOrganizeSettings();
            try
            {
                Init();

                // By default, photos go under the user's Pictures folder. The subfolder pattern is
                // stored as the Description text of the enum member, which enumValueOf can map
                // back to the member.
                oOrganizeSettings.Folder = new ClassDictionary.cFolder()
                {
                    Destination = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),

                    SubFolder = new ClassDictionary.cSubfolder()
                    {
                        UserInput = cEnums.eDateFormat.YEAR_FOLDER_MONTH_FOLDER_DAY_FOLDER.stringValueOfDescAttr()
                    }
                };

                // The file-name pattern is likewise stored as Description text, together with a
                // prefix, a digit count of 4 and a start number of 1.
                oOrganizeSettings.FileName = new ClassDictionary.cFilename()
                {

                    FileNameType = new ClassDictionary.cFileNameType() {
                         UserInput = cEnums.eFileNameFormat.REMOVE_START_OF_WORD_Using_SPACE.stringValueOfDescAttr(),
                    },

                    FilePrefix = "selfie",          // the wizard refuses a prefix that starts with - _ or ~
                    Digit = 4,
                    Start = 1
                };

                // Each of the six options in all three custom folders and all three custom files
                // starts at OptionNumber -1.
                oOrganizeSettings.CustomFolder1 = new ClassDictionary.cCustomFolder()
                {
                    Option1 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option2 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option3 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option4 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option5 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option6 = new ClassDictionary.cOption() { OptionNumber = -1 }

                };

                oOrganizeSettings.CustomFolder2 = new ClassDictionary.cCustomFolder()
                {
                    Option1 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option2 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option3 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option4 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option5 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option6 = new ClassDictionary.cOption() { OptionNumber = -1 }
                };

                oOrganizeSettings.CustomFolder3 = new ClassDictionary.cCustomFolder()
                {
                    Option1 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option2 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option3 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option4 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option5 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option6 = new ClassDictionary.cOption() { OptionNumber = -1 }
                };

                oOrganizeSettings.CustomFile1 = new ClassDictionary.cCustomFile()
                {
                    Option1 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option2 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option3 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option4 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option5 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option6 = new ClassDictionary.cOption() { OptionNumber = -1 }

                };

                oOrganizeSettings.CustomFile2 = new ClassDictionary.cCustomFile()
                {
                    Option1 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option2 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option3 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option4 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option5 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option6 = new ClassDictionary.cOption() { OptionNumber = -1 }
                };

                oOrganizeSettings.CustomFile3 = new ClassDictionary.cCustomFile()
                {
                    Option1 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option2 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option3 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option4 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option5 = new ClassDictionary.cOption() { OptionNumber = -1 },
                    Option6 = new ClassDictionary.cOption() { OptionNumber = -1 }
                };

                oOrganizeSettings.IsMovePhotos = false;
                oOrganizeSettings.IsDeleteDuplicates = false;
                oOrganizeSettings.IsSystemScan = true;
                oOrganizeSettings.IsDeleteReverted = false;
                oOrganizeSettings.MinFileSize = 20480;
                oOrganizeSettings.ExcludedFileNames = "";
                oOrganizeSettings.IsAutoStartBackup = false;
                oOrganizeSettings.IsConfirmDelete = true;

                // Overwrites the settings file with these defaults.
                oSerializer.SerializeToXML<ClassDictionary.cOrganizeSettings>(oOrganizeSettings, PhotoOrganizerCore.cGlobalSettings.xmlOrganizeSettings);

                creationSuccessfull = true;

            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("csXMlOperations.createSettingsXMLDocument", ex, false);
            }


            return creationSuccessfull;
        }

        
        /// <summary>
        /// Reads the whole settings file as text and deserializes it with the static
        /// cSerializer.DeSerializeObject. When the file is missing, File.ReadAllText throws. The
        /// exception is logged, and the caller keeps the blank cOrganizeSettings assigned just
        /// below.
        /// </summary>
        public static void LoadSettingsFromXML(ref ClassDictionary.cOrganizeSettings oOrganizeSettings)
        {
            System.Xml.Linq.XDocument loadedData = null;

            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> Settings = null;
         

            oOrganizeSettings = new ClassDictionary.cOrganizeSettings();
            try
            {
                Init();

                oOrganizeSettings = cSerializer.DeSerializeObject<ClassDictionary.cOrganizeSettings>(File.ReadAllText(PhotoOrganizerCore.cGlobalSettings.xmlOrganizeSettings));
                

            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(
                    "csXMlOperations.LoadSettingsFromXML", ex, false);
            }
            finally
            {
                if (loadedData != null)
                    loadedData = null;

                if (Settings != null)
                    Settings = null;

            }             
        }

        /// <summary>
        /// Serializes the given settings over the settings file. A failure is only logged.
        /// </summary>
        public static void UpdateSettingsInXML(ClassDictionary.cOrganizeSettings oOrganizeSettings)
        {
            System.Xml.Linq.XDocument loadedData = null;

            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> Settings = null;


            try
            {
                oSerializer.SerializeToXML<ClassDictionary.cOrganizeSettings>(oOrganizeSettings, PhotoOrganizerCore.cGlobalSettings.xmlOrganizeSettings);

            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(
                     "csXMlOperations.UpdateSettingsInXML", ex, false);
            }
            finally
            {
                if (loadedData != null)
                    loadedData = null;

                if (Settings != null)
                    Settings = null;

            }
        }

        /// <summary>
        /// Appends a Path entry with Selected, Imported, Type and Url children, then saves. If the
        /// file is missing, it is created first. Duplicate Url values are not checked, so the same
        /// path can be added more than once.
        /// </summary>
        public static void addXmlElement(bool isSelected, bool isImported
            , string pathSelected, cEnums.ePathType pathType)
        {
            System.Xml.Linq.XElement xDoc = null;

            try
            {
                if (!File.Exists(PhotoOrganizerCore.cGlobalSettings.xmlFilePath))
                {
                    // The return value is ignored. If creation failed, the Load below throws and
                    // the catch logs it.
                    createXmLDocument();
                }
                // Loading as an XElement gives the root itself, so Add appends a direct child of
                // the root.
                xDoc = System.Xml.Linq.XElement.Load(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);
                // Add an Path element.
                xDoc.Add(new System.Xml.Linq.XElement("Path",
                            new object[] {
                new System.Xml.Linq.XElement("Selected", isSelected),
                new System.Xml.Linq.XElement("Imported", isImported),
                new System.Xml.Linq.XElement("Type", pathType),
                new System.Xml.Linq.XElement("Url", pathSelected) }
                        )
                        );

                xDoc.Save(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);


            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("csXMlOperations.addXMLElement", ex, false);
            }
            finally
            {
                xDoc = null;
            }
        }

        /// <summary>
        /// Appends the Path entries of the scan-path file to ScanPaths. The list is created when it
        /// is null, but existing items are not cleared. A missing file leaves the list unchanged.
        /// Only children named Path are read, so Import_Path entries are skipped, and the Type
        /// element is not read into the result.
        /// </summary>
        public static void LoadScanFolderFromXML(ref List<ClassDictionary.cScanPaths> ScanPaths)
        {
            System.Xml.Linq.XDocument loadedData = null;

            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> Paths = null;

            try
            {
                if (ScanPaths == null)
                {
                    ScanPaths = new List<ClassDictionary.cScanPaths>();
                }

                if (File.Exists(PhotoOrganizerCore.cGlobalSettings.xmlFilePath))
                {
                    loadedData = System.Xml.Linq.XDocument.Load(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);
                    // ElementAt(0) is the document's root element, so this iterates the root's
                    // direct children.
                    Paths = loadedData.Elements().ElementAt(0).Elements();
                    // loop through the elements of the element named Path.
                    foreach (System.Xml.Linq.XElement Path in Paths)
                    {
                        if (Path.Name == "Path")
                        {
                            ClassDictionary.cScanPaths ScanPath = new ClassDictionary.cScanPaths();

                            // Only text exactly equal to bool.TrueString counts as true; any other
                            // text reads as false. A Path entry without a Selected, Imported or
                            // Url child throws, and entries added before it stay in the list.
                            ScanPath.isSelected = Path.Element("Selected").Value.ToString().Equals(bool.TrueString) ? true : false;
                            ScanPath.isImported = Path.Element("Imported").Value.ToString().Equals(bool.TrueString) ? true : false;

                            ScanPath.strPath = Path.Element("Url").Value.ToString();


                            ScanPaths.Add(ScanPath);
                        }
                    }



                }

            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(
                    "csXMlOperations.LoadScanFolderFromXML", ex, false);
            }
            finally
            {
                if (loadedData != null)
                    loadedData = null;

                if (Paths != null)
                    Paths = null;

            }
        }

        /// <summary>
        /// Appends an Import_Path entry holding Selected, Type and Url, but no Imported child.
        /// Creates the file first if it is missing. LoadScanFolderFromXML does not read these
        /// entries.
        /// </summary>
        public static void addLastImportXmlElement(bool isSelected
         , string pathSelected, cEnums.ePathType pathType)
        {
            System.Xml.Linq.XElement xDoc = null;

            try
            {
                if (!File.Exists(PhotoOrganizerCore.cGlobalSettings.xmlFilePath))
                {
                    createXmLDocument();
                }

                xDoc = System.Xml.Linq.XElement.Load(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);
                // Add an Path element.
                xDoc.Add(new System.Xml.Linq.XElement("Import_Path",
                            new object[] {
                        new System.Xml.Linq.XElement("Selected", isSelected),
                        new System.Xml.Linq.XElement("Type", pathType),
                        new System.Xml.Linq.XElement("Url", pathSelected)                     
                                }
                        )
                        
                        );

                xDoc.Save(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);


            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("csXMlOperations.addXMLElement", ex, false);
            }
            finally
            {
                xDoc = null;
            }
        }

        /// <summary>
        /// Removes the first root child whose Url text equals pathSelected exactly, whether it is a
        /// Path or an Import_Path entry. The file is saved even when nothing matched. A missing
        /// file makes Load throw, and the exception is logged.
        /// </summary>
        public static void removeXmlElement(string pathSelected)
        {
            System.Xml.Linq.XDocument loadedData = null;

            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> Paths = null;

           

            try
            {
                loadedData = System.Xml.Linq.XDocument.Load(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);
                Paths = loadedData.Elements().ElementAt(0).Elements();

                foreach (System.Xml.Linq.XElement Path in Paths)
                {
                    // A child without a Url element throws here and aborts the whole removal,
                    // including the save.
                    if (Path.Element("Url").Value == pathSelected)
                    {
                        Path.Remove();
                        // Leaving the loop right after Remove means the enumeration never steps on
                        // from a node that is no longer in the tree.
                        break;
                    }
                }

                // Save the file.
                loadedData.Save(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);
            }

            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(
                                   "csXmlOperations.removeXMLElement", ex, false);
            }
            finally
            {
                if (loadedData != null)
                    loadedData = null;

                if (Paths != null)
                    Paths = null;

            }
        }

        /// <summary>
        /// Works in two modes. When alterImport is true, every entry that has an Imported child is
        /// set to True, and pathSelected and isSelected are ignored. Otherwise only the first entry
        /// whose Url matches gets its Selected value set.
        /// </summary>
        public static void alterXmlElement(string pathSelected, bool isSelected
            , bool alterImport=false)
        {
            System.Xml.Linq.XDocument loadedData = null;

            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> Paths = null;


            try
            {
                loadedData = System.Xml.Linq.XDocument.Load(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);
                Paths = loadedData.Elements().ElementAt(0).Elements();

                foreach (System.Xml.Linq.XElement Path in Paths)
                {
                    if (alterImport == true)
                    {
                        // Every child of the root is visited here. One without an Imported
                        // element, such as an Import_Path entry, is skipped.
                        if (Path.Element("Imported") != null)
                            Path.Element("Imported").Value = Convert.ToString(true);
                    }
                    else if (Path.Element("Url").Value == pathSelected)
                    {

                        // Convert.ToString of a bool gives True or False. This matches the
                        // bool.TrueString comparison in LoadScanFolderFromXML.
                        Path.Element("Selected").Value = Convert.ToString(isSelected);
                        break;

                    }
                }

                // Save the file.
                loadedData.Save(PhotoOrganizerCore.cGlobalSettings.xmlFilePath);
            }

            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(
                                   "csXmlOperations.alterXmlElement", ex, false);
            }
            finally
            {
                if (loadedData != null)
                    loadedData = null;

                if (Paths != null)
                    Paths = null;

            }
        }
        #endregion



    }
}

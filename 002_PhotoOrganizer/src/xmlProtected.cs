/*
 * Keeps the list of protected folders in the XML file at xmlProtectedFoldersPath. The file has a
 * Protected_Folders root with Folder entries, each holding a Path and an Include_Sub_Folders
 * value. addXmlElement and removeXmlElement edit the file directly. xmlToList copies it into the
 * shared dictionary cGlobalSettings.listProtectedFolders, keyed by path. Because xmlToList skips
 * reloading while the dictionary has entries, file edits made after a load do not reach the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data.SQLite;

namespace PhotoOrganizer
{
    public class xmlProtected
    {


        /// <summary>
        /// Creates the file with an empty Protected_Folders root when it is missing. Returns true
        /// if the file exists or was created, and false after logging a failure.
        /// </summary>
        public static bool createXmLDocumet()
        {
            bool creationSuccessfull = false;
            try
            {
                if (!File.Exists(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath))
                {
                    // If the select Element does not exist, create it.
                    var xDoc = new System.Xml.Linq.XElement("Protected_Folders",
                             null
                          );

                    xDoc.Save(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);

                }

                creationSuccessfull = true;
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("xmlProtected.createXmLDocumet", ex, false);
            }


            return creationSuccessfull;
        }

        /// <summary>
        /// Appends a Folder entry and saves. Duplicate paths are not checked; xmlToList keeps the
        /// last entry for a repeated path.
        /// </summary>
        public static void addXmlElement(string protectedPath, int includeSubFolders)
        {
            System.Xml.Linq.XElement xDoc = null;

            try
            {
                if (!File.Exists(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath))
                {
                    createXmLDocumet();
                }
                xDoc = System.Xml.Linq.XElement.Load(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);          
               

                // includeSubFolders is stored as its decimal text, which xmlToList parses back.
                xDoc.Add(new System.Xml.Linq.XElement("Folder",
                             new object[] {
                new System.Xml.Linq.XElement("Path", protectedPath),
                new System.Xml.Linq.XElement("Include_Sub_Folders", includeSubFolders)
                         }
                        )
                );

                xDoc.Save(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);


            }
            catch(Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("xmlProtected.addXMLElementList", ex, false);
            }
            finally
            {
                xDoc = null;      
            }
        }

        /// <summary>
        /// Removes the first entry whose Path text equals pathSelected exactly, then saves. The
        /// file is rewritten even when nothing matched. An entry without a Path child throws, and
        /// the exception is logged.
        /// </summary>
        public static void removeXmlElement(string pathSelected)
        {
            System.Xml.Linq.XDocument loadedData = null;

            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> Paths = null;

            
            try
            {
                loadedData = System.Xml.Linq.XDocument.Load(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);
                Paths = loadedData.Elements().ElementAt(0).Elements();

                foreach (System.Xml.Linq.XElement Path in Paths)
                {
                    if (Path.Element("Path").Value == pathSelected)
                    {
                        Path.Remove();
                        break;
                    }
                }

                // Save the file.
                loadedData.Save(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);
            }

            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(
                          "xmlProtected.removeXMLElement", ex, false);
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
        /// Loads the protected folders only when the dictionary is null or empty. A non-empty
        /// dictionary is returned untouched, while an empty one is rebuilt on every call. A
        /// repeated path keeps the value of its last entry, because the indexer overwrites it.
        /// </summary>
        public static void xmlToList()
        {
            System.Xml.Linq.XDocument loadedData = null;

            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> Paths = null;
            
            try
            {
                if (PhotoOrganizerCore.cGlobalSettings.listProtectedFolders != null
                    && PhotoOrganizerCore.cGlobalSettings.listProtectedFolders.Count > 0)
                {
                    return;
                }

                // The dictionary is replaced before the file is read. If reading fails partway, it
                // holds the entries added so far, and a missing file leaves it empty.
                PhotoOrganizerCore.cGlobalSettings.listProtectedFolders = new Dictionary<string, int>();

                if (File.Exists(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath))
                {
                    loadedData = System.Xml.Linq.XDocument.Load(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);
                    Paths = loadedData.Elements().ElementAt(0).Elements();
                
                    foreach (System.Xml.Linq.XElement Path in Paths)
                    {                   


                        string path = Path.Element("Path").Value;
                        int includeSubFolders;

                        // Text that is not an integer falls back to 1. For example, "2" is stored
                        // as 2 and "yes" is stored as 1. A Folder entry without an
                        // Include_Sub_Folders child throws instead, which ends the load.
                        if (!Int32.TryParse(Path.Element("Include_Sub_Folders").Value, out includeSubFolders))
                        {
                            // Conversion failed, handle accordingly
                            includeSubFolders = 1;
                        }
                            

                        // Add to list:
                        PhotoOrganizerCore.cGlobalSettings.listProtectedFolders[path] = includeSubFolders;
                    }
                }

            }
      
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(
                    "xmlProtected.ProtectFolderXMLtoList", ex, false);
            }
            finally
            {
                if (loadedData != null)
                    loadedData = null;

                if (Paths != null)
                    Paths = null;

            }
        }




    }




}

/*
 * Builds WinForms TreeNode trees of folders that hold organized photos, each node tagged with a
 * cOptionsTree whose NodeInfoObject is a csFolderNodeInfo holding the folder path.
 * CreateTreeForMyComputer resets the shared id counter and the ignore rules, creates the root with
 * NodeId 6, then calls addChildNodes for each organized path; addChildNodes derives relative
 * folder paths from cGlobal.listImageFileInfo and RecursivelyAddNodes turns them into nested
 * nodes. GetListFolders walks a built tree back into a flat list of paths. createAllDirectories
 * and createRootFolder build nodes instead by scanning the disk for the organizer XML file.
 */
using PhotoOrganizerCore;
using QuareRel.Engine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace PhotoOrganizer
{
    internal class cFunctionalities
    {
        /// <summary>
        /// Shared id counter: every folder node takes ++folderID, so after CreateTreeForMyComputer
        /// resets it the first folder gets 10001, well clear of the root id 6.
        /// </summary>
        private static int folderID = 10000;
        /// <summary>
        /// Created lazily by RefreshRegEx and used by createAllDirectories, so RefreshRegEx must
        /// have run before that method filters folders.
        /// </summary>
        private static IgnoreRules objRegex = null;
        private static int headerId = 2;
        /// <summary>
        /// The IgnoreRules instance is built once and reused, but GenerateRegEx runs on every call,
        /// the first included.
        /// </summary>
        public static void RefreshRegEx()
        {
            if (objRegex == null)
                objRegex = new IgnoreRules();
            objRegex.GenerateRegEx();
        }
        /// <summary>
        /// Exceptions are logged, and whatever tree was built up to that point is returned, or null
        /// if the root node itself was never created.
        /// </summary>
        public static TreeNode CreateTreeForMyComputer()
        {
            // Resetting here makes folder ids start again from 10001 on every rebuild instead of
            // growing across rebuilds.
            folderID = 10000;
            RefreshRegEx();
            TreeNode objTreeNodes = null;
            try
            {
                // Every folder node below records ParentNode = 6, which is this root's NodeId.
                objTreeNodes = new TreeNode(cResourceManager.LoadString("FrmFilterUserControl059"))
                {
                    Tag = new cOptionsTree
                    {
                        NodeId = 6,
                        NodeText = cResourceManager.LoadString("FrmFilterUserControl059"),
                        NodeType = cEnums.eNodeType.Shared,
                        ParentNode = 0,
                        ImageIndex = 12,
                        IsExpand = false
                    }
                };

                // All() stops at the first path that returns false, so the lambda always returns
                // true and a missing organized folder is skipped on its own.
                cGlobal.listOrganizedPath.All(p =>
                {
                    if (Directory.Exists(p))
                    {
                        addChildNodes(objTreeNodes, p, false);
                        return true;
                    }
                    return true;
                });

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("CreateTreeForMyComputer()//cFunctionalities.cs", ex, false);
            }
            return objTreeNodes;
        }

        /// <summary>
        /// CreateTreeForMyComputer passes clearTree = false, so each organized path adds one more
        /// sibling under the root instead of replacing the earlier ones.
        /// </summary>
        public static void addChildNodes(TreeNode parentNode, string subParentPath, bool clearTree = true)
        {
            // The folders under the organized path that hold organized photos, parents before
            // children, hang under one node named after that path.
            if (clearTree)
                parentNode.Nodes.Clear();
            string rootPath = FileFunctions.RemoveEndBackSlash(subParentPath);
            // Example: rootPath "D:\Photos" and a photo folderPath "D:\Photos\2020\Trip" give
            // "2020\Trip"; a photo directly in "D:\Photos" fails the prefix test, which needs a
            // trailing separator. A null listImageFileInfo gives an empty list, so only the bare
            // root node is added.
            List<string> sortedFolders = (cGlobal.listImageFileInfo == null) ? new List<string>() : cGlobal.listImageFileInfo.Values
                .Select(x => x.folderPath).Where(x => x != null && x.StartsWith(rootPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                .Select(x => x.Substring(rootPath.Length + 1)).Distinct().OrderBy(x => x).ToList();
            RecursivelyAddNodes(parentNode, sortedFolders, Path.DirectorySeparatorChar, rootPath);
        }

        /// <summary>
        /// The root node is named after the last segment of rootPath. For each relative path, each
        /// segment whose folder exists on disk is found or created under the previous node, keyed
        /// by the accumulated relative path.
        /// </summary>
        public static void RecursivelyAddNodes(TreeNode parentNode, IEnumerable<string> sortedFolders, char sep, string rootPath)
        {
            // "D:\Photos" gives the display text "Photos" plus ExtraSpace, while NodeText keeps
            // the bare name.
            TreeNode rootNode = new TreeNode(rootPath.Split(sep).LastOrDefault() + cOptionsTree.ExtraSpace) { Tag = new cOptionsTree { NodeId = ++folderID, NodeText = rootPath.Split(sep).LastOrDefault(), ParentNode = 6, NodeType = cEnums.eNodeType.Shared, ImageIndex = 13, NodeInfoObject = new csFolderNodeInfo { folderPath = rootPath.Trim(), lastModifiedDate = DateTime.MaxValue } } };
            // first create a root
            TreeNode currentNode = rootNode;

            // then create the rest of structure
            TreeNode previousNode = null;
            foreach (string strSeg in sortedFolders)
            {
                // A relative path whose folder no longer exists on disk is skipped whole.
                if (Directory.Exists(Path.Combine(rootPath, strSeg)))
                {
                    string accumulatingString = string.Empty;
                    // Reset for each path, so its first segment attaches directly under the root
                    // node.
                    previousNode = null;
                    foreach (string seg in strSeg.Split(sep))
                    {
                        // For "2020\Trip" the key grows "2020\" then "2020\Trip\". Segments lose
                        // trailing spaces, and every key ends with the separator.
                        accumulatingString = accumulatingString + seg.TrimEnd() + sep;

                        // A segment whose folder is missing gets no node, and the next segment
                        // attaches to the last node that did exist.
                        if (Directory.Exists(Path.Combine(rootPath, accumulatingString)))
                        {
                            // Find with searchAllChildren true matches node Names anywhere below
                            // the root. Keys are full relative paths, so two folders named "Trip"
                            // under different parents never match each other.
                            TreeNode[] sameSegments = currentNode.Nodes.Find(accumulatingString, true);
                            if (sameSegments.Length == 0)
                            // no such segment yet -- create one
                            {
                                if (previousNode == null)
                                {
                                    // Add(key, text) stores the accumulated path as the node's
                                    // Name, which is what Find compares against.
                                    previousNode = currentNode.Nodes.Add(accumulatingString, seg + cOptionsTree.ExtraSpace);
                                }
                                else
                                {
                                    previousNode = previousNode.Nodes.Add(accumulatingString, seg + cOptionsTree.ExtraSpace);
                                }
                                // folderPath keeps the trailing separator from accumulatingString;
                                // GetListFolders strips it again when it reads the tree.
                                previousNode.Tag = new cOptionsTree { NodeId = ++folderID, NodeText = seg, ParentNode = 6, NodeType = cEnums.eNodeType.Shared, ImageIndex = 13, NodeInfoObject = new csFolderNodeInfo { folderPath = Path.Combine(rootPath, accumulatingString), lastModifiedDate = DateTime.MaxValue } };
                            }
                            else
                            // already exists -- reuse it as the new parent
                            {
                                previousNode = sameSegments[0];
                            }
                        }
                    }
                }
            }

            // finally add the structure to our existing tree
            parentNode.Nodes.Add(rootNode);
        }
        /// <summary>
        /// Collects the paths of all folders in the tree into a list.
        /// </summary>
        /// <param name="myTree"></param>
        /// <param name="listOrganizedPath"></param>
        public static void GetListFolders(TreeNode myTree, ref List<string> listOrganizedPath)
        {
            // Appends to the list without clearing it, in depth-first pre-order: each node, then
            // all its descendants. myTree's own path is not added, and every node below it must
            // carry a cOptionsTree with a csFolderNodeInfo, or the cast throws.
            foreach (TreeNode tn in myTree.Nodes)
            {
                // RemoveEndBackSlash turns "D:\Photos\2020\" from RecursivelyAddNodes back into
                // "D:\Photos\2020".
                string path = Convert.ToString(FileFunctions.RemoveEndBackSlash(((csFolderNodeInfo)((cOptionsTree)tn.Tag).NodeInfoObject).folderPath));
                listOrganizedPath.Add(path.Trim());
                GetSubFolders(ref listOrganizedPath, tn);
            }
        }
        /// <summary>
        /// This function is used to load all Sub folders
        /// </summary>
        /// <param name="listOrganizedPath"></param>
        /// <param name="mFolderNode"></param>
        private static void GetSubFolders(ref List<string> listOrganizedPath, TreeNode mFolderNode)
        {
            // Recursion depth equals the depth of the tree below mFolderNode.
            foreach (TreeNode tnChild in mFolderNode.Nodes)
            {
                string path = Convert.ToString(FileFunctions.RemoveEndBackSlash(((csFolderNodeInfo)((cOptionsTree)tnChild.Tag).NodeInfoObject).folderPath));
                listOrganizedPath.Add(path.Trim());
                GetSubFolders(ref listOrganizedPath, tnChild);
            }
        }

        /// <summary>
        /// Starts from allNodes, or else a new node for pathFolder. Each direct subfolder becomes a
        /// child if it is not excluded, has the organizer XML somewhere beneath it, is not hidden,
        /// records ParentString equal to parentPath, and is not ignored. With isSplitted the child
        /// is built recursively with the same parentPath; without it, only the first match is
        /// added, as a flat leaf. On an exception the error is logged and null is returned.
        /// </summary>
        private static TreeNode createAllDirectories(DirectoryInfo pathFolder, bool isSplitted = true, TreeNode allNodes = null, string parentPath = "")
        {
            try
            {
                TreeNode node = null;
                if (allNodes != null)
                {
                    node = allNodes;
                }
                else 
                {
                    // The date comes from the first file found anywhere below the folder, in
                    // whatever order GetFiles returns files.
                    string filePath = Directory.GetFiles(pathFolder.FullName, "*.*", SearchOption.AllDirectories).FirstOrDefault();
                    // A folder whose first file is not in the library gets its node all the same,
                    // dated DateTime.MaxValue.
                    DateTime lastModifiedDate = DateTime.MaxValue;
                    if (cGlobal.MediaFilePathToFileId.ContainsKey(filePath))
                    {
                        int fileID = cGlobal.MediaFilePathToFileId[filePath];
                        // A linear scan over the whole library, comparing FullPath with
                        // case-sensitive Equals.
                        var objImgInfo = cGlobal.listImageFileInfo.Where(p => p.Value.fileItem.FullPath.Equals(filePath)).FirstOrDefault();
                        lastModifiedDate = objImgInfo.Value.exifInfo.CaptureDate;
                    }
                    node = new TreeNode(pathFolder.Name) { Tag = new cOptionsTree { NodeId = ++folderID, NodeText = pathFolder.Name, ParentNode = 6, NodeType = cEnums.eNodeType.Shared, ImageIndex = 13, NodeInfoObject = new csFolderNodeInfo { folderPath = pathFolder.FullName, lastModifiedDate = lastModifiedDate } } };
                }
                foreach (var childFolder in pathFolder.GetDirectories())
                {
                    if (!csExcludedFolders.GetExcludedFolderList().Contains(childFolder.FullName) && Directory.GetFiles(childFolder.FullName, cGlobalSettings.xmlPhotoOrganizerFile, SearchOption.AllDirectories).Count() > 0)
                    {
                        // Parent is null only for a drive root; any other hidden subfolder is left
                        // out.
                        if (childFolder.Parent == null || (childFolder.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                        {
                            // Only the first organizer XML found beneath the child is read, and
                            // its ParentString decides the whole child.
                            string file = Directory.GetFiles(childFolder.FullName, cGlobalSettings.xmlPhotoOrganizerFile, SearchOption.AllDirectories).FirstOrDefault();
                            OrganizeDetails organizeInfo = null;
                            csXmlOperations.GetPhotoDetailfromXML(Path.Combine(Path.GetDirectoryName(file), cGlobalSettings.xmlPhotoOrganizerFile), ref organizeInfo);

                            if (organizeInfo.ParentString.Equals(parentPath)
                                    && !objRegex.IsDirectoryIgnored(childFolder.FullName)
                                )
                            {
                                TreeNode childNode = null;
                                if (isSplitted)
                                {
                                    // A child whose branch failed comes back null and is not
                                    // added below.
                                    childNode = createAllDirectories(childFolder, true, null, parentPath);
                                }
                                else
                                {
                                    childNode = createRootFolder(childFolder);
                                }
                                if (childNode != null)
                                {
                                    node.Nodes.Add(childNode);
                                }
                                // In flat mode the loop stops after the first matching child, so
                                // the node gets at most one child.
                                if (!isSplitted)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                return node;
            }
            catch (Exception ex) { cGlobalSettings.oLogger.WriteLogException("createAllDirectories()//cFunctionalities.cs", ex, false); }
            return null;
        }
        /// <summary>
        /// Produces a leaf with ImageIndex 12, the root's icon, instead of the 13 used for folder
        /// nodes, with no children and lastModifiedDate = DateTime.MaxValue.
        /// </summary>
        private static TreeNode createRootFolder(DirectoryInfo childFolder)
        {
            TreeNode rootNode = new TreeNode(childFolder.Name)
            {
                Tag = new cOptionsTree
                {
                    NodeId = ++folderID,
                    NodeText = childFolder.Name,
                    ParentNode = 6,
                    NodeType = cEnums.eNodeType.Shared,
                    ImageIndex = 12,
                    NodeInfoObject = new csFolderNodeInfo { folderPath = childFolder.FullName, lastModifiedDate = DateTime.MaxValue }
                }
            };
            return rootNode;
        }
    }
}

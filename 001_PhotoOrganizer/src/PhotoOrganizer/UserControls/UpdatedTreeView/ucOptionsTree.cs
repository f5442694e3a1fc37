using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using photo.ClassDictionary;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using QuareRel.Engine;

namespace PhotoOrganizer.UserControls.UpdatedTreeView
{
    /// <summary>
    /// The options tree on the left of the main window: the moments (year, month, day of the date
    /// taken), the albums and the organized folders. Each node's Tag is a cOptionsTree; the primary
    /// nodes come from the OptionsTree table, and selecting a node loads its photos into the result
    /// view.
    /// </summary>
    public partial class ucOptionsTree : UserControl
    {
        #region Variables

        /// <summary>
        /// Node ids of the primary nodes the other files look up: 8 the moments (all photos), 4 the
        /// albums, 6 the organized folders (cFunctionalities.CreateTreeForMyComputer).
        /// </summary>
        public const int MOMENTS_NODE_ID = (int)cEnums.eNodeText.AllImages;
        public const int ALBUMS_NODE_ID = 4;
        public const int FOLDERS_NODE_ID = 6;

        /// <summary>
        /// Node ids of the favourites, the duplicates and the last import; each opens its view
        /// through frmMainForm.LoadPhotosForView with its progress type.
        /// </summary>
        public const int FAVOURITES_NODE_ID = 3;
        public const int DUPLICATES_NODE_ID = 5;
        public const int LAST_IMPORT_NODE_ID = 7;

        /// <summary>
        /// Ids of the year, month, day and album nodes start here, above the primary ids.
        /// </summary>
        private int iNodeId = 1000;

        /// <summary>
        /// While set, selecting a node also expands it; ucAddPhotosToAlbum sets it around its own
        /// selection of a new album node.
        /// </summary>
        public bool allowExpandCollapse = false;

        /// <summary>
        /// Set while the create-album icon of the albums node is in use, so the next selection
        /// does not reload the view.
        /// </summary>
        public bool CreateAlbumIconClicked = false;

        #endregion

        public ucOptionsTree()
        {
            InitializeComponent();
            tsmiCreateAlbum.Text = cResourceManager.LoadString("CreateAlbum");
        }

        #region Functions

        /// <summary>
        /// Builds the primary nodes. With bLoadFromDB the node list is read again from the
        /// OptionsTree table of the media database; otherwise the nodes already in
        /// cGlobal.listOptionsTree are used. The children are added by CreateDateTakenTreeNodes,
        /// CreateFolderNodes and CreateAlbumTreeNodes.
        /// </summary>
        public void InitLoad(bool bLoadFromDB)
        {
            try
            {
                if (bLoadFromDB && cGlobal.sqliteLogger != null)
                {
                    cGlobalSettings.listOptionsTree.Clear();
                    cGlobal.sqliteLogger.LoadSqliteToOptionsTreeList();
                    cGlobal.listOptionsTree = cGlobalSettings.listOptionsTree.Where(x => x.ParentNode == 0).ToList();
                }
                if (cGlobal.listOptionsTree.Count == 0)
                {
                    cGlobal.listOptionsTree.Add(new cOptionsTree { NodeId = MOMENTS_NODE_ID, NodeText = cResourceManager.LoadString("cArray_All_Photos"), NodeType = cEnums.eNodeType.ePrimaryTreeNode, ParentNode = 0 });
                    cGlobal.listOptionsTree.Add(new cOptionsTree { NodeId = LAST_IMPORT_NODE_ID, NodeText = cResourceManager.LoadString("cArray_Last_Import"), NodeType = cEnums.eNodeType.ePrimaryTreeNode, ParentNode = 0 });
                    cGlobal.listOptionsTree.Add(new cOptionsTree { NodeId = FAVOURITES_NODE_ID, NodeText = cResourceManager.LoadString("cArray_Favourites"), NodeType = cEnums.eNodeType.ePrimaryTreeNode, ParentNode = 0 });
                    cGlobal.listOptionsTree.Add(new cOptionsTree { NodeId = DUPLICATES_NODE_ID, NodeText = cResourceManager.LoadString("cArray_Duplicates"), NodeType = cEnums.eNodeType.ePrimaryTreeNode, ParentNode = 0 });
                    cGlobal.listOptionsTree.Add(new cOptionsTree { NodeId = ALBUMS_NODE_ID, NodeText = cResourceManager.LoadString("cMediaFormatConvert_Albums"), NodeType = cEnums.eNodeType.ePrimaryTreeNode, ParentNode = 0 });
                    cGlobal.listOptionsTree.Add(new cOptionsTree { NodeId = FOLDERS_NODE_ID, NodeText = cResourceManager.LoadString("FrmFilterUserControl059"), NodeType = cEnums.eNodeType.Shared, ParentNode = 0, ImageIndex = 12 });
                }

                treeView.BeginUpdate();
                // Mono's Clear removes the nodes one by one and selects the next each time, which
                // would load every primary node's view (the duplicates' comparison too).
                treeView.SelectedNode = null;
                treeView.Nodes.Clear();
                foreach (cOptionsTree oNode in cGlobal.listOptionsTree.Where(x => x.ParentNode == 0))
                {
                    treeView.Nodes.Add(new TreeNode(oNode.NodeText) { Tag = oNode, ImageIndex = oNode.ImageIndex, SelectedImageIndex = oNode.ImageIndex });
                }
                if (cGlobal.ListDatetakenNodes != null)
                {
                    cGlobal.ListDatetakenNodes.Clear();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucOptionsTree.InitLoad()", ex, false);
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Primary node of the given id, or null while the tree is not built.
        /// </summary>
        private TreeNode GetPrimaryNode(int nodeId)
        {
            return treeView.Nodes.Cast<TreeNode>().Where(p => ((cOptionsTree)p.Tag).NodeId == nodeId).FirstOrDefault();
        }

        /// <summary>
        /// The date a photo sits under in the moments: the date taken, or the file's last write
        /// time when the photo has none.
        /// </summary>
        internal static DateTime GetMomentDate(cImageFileInfo oImageFileInfo)
        {
            if (oImageFileInfo.exifInfo == null || oImageFileInfo.exifInfo.CaptureDate == DateTime.MinValue)
            {
                return oImageFileInfo.fileItem.LastWriteTime;
            }
            return oImageFileInfo.exifInfo.CaptureDate;
        }

        /// <summary>
        /// Rebuilds the moments under the moments node: one node a year, under it one a month, under
        /// that one a day, from the photos in cGlobal.listImageFileInfo (newest first).
        /// cGlobal.ListDatetakenNodes gets one entry a month with its days.
        /// </summary>
        public void CreateDateTakenTreeNodes(bool bClear)
        {
            TreeNode momentsNode = GetPrimaryNode(MOMENTS_NODE_ID);
            if (momentsNode == null)
            {
                return;
            }
            try
            {
                treeView.BeginUpdate();
                if (bClear || cGlobal.ListDatetakenNodes == null)
                {
                    momentsNode.Nodes.Clear();
                    cGlobal.ListDatetakenNodes = new List<csDatesInMonth>();
                }
                if (cGlobal.listImageFileInfo == null)
                {
                    return;
                }
                foreach (DateTime dtTaken in cGlobal.listImageFileInfo.Values.Select(GetMomentDate).Select(x => x.Date).Distinct().OrderByDescending(x => x))
                {
                    CreateDateTakenTreeNode(dtTaken);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucOptionsTree.CreateDateTakenTreeNodes()", ex, false);
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Adds the year, month and day nodes of one date taken, each only if it is not there yet.
        /// The library loader calls it from its worker thread, so the tree is changed on its own.
        /// </summary>
        public void CreateDateTakenTreeNode(DateTime dtTaken)
        {
            this.UIThread(() => AddDateTakenNodes(dtTaken));
        }

        private void AddDateTakenNodes(DateTime dtTaken)
        {
            TreeNode momentsNode = GetPrimaryNode(MOMENTS_NODE_ID);
            if (momentsNode == null)
            {
                return;
            }
            if (cGlobal.ListDatetakenNodes == null)
            {
                cGlobal.ListDatetakenNodes = new List<csDatesInMonth>();
            }
            TreeNode yearNode = AddDateNode(momentsNode, new DateTime(dtTaken.Year, 1, 1), csDateTakenNodeInfo.eDatePartType.Year, cGlobal.DateNodeYearFormat);
            TreeNode monthNode = AddDateNode(yearNode, new DateTime(dtTaken.Year, dtTaken.Month, 1), csDateTakenNodeInfo.eDatePartType.Month, cGlobal.DateNodeMonthFormat);
            AddDateNode(monthNode, dtTaken.Date, csDateTakenNodeInfo.eDatePartType.Day, cGlobal.DateNodeDayFormat);

            csDatesInMonth datesInMonth = cGlobal.ListDatetakenNodes.Where(x => x.dateTime.Year == dtTaken.Year && x.dateTime.Month == dtTaken.Month).FirstOrDefault();
            if (datesInMonth == null)
            {
                datesInMonth = new csDatesInMonth { dateTime = new DateTime(dtTaken.Year, dtTaken.Month, 1), DatesListInMonth = new List<int>() };
                cGlobal.ListDatetakenNodes.Add(datesInMonth);
            }
            if (!datesInMonth.DatesListInMonth.Contains(dtTaken.Day))
            {
                datesInMonth.DatesListInMonth.Add(dtTaken.Day);
            }
        }

        private TreeNode AddDateNode(TreeNode parentNode, DateTime dtNode, csDateTakenNodeInfo.eDatePartType eDatePart, string sFormat)
        {
            TreeNode node = parentNode.Nodes.Cast<TreeNode>().Where(p => ((csDateTakenNodeInfo)((cOptionsTree)p.Tag).NodeInfoObject).dateTime == dtNode).FirstOrDefault();
            if (node == null)
            {
                string sText = eDatePart == csDateTakenNodeInfo.eDatePartType.Year ? dtNode.Year.ToString()
                             : eDatePart == csDateTakenNodeInfo.eDatePartType.Month ? dtNode.ToString("MMMM")
                             : dtNode.Day.ToString();
                cOptionsTree oParent = (cOptionsTree)parentNode.Tag;
                node = new TreeNode(sText)
                {
                    Name = string.Format(sFormat, dtNode.ToString("yyyyMMdd")),
                    Tag = new cOptionsTree { NodeId = ++iNodeId, NodeText = sText, ParentNode = oParent.NodeId, NodeType = oParent.NodeType, ImageIndex = oParent.ImageIndex, NodeInfoObject = new csDateTakenNodeInfo { dateType = eDatePart, dateTime = dtNode } }
                };
                // Newest first: the node goes before the first older sibling.
                int index = parentNode.Nodes.Cast<TreeNode>().TakeWhile(p => ((csDateTakenNodeInfo)((cOptionsTree)p.Tag).NodeInfoObject).dateTime > dtNode).Count();
                parentNode.Nodes.Insert(index, node);
            }
            return node;
        }

        /// <summary>
        /// Rebuilds the organized folders under the folders node from cGlobal.listOrganizedPath.
        /// </summary>
        public void CreateFolderNodes(bool bClear)
        {
            TreeNode foldersNode = GetPrimaryNode(FOLDERS_NODE_ID);
            if (foldersNode == null)
            {
                return;
            }
            try
            {
                treeView.BeginUpdate();
                if (bClear)
                {
                    foldersNode.Nodes.Clear();
                }
                TreeNode myComputer = cFunctionalities.CreateTreeForMyComputer();
                if (myComputer != null)
                {
                    foreach (TreeNode node in myComputer.Nodes.Cast<TreeNode>().ToList())
                    {
                        myComputer.Nodes.Remove(node);
                        foldersNode.Nodes.Add(node);
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucOptionsTree.CreateFolderNodes()", ex, false);
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the node of a folder that left the library, wherever it stands under the folders
        /// node.
        /// </summary>
        public void removeFolderNode(string sFolderPath)
        {
            TreeNode foldersNode = GetPrimaryNode(FOLDERS_NODE_ID);
            if (foldersNode == null || string.IsNullOrEmpty(sFolderPath))
            {
                return;
            }
            this.UIThread(() =>
            {
                TreeNode node = FindFolderNode(foldersNode.Nodes, FileFunctions.RemoveEndBackSlash(sFolderPath));
                if (node != null)
                {
                    node.Remove();
                }
            });
        }

        private TreeNode FindFolderNode(TreeNodeCollection nodes, string sFolderPath)
        {
            foreach (TreeNode node in nodes)
            {
                csFolderNodeInfo oInfo = ((cOptionsTree)node.Tag).NodeInfoObject as csFolderNodeInfo;
                if (oInfo != null && string.Compare(FileFunctions.RemoveEndBackSlash(oInfo.folderPath.Trim()), sFolderPath, true) == 0)
                {
                    return node;
                }
                TreeNode child = FindFolderNode(node.Nodes, sFolderPath);
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// The sub folders of an organize destination that hold organized photos, or null when none
        /// does.
        /// </summary>
        public List<string> GetSubFoldersWithImages(DestinationPaths destinationPaths)
        {
            if (cGlobal.listImageFileInfo == null || destinationPaths == null || string.IsNullOrEmpty(destinationPaths.DestinationPath))
            {
                return null;
            }
            string sDestination = FileFunctions.RemoveEndBackSlash(destinationPaths.DestinationPath);
            List<string> listFolders = cGlobal.listImageFileInfo.Values
                .Select(x => FileFunctions.RemoveEndBackSlash(x.folderPath ?? x.DirectoryPath))
                .Where(x => x != null && x.StartsWith(sDestination, StringComparison.OrdinalIgnoreCase))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return listFolders.Count > 0 ? listFolders : null;
        }

        /// <summary>
        /// Rebuilds the album nodes under the albums node from cGlobal.listAlbums, and selects the
        /// node of oSelectAlbum when one is given.
        /// </summary>
        public void CreateAlbumTreeNodes(cAlbum oSelectAlbum)
        {
            TreeNode albumsNode = GetPrimaryNode(ALBUMS_NODE_ID);
            if (albumsNode == null)
            {
                return;
            }
            this.UIThread(() =>
            {
                treeView.BeginUpdate();
                albumsNode.Nodes.Clear();
                cOptionsTree oParent = (cOptionsTree)albumsNode.Tag;
                foreach (cAlbum oAlbum in cGlobal.listAlbums.Where(x => x.AlbumId > 0).OrderBy(x => x.AlbumName))
                {
                    TreeNode node = new TreeNode(oAlbum.AlbumName)
                    {
                        Tag = new cOptionsTree { NodeId = ++iNodeId, NodeText = oAlbum.AlbumName, ParentNode = ALBUMS_NODE_ID, NodeType = oParent.NodeType, ImageIndex = oParent.ImageIndex, NodeInfoObject = oAlbum.AlbumId, AlbumCoverPath = oAlbum.AlbumCoverPath }
                    };
                    albumsNode.Nodes.Add(node);
                    if (oSelectAlbum != null && oSelectAlbum.AlbumId == oAlbum.AlbumId)
                    {
                        treeView.SelectedNode = node;
                    }
                }
                treeView.EndUpdate();
            });
        }

        /// <summary>
        /// Renames the album node of the given album id.
        /// </summary>
        public void ModifyAlbumNodeName(string sAlbumName, int iAlbumId)
        {
            TreeNode albumsNode = GetPrimaryNode(ALBUMS_NODE_ID);
            if (albumsNode == null)
            {
                return;
            }
            foreach (TreeNode node in albumsNode.Nodes)
            {
                cOptionsTree oNode = (cOptionsTree)node.Tag;
                if (oNode.NodeInfoObject is int && (int)oNode.NodeInfoObject == iAlbumId)
                {
                    node.Text = sAlbumName;
                    oNode.NodeText = sAlbumName;
                }
            }
        }

        /// <summary>
        /// True while the selected node is the albums node, one album or the favourites.
        /// </summary>
        public bool IsAlbumOrFavImages()
        {
            TreeNode node = treeView.SelectedNode;
            if (node == null)
            {
                return false;
            }
            cOptionsTree oNode = (cOptionsTree)node.Tag;
            return oNode.NodeId == ALBUMS_NODE_ID || oNode.ParentNode == ALBUMS_NODE_ID || oNode.NodeId == FAVOURITES_NODE_ID;
        }

        /// <summary>
        /// The tree's icon of the given index, or null when the image list has none there.
        /// </summary>
        public Image GetImageFromIndex(cClientEnum.eOptionsTreeImagesIndex imgIndex, bool bSelected)
        {
            int index = (int)imgIndex;
            if (index < 0 || index >= imgListTree.Images.Count)
            {
                return null;
            }
            return imgListTree.Images[index];
        }

        /// <summary>
        /// Selects the primary node of the given id; the selection loads its photos.
        /// </summary>
        public void SelectTreeNode(int nodeId)
        {
            this.UIThread(() =>
            {
                TreeNode node = GetPrimaryNode(nodeId);
                if (node == null)
                {
                    return;
                }
                if (treeView.SelectedNode == node)
                {
                    AfterSelectUpdates();
                }
                else
                {
                    treeView.SelectedNode = node;
                }
            });
        }

        /// <summary>
        /// Selects the moment node of a date: its year, its month or its day.
        /// </summary>
        public void SelectDateTakenNode(DateTime dtTaken, csDateTakenNodeInfo.eDatePartType eDatePart)
        {
            TreeNode node = GetPrimaryNode(MOMENTS_NODE_ID);
            DateTime[] path = { new DateTime(dtTaken.Year, 1, 1), new DateTime(dtTaken.Year, dtTaken.Month, 1), dtTaken.Date };
            int depth = eDatePart == csDateTakenNodeInfo.eDatePartType.Year ? 1 : eDatePart == csDateTakenNodeInfo.eDatePartType.Month ? 2 : 3;
            for (int i = 0; i < depth && node != null; i++)
            {
                node = node.Nodes.Cast<TreeNode>().Where(p => ((csDateTakenNodeInfo)((cOptionsTree)p.Tag).NodeInfoObject).dateTime == path[i]).FirstOrDefault();
            }
            if (node != null)
            {
                treeView.SelectedNode = node;
            }
        }

        /// <summary>
        /// Loads the view of the selected node again.
        /// </summary>
        public void ReSelectTreeNode()
        {
            this.UIThread(AfterSelectUpdates);
        }

        /// <summary>
        /// Loads the photos of the selected node into the result view: the moments of a year, month
        /// or day, all photos, the albums or one album, or one organized folder.
        /// </summary>
        public void AfterSelectUpdates()
        {
            TreeNode node = treeView.SelectedNode;
            frmMainForm oMainForm = AppForms.oOptions;
            // The loads started here call this again when they finish (to bring the tree up to
            // date); that call returns at once instead of loading again, and closes the progress
            // window of a load shown there (LoadPhotosForView).
            if (node == null || oMainForm == null || oMainForm.oResult == null || bInAfterSelectUpdates)
            {
                if (bInAfterSelectUpdates)
                {
                    oMainForm.CloseProgressOfDoneJob();
                }
                return;
            }
            bInAfterSelectUpdates = true;
            try
            {
                cOptionsTree oNode = (cOptionsTree)node.Tag;
                cGlobal.oTreeNode = oNode;
                cGlobal.PreviousSelectedNode = node;
                // The grid's view follows the node: one album's photos, or the view it opened with (the
                // albums view sets its own as it loads), so its menus act on what is shown.
                oMainForm.oResult.imageListView1.CurrentView = oNode.ParentNode == ALBUMS_NODE_ID ? Manina.Windows.Forms.PhotoOrganizerView.AlbumImages : Manina.Windows.Forms.PhotoOrganizerView.People;
                // The header and the table follow the progress type: the duplicates' only while
                // the duplicates node is shown.
                oMainForm.progressType = ProgressType.Scan;
                if (oNode.NodeInfoObject is csDateTakenNodeInfo || oNode.NodeId == MOMENTS_NODE_ID)
                {
                    // The moments open by day; the result bar regroups them by month and year.
                    oMainForm.oResult.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.DateView;
                    oMainForm.progressType = ProgressType.Moments;
                }
                if (oNode.NodeInfoObject is csDateTakenNodeInfo)
                {
                    oMainForm.oResult.StartLoadImagesForSelectedTimePeriod((csDateTakenNodeInfo)oNode.NodeInfoObject);
                }
                else if (oNode.NodeInfoObject is csFolderNodeInfo)
                {
                    List<string> listFolderPaths = new List<string>();
                    cFunctionalities.GetListFolders(node, ref listFolderPaths);
                    csFolderNodeInfo oFolder = (csFolderNodeInfo)oNode.NodeInfoObject;
                    listFolderPaths.Insert(0, FileFunctions.RemoveEndBackSlash(oFolder.folderPath).Trim());
                    oMainForm.oResult.StartLoadImagesForSelectedFolder(oFolder.folderPath, oNode.NodeText, listFolderPaths);
                }
                else if (oNode.NodeId == ALBUMS_NODE_ID)
                {
                    if (!CreateAlbumIconClicked)
                    {
                        oMainForm.oResult.startLoadAlbumsView();
                    }
                }
                else if (oNode.ParentNode == ALBUMS_NODE_ID)
                {
                    cAlbum oAlbum = cGlobal.listAlbums.Where(x => x.AlbumName == oNode.NodeText).FirstOrDefault();
                    List<cImageFileInfo> listAlbumImages = new List<cImageFileInfo>();
                    if (oAlbum != null && oAlbum.AlbumImages != null && cGlobal.listImageFileInfo != null)
                    {
                        listAlbumImages = cGlobal.listImageFileInfo.Values.Where(x => oAlbum.AlbumImages.Contains(x.fileItem.FullPath)).ToList();
                    }
                    oMainForm.oResult.showAlbumImages(listAlbumImages);
                }
                else if (oNode.NodeId == MOMENTS_NODE_ID)
                {
                    oMainForm.oResult.StartLoadImagesForSelectedTimePeriod(new csDateTakenNodeInfo { dateType = csDateTakenNodeInfo.eDatePartType.All, dateTime = DateTime.MinValue });
                }
                else if (oNode.NodeId == FAVOURITES_NODE_ID)
                {
                    // The favourites' tiles carry their exif id (ShowImageListViewItemToUser).
                    oMainForm.oResult.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.Favourites;
                    oMainForm.LoadPhotosForView(ProgressType.Favorite);
                    oMainForm.oResult.ShowImageListViewItemToUser(cGlobal.listImageFileInfo.Where(x => cGlobal.listFavorite.ContainsKey(x.Value.fileItem.FullPath)).Select(x => x.Key), 1, true, true, oNode.NodeText);
                }
                else if (oNode.NodeId == DUPLICATES_NODE_ID)
                {
                    // The comparison groups the library's photos and shows the groups (ScanPhotosEx.startCompare).
                    oMainForm.LoadPhotosForView(ProgressType.ScanDuplicates);
                }
                else if (oNode.NodeId == LAST_IMPORT_NODE_ID)
                {
                    // The photos the last organize run wrote (its ScanId in OrganizeHistory).
                    oMainForm.oResult.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.RecentlyAdded;
                    oMainForm.LoadPhotosForView(ProgressType.LastRecords);
                    Dictionary<int, string> dictLastImport = new Dictionary<int, string>();
                    cGlobal.sqliteLogger.GetLastImportRecordsFromDB(ref dictLastImport);
                    oMainForm.oResult.ShowImageListViewItemToUser(dictLastImport.Values.Where(x => cGlobal.MediaFilePathToFileId.ContainsKey(x)).Select(x => cGlobal.MediaFilePathToFileId[x]), 1, true, true, oNode.NodeText);
                }
                oMainForm.oResultBar.ShowResultBarPanel();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucOptionsTree.AfterSelectUpdates()", ex, false);
            }
            finally
            {
                bInAfterSelectUpdates = false;
            }
            // A node selected while the load ran (the comparison selects all photos when it finds
            // no duplicates) is loaded now.
            if (treeView.SelectedNode != node)
            {
                AfterSelectUpdates();
            }
        }

        private bool bInAfterSelectUpdates;

        /// <summary>
        /// Shows the duplicates found by the last comparison in the result view.
        /// </summary>
        public void LoadDupliacteResult(bool bShowResult)
        {
            frmMainForm oMainForm = AppForms.oOptions;
            if (!bShowResult || oMainForm == null)
            {
                return;
            }
            oMainForm.progressType = ProgressType.ScanDuplicates;
            oMainForm.oResult.objScanPhotos_onGroupCreated(0, true);
            oMainForm.oResultBar.ShowResultBarPanel();
        }

        #endregion

        #region Events

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (allowExpandCollapse)
            {
                e.Node.Expand();
            }
            AfterSelectUpdates();
        }

        /// <summary>
        /// A right click on the albums node or an album offers to create an album.
        /// </summary>
        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            cOptionsTree oNode = (cOptionsTree)e.Node.Tag;
            if (e.Button == MouseButtons.Right && (oNode.NodeId == ALBUMS_NODE_ID || oNode.ParentNode == ALBUMS_NODE_ID))
            {
                cmsAlbums.Show(treeView, e.Location);
            }
        }

        private void tsmiCreateAlbum_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.ShowCreateAlbum();
        }

        /// <summary>
        /// Import: opens the wizard over the main window.
        /// </summary>
        public void btnImport_Click(object sender, EventArgs e)
        {
            frmMainForm oMainForm = AppForms.oOptions;
            if (oMainForm != null)
            {
                oMainForm.ShowWizard();
            }
        }

        #endregion
    }
}

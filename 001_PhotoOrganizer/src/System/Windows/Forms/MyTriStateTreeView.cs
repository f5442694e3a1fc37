/*
 * Builds a tree view that draws its own three-state checkboxes from a state image list (0
 * unchecked, 1 checked, 2 mixed) and keeps two path-keyed indexes of the user's check choices, one
 * for folders and one for the files of each folder. A tree click, an AfterCheck change or a check
 * in the linked ListView all go through the three-argument OnNodeMouseClick. It pushes the new
 * state down the node's VisibleNodes, recomputes each ancestor's checked or mixed image, and then
 * records the change through UpdateDirectoryStateDictionary and RemoveInvalidEntries. When nodes
 * are added later, l_OnTreeNodeAdded rebuilds their state from both indexes and from which
 * recorded paths still exist on disk. The indexes can be written to and read from XML and queried
 * for selected paths. The private flag m_bIsCheckedButSelectedNode stops re-entry while the
 * control sets Checked values itself.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Drawing.Design;
using System.IO;

using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel;

namespace System.Windows.Forms
{
    /// <summary>
    /// Node handling here casts tree nodes to MyNode and their Tag to TreeNodeTagData, so the tree
    /// is expected to hold MyNode instances.
    /// </summary>
    public class MyTriStateTreeView : TreeView
    {
        //members
        private bool checkboxTriState;
        /// <summary>
        /// Holds the value requested through CheckBoxes. Refresh switches base.CheckBoxes back off,
        /// so the base property cannot be used to read this setting.
        /// </summary>
        private bool showCheckboxes;
        /// <summary>
        /// Holds three 16x16 bitmaps made in the constructor, in the order unchecked, checked,
        /// mixed. Every StateImageIndex value of 0, 1 or 2 in this class refers to these positions.
        /// </summary>
        private ImageList imageList1;
        private cSerializer g_TreeViewSerializer;
        public string TopNodeText = "";
        /// <summary>
        /// Keys written by UpdateDirectoryStateDictionary are lowercased node paths ending in a
        /// backslash. A node gets an entry when its checked state differs from the state of its
        /// nearest recorded ancestor, or is checked with no such ancestor, so the index holds
        /// exceptions rather than one entry per node.
        /// </summary>
        public Dictionary<string, TreeNodeDirectoryData> DirectoryStateIndex;
        /// <summary>
        /// The outer key is a folder path and the inner dictionary maps a lowercased file name to
        /// its checked state. Pruning code drops any folder whose inner dictionary becomes empty.
        /// </summary>
        public Dictionary<string, SerializableDictionary<string, bool>> FilesStateIndex;

        /// <summary>
        /// The list of files for the selected folder. OnAfterSelect stores the selected MyNode in
        /// its Tag, and that Tag tells the handlers which folder the list currently shows.
        /// </summary>
        private ListView m_FileListView;
        
        // Events to notify listeners of check state changes
        public delegate void MyItemChecked(TreeNodeMouseClickEventArgs e);
        /// <summary>
        /// Raised at the end of a check made directly on the tree. It is not raised for
        /// list-view-driven checks or for recompute-only calls.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public event MyItemChecked OnItemChecked;

        public delegate void MyListViewItemChecked(ItemCheckedEventArgs e);
        /// <summary>
        /// Raised after a ListView item check has been applied to the tree and to the indexes.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public event MyListViewItemChecked OnListViewItemChecked;

        public void SerializeData(string serializedDirectoryXmlSavePath, string serializedFileXmlSavePath)
        {
            // Both files are deleted first, so an index that is null or empty leaves no file
            // behind instead of an older copy.
            try
            {
                if (File.Exists(serializedDirectoryXmlSavePath) == true)
                    File.Delete(serializedDirectoryXmlSavePath);

                if (File.Exists(serializedFileXmlSavePath) == true)
                    File.Delete(serializedFileXmlSavePath);

                if (DirectoryStateIndex != null && DirectoryStateIndex.Count > 0)
                    g_TreeViewSerializer.SerializeToXML(DirectoryStateIndex, serializedDirectoryXmlSavePath);

                if (FilesStateIndex != null && FilesStateIndex.Count > 0)
                    g_TreeViewSerializer.SerializeToXML(FilesStateIndex, serializedFileXmlSavePath);
            }
            catch (Exception ex)
            {

            }
        }

        public void DeSerializeData(string serializedDirectoryXmlSavePath, string serializedFileXmlSavePath)
        {
            // Both indexes are cleared before loading, so a missing XML file leaves that index
            // empty rather than holding earlier data.
            try
            {
                if(DirectoryStateIndex!=null)
                    DirectoryStateIndex.Clear();

                if (FilesStateIndex != null)
                    FilesStateIndex.Clear();

                if (File.Exists(serializedDirectoryXmlSavePath) == true)
                    g_TreeViewSerializer.DeserializeFromXML<string, TreeNodeDirectoryData>(ref DirectoryStateIndex, serializedDirectoryXmlSavePath);

                if (File.Exists(serializedFileXmlSavePath) == true)
                    g_TreeViewSerializer.DeserializeFromXML<string, SerializableDictionary<string, bool>>(ref FilesStateIndex, serializedFileXmlSavePath);
            }
            catch (Exception ex)
            {

            }
        }

        public ListView FileListView
        {
            get { return m_FileListView; }
            // A null value is ignored and the current list stays attached. A new delegate on the
            // same method and target compares equal to the one added earlier, so the -= detaches
            // the handler from the previous list before it is added to the new one.
            set 
            {
                if (value != null)
                {
                    ItemCheckedEventHandler ListViewItemClickEventHandle = new ItemCheckedEventHandler(m_ListView_ItemChecked);

                    if (m_FileListView != null)
                        m_FileListView.ItemChecked -= ListViewItemClickEventHandle;

                    m_FileListView = value;
                    m_FileListView.ItemChecked += ListViewItemClickEventHandle;
                }
            }
        }

        /// <summary>
        /// Each call adds or removes one subscription. Calls should be paired, because two enables
        /// in a row would run m_ListView_ItemChecked twice for each item check.
        /// </summary>
        public void ListViewClickEventChangeState(bool bEnable)
        {
            if (m_FileListView == null) return;

            try
            {
                if (bEnable)
                    m_FileListView.ItemChecked += new ItemCheckedEventHandler(m_ListView_ItemChecked);
                else
                    m_FileListView.ItemChecked -= new ItemCheckedEventHandler(m_ListView_ItemChecked);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ListViewClickEventChangeState", ex);
            }
        }

        /// <summary>
        /// The handler is detached while the action runs, so item Checked values set by the action
        /// do not come back into the tree as user checks. The finally block reattaches it even when
        /// the action throws. With no list attached, the action is not run at all.
        /// </summary>
        public void ProcessWithDisabledListViewClickEvent(Action action)
        {
            if (m_FileListView == null) return;

            try
            {
                m_FileListView.ItemChecked -= new ItemCheckedEventHandler(m_ListView_ItemChecked);
                action.Invoke();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ProcessingWithControlledListViewClickEvent", ex);
            }
            finally
            {
                m_FileListView.ItemChecked += new ItemCheckedEventHandler(m_ListView_ItemChecked);
            }
        }

        /// <summary>
        /// While true, OnAfterCheck returns before routing the change into OnNodeMouseClick.
        /// OnNodeMouseClick sets it for its own run, because every Node.Checked assignment there
        /// raises AfterCheck.
        /// </summary>
        private bool m_bIsCheckedButSelectedNode = false;
        /// <summary>
        /// Runs the action with AfterCheck routing suppressed and clears the flag in finally.
        /// </summary>
        public void ProcessWithDisabledTreeNodeClickEvent(Action action)
        {
            try
            {
                m_bIsCheckedButSelectedNode = true;
                action.Invoke();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                m_bIsCheckedButSelectedNode = false;
            }
        }

        //constructor
        public MyTriStateTreeView()
        {
            TopNodeText = string.Empty;
            imageList1 = new ImageList();
            CheckBoxState state = CheckBoxState.UncheckedNormal;
            // The images are added in loop order, so the image index matches the 0/1/2 meaning of
            // StateImageIndex. Point (2,2) insets the box inside the 16x16 bitmap.
            for (int i = 0; i <= 2; i++)
            {
                Bitmap bmp = new Bitmap(16, 16);
                Graphics g = Graphics.FromImage(bmp);
                
                switch (i)
                {
                    case 0: state = CheckBoxState.UncheckedNormal; break;
                    case 1: state = CheckBoxState.CheckedNormal; break;
                    case 2: state = CheckBoxState.MixedNormal; break;
                }

                CheckBoxRenderer.DrawCheckBox(g, new Point(2, 2), state);

                g.Save();
                imageList1.Images.Add(bmp);
                // Gives CheckBoxesTriState its default of true, matching its DefaultValue
                // attribute.
                checkboxTriState = true;
            }

            // SerializeData and DeSerializeData depend on this instance, so it has to exist before
            // either is called.
            g_TreeViewSerializer = new cSerializer();
        }

        /// <summary>
        /// Hides the base property. Turning it on also installs the three-image list as
        /// StateImageList, and turning it off removes the list.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Sets tree view to display checkboxes or not.")]
        public new bool CheckBoxes
        {
            get { return this.showCheckboxes; }
            set 
            {
                this.showCheckboxes = value;
                base.CheckBoxes = this.showCheckboxes;

                StateImageList = this.showCheckboxes ? imageList1 : null;
            }
        }

        /// <summary>
        /// Hidden from the designer. CheckBoxes assigns it, and it passes straight through to the
        /// base list.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public new ImageList StateImageList
        {
            get { return base.StateImageList; }
            set
            {
                base.StateImageList = value;
            }
        }

        /// <summary>
        /// When false, a node whose children disagree shows image 1 (checked) instead of image 2
        /// (mixed).
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Sets tree view to use tri-state checkboxes or not.")]
        public bool CheckBoxesTriState
        {
            get { return this.checkboxTriState; }
            set
            {
                this.checkboxTriState = value;
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            if (!this.CheckBoxes) {
                return;
            }
            // Native checkboxes are turned off so that the drawn state images are shown in their
            // place. showCheckboxes still holds true, so CheckBoxes keeps returning true.
            base.CheckBoxes = false;

            // Traverse all nodes in tree
            Stack<TreeNode> stack = new Stack<TreeNode>(this.Nodes.Count);
            foreach (TreeNode rootNode in this.Nodes) {
                stack.Push(rootNode);
            }
            while (stack.Count > 0) {
                TreeNode node = stack.Pop();

                // -1 means no state image yet. Such a node starts at 0 or 1 from Checked, and an
                // image that is already set, such as a mixed 2, is kept.
                if (node.StateImageIndex == -1)
                    node.StateImageIndex = ((node.Checked) == true ? 1 : 0);

                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    // Children with empty text or the MyComputer node text are not pushed, so
                    // their whole subtrees are skipped by this pass.
                    if (node.Nodes[i] != null && node.Nodes[i].Text != "" && node.Nodes[i].Text != cGlobalSettings.cStringConstant.MyComputerNodeText)
                        stack.Push(node.Nodes[i]);
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Every layout pass repeats the Refresh work, so nodes added since the last pass get
            // an initial image and native checkboxes stay off.
            Refresh();
        }
        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            // Only the direct children of the expanded node get an initial image here. Deeper
            // nodes get one when they are expanded or on the next Refresh.
            foreach (TreeNode node in e.Node.Nodes) {
                if (node.StateImageIndex == -1)
                    node.StateImageIndex = ((node.Checked) == true ? 1 : 0);
            }
        }
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);

            // Checked changes made by this control while the flag is set stop here, which prevents
            // endless re-entry from OnNodeMouseClick.
            if (m_bIsCheckedButSelectedNode == true) return;
            
            // A change made elsewhere goes in as MouseButtons.None. That skips the checkbox hit
            // test and the toggle, so the state already set is only spread to children, parents
            // and the indexes.
            OnNodeMouseClick(new TreeNodeMouseClickEventArgs(e.Node,MouseButtons.None,0,0,0));
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);

            if (m_FileListView != null)
            {
                // Selecting a node that is not a MyNode leaves the previous folder in the list's
                // Tag.
                if (e.Node is MyNode)
                {
                    m_FileListView.Tag = (MyNode)e.Node;
                }
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            // A plain mouse click enters the three-argument version with no list item and in
            // normal, non-recompute mode.
            OnNodeMouseClick(e, null, false);
        }

        /// <summary>
        /// There are three modes. With e1 set, a list item check copies the item's state onto its
        /// node. With bIsCallAfterSelect true, the node's state is only recomputed from its
        /// children and nothing is pushed down. Otherwise, a tree click or AfterCheck change is
        /// applied and spread.
        /// </summary>
        public void OnNodeMouseClick(TreeNodeMouseClickEventArgs e, ItemCheckedEventArgs e1,bool bIsCallAfterSelect)
        {
            // The base call raises the NodeMouseClick event in every mode, including clicks that
            // miss the checkbox.
            base.OnNodeMouseClick(e);

            m_bIsCheckedButSelectedNode = true;

            if (e1 == null && bIsCallAfterSelect == false)
            {
                // The checkbox is taken to be the 16 px band just left of the node bounds, moved
                // further left by 18 px when an ImageList is set. Example: Bounds.Left 60 with an
                // ImageList accepts X from 26 to 42, and without one accepts X from 44 to 60.
                int iconWidth = (this.ImageList == null) ? 0 : 18;
                if (!(e.X <= e.Node.Bounds.Left - iconWidth &&
                    e.X >= e.Node.Bounds.Left - (iconWidth + 16)) && 
                    e.Button != MouseButtons.None)
                {
                    // A real mouse click outside the band only selects the node, so the flag is
                    // cleared before returning early.
                    m_bIsCheckedButSelectedNode = false;
                    return;
                }
            }

            MyNode Node = (MyNode)e.Node;

            if (bIsCallAfterSelect == true)
            {
                // The node counts as checked when any of its VisibleNodes is checked.
                Node.Checked = Node.VisibleNodes.Any(x => x.Checked == true);

                bool bHas_CheckedState_Mixture_In_ChildNodes = false;
                foreach (MyNode ChildNode in Node.VisibleNodes)
                {
                    // A mixture exists when any child's state differs from the node's new state or
                    // the child is itself mixed. Example: children checked and unchecked give
                    // Checked true, the unchecked child differs, and the node becomes image 2. All
                    // children unchecked give Checked false, no mixture and image 0.
                    bHas_CheckedState_Mixture_In_ChildNodes |= ((bool)(ChildNode.Checked == Node.Checked)) == false || ChildNode.StateImageIndex == 2;
                }

                // iValue is 0 or 1 and also serves directly as the image index when there is no
                // mixture.
                int iValue = (int)Convert.ToUInt32(Node.Checked);
                // A mixed node always ends up Checked true, so callers cannot tell mixed from
                // checked through Checked alone.
                Node.Checked = bHas_CheckedState_Mixture_In_ChildNodes ? true : ((iValue > 0) ? true : false);
                
                if (bHas_CheckedState_Mixture_In_ChildNodes == true)
                    Node.StateImageIndex = CheckBoxesTriState ? 2 : 1;
                else
                    Node.StateImageIndex = iValue;
            }
            else
            {
                // A left click toggles the node, or copies the list item's state when the call
                // comes from the list. MouseButtons.None keeps the state already set.
                if (e.Button == MouseButtons.Left)
                    Node.Checked = e1 != null ? e1.Item.Checked : !Node.Checked;

                // bIsCallAfterSelect is false in this branch, so this gives 1 for checked and 0
                // for unchecked.
                Node.StateImageIndex = (Node.Checked == true) ? (!bIsCallAfterSelect ? 1 : 2) : (!bIsCallAfterSelect ? 0 : 2);

                if(e1 == null)
                    OnAfterCheck(new TreeViewEventArgs(Node, TreeViewAction.ByMouse));
            }

            if (bIsCallAfterSelect == false)
            {
                // Depth-first push over VisibleNodes. The first pop is e.Node itself. Every
                // descendant copies its Checked value and its plain 0 or 1 image, which clears any
                // mixed images below.
                Stack<MyNode> stack = new Stack<MyNode>(Node.VisibleNodes.Count);
                stack.Push(Node);

                do
                {
                    Node = stack.Pop();

                    Node.Checked = e.Node.Checked;
                    Node.StateImageIndex = e.Node.StateImageIndex;

                    // For tree-driven changes, when the list currently shows this node's files,
                    // every item takes the node's state. The list handler is detached meanwhile,
                    // so these changes do not come back as item checks.
                    if (e1 == null) ProcessWithDisabledListViewClickEvent(delegate
                    {
                        if (m_FileListView != null)
                        {
                            MyNode dirNode = FileListView.Tag as MyNode;

                            if (m_FileListView != null && m_FileListView.Items.Count > 0 && dirNode == Node)
                                m_FileListView.Items.Cast<ListViewItem>().ToList().ForEach(x => {x.Checked = Node.Checked; });
                        }
                    });

                    TreeNodeTagData Data = (TreeNodeTagData)Node.Tag;
                    // Nodes with no Tag are skipped. Others record 1 or 0 so their files can be
                    // drawn to match later.
                    if (Data != null) Data.StateImageIndexForFiles = Node.Checked ? 1 : 0;
                    for (int i = 0; i < Node.VisibleNodes.Count; i++)
                        stack.Push(Node.VisibleNodes[i]);
                }
                while (stack.Count > 0);
            }
            
            // The flag is declared outside the loop and only ever gains true. Once one level is
            // mixed, every higher ancestor is marked mixed without its other children being
            // checked. Example: A checked next to an unchecked sibling B makes the parent mixed,
            // and so also the grandparent.
            bool bHas_CheckedState_Mixture_In_SiblingNodes = false;
            Node = (MyNode)e.Node;

            while (Node.ParentNode1 != null)
            {
                foreach (MyNode pNode in Node.ParentNode1.VisibleNodes)
                {
                    bHas_CheckedState_Mixture_In_SiblingNodes |= ((bool)(pNode.Checked == Node.Checked)) == false || pNode.StateImageIndex == 2;
                }

                // iValue comes from the child just handled. Without a mixture all siblings equal
                // it, so the parent takes the same state.
                int iValue = (int)Convert.ToUInt32(Node.Checked);
                Node.ParentNode1.Checked = bHas_CheckedState_Mixture_In_SiblingNodes == true ? true : ((iValue > 0) ? true : false);

                if (bHas_CheckedState_Mixture_In_SiblingNodes == true)
                    Node.ParentNode1.StateImageIndex = CheckBoxesTriState ? 2 : 1;
                else
                    Node.ParentNode1.StateImageIndex = iValue;

                Node = Node.ParentNode1;
            }
            
            if (e1 == null && bIsCallAfterSelect == false)
            {
                // Only direct tree changes update the index and raise OnItemChecked here.
                // List-driven checks update the index in m_ListView_ItemChecked.
                UpdateDirectoryStateDictionary((MyNode)e.Node);

                if (OnItemChecked != null)
                    OnItemChecked(e);
            }

            m_bIsCheckedButSelectedNode = false;
        }

        private void m_ListView_ItemChecked(Object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // Item checks are ignored while the list has no folder node in its Tag, for
                // example before any MyNode has been selected.
                if (m_FileListView.Tag != null)
                {
                    // Each list item is expected to carry its tree node in Tag. Items with no Tag,
                    // or a Tag of another type, are logged and skipped.
                    MyNode AlternateNode = e.Item.Tag as MyNode;
                    if (e.Item.Tag == null)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("m_ListView_ItemChecked AlternateNode IS NULL");
                        return;
                    }
                    if (e.Item.Tag is MyNode == false)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("m_ListView_ItemChecked AlternateNode NOT MyNode");
                        return;
                    }
                    // Sent as a left click with the item args, so the node takes the item's state
                    // without toggling and spreads it up and down the tree.
                    OnNodeMouseClick(new TreeNodeMouseClickEventArgs(AlternateNode, MouseButtons.Left, 0, 0, 0), e, false);
                    UpdateDirectoryStateDictionary((MyNode)e.Item.Tag);

                    MyNode pNode = (MyNode)m_FileListView.Tag;

                    // Pruning runs against the folder the list shows, not the item's node, so it
                    // reaches that folder's ancestors.
                    RemoveInvalidEntries(pNode);
                    
                    if (OnListViewItemChecked != null)
                        OnListViewItemChecked(e);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("m_ListView_ItemChecked", ex);
            }
        }

        /// <summary>
        /// Records one file's check under the folder shown in the list. GetParentNode is allowed to
        /// return the folder itself, so the file is compared with the folder's own recorded state
        /// first and then with its nearest recorded ancestor.
        /// </summary>
        private void AddNodeToIndex(ItemCheckedEventArgs e)
        {
            MyNode Node = (MyNode)m_FileListView.Tag;
            
            bool bParentNodeState = false;
            bool bHasParentNode = GetParentNode(Node.FullPath,ref bParentNodeState, false,eListType.Both);
            
            bool AddThisNodeToStateIndex = false;

            string ItemText = e.Item.Text.ToLower();

            // With no recorded folder or ancestor, the default is unchecked, so only checked files
            // need an entry.
            if (bHasParentNode == false)
            {
                AddThisNodeToStateIndex = e.Item.Checked == true ? true : false;
            }
            else if(bHasParentNode == true && e.Item.Checked != bParentNodeState)
            {
                AddThisNodeToStateIndex = true;
            }
            else
            {
                AddThisNodeToStateIndex = false;
            }

            if (AddThisNodeToStateIndex == true)
            {
                if (FilesStateIndex == null)
                    FilesStateIndex = new Dictionary<string, SerializableDictionary<string, bool>>();

                if (FilesStateIndex.ContainsKey(Node.FullPath.ToLower()) == false)
                    FilesStateIndex.Add(Node.FullPath.ToLower(), new SerializableDictionary<string, bool>());

                // A file that already has an entry is removed instead of updated. A second
                // differing check therefore cancels the first, and the folder key is dropped once
                // its last file goes.
                if (FilesStateIndex[Node.FullPath.ToLower()].ContainsKey(ItemText) == false)
                    FilesStateIndex[Node.FullPath.ToLower()].Add(ItemText, e.Item.Checked);
                else
                {
                    FilesStateIndex[Node.FullPath.ToLower()].Remove(ItemText);

                    if (FilesStateIndex[Node.FullPath.ToLower()].Count <= 0)
                        FilesStateIndex.Remove(Node.FullPath.ToLower());   
                }
            }
            else if(FilesStateIndex != null && 
                    FilesStateIndex.ContainsKey(Node.FullPath.ToLower()) == true && 
                    FilesStateIndex[Node.FullPath.ToLower()].ContainsKey(ItemText) == true)
            {
                FilesStateIndex[Node.FullPath.ToLower()].Remove(ItemText);

                if (FilesStateIndex[Node.FullPath.ToLower()].Count <= 0)
                    FilesStateIndex.Remove(Node.FullPath.ToLower());
            }

            RemoveInvalidEntries(Node);
        }

        private void UpdateDirectoryStateDictionary(MyNode Node)
        {
            bool bParentNodeState = false;
            bool bHasParentNode = GetParentNode(Node.FullPath,ref bParentNodeState, true, eListType.Both);

            bool AddThisNodeToStateIndex = false;

            // The test uses the inherited state, which is false when no recorded ancestor exists.
            // Example: ancestor recorded checked and node unchecked gives a new unchecked entry;
            // no ancestor and node checked gives a checked entry.
            if (bParentNodeState == false)
            {
                AddThisNodeToStateIndex = Node.Checked == true ? true : false;
            }
            else if(bParentNodeState == true && Node.Checked != bParentNodeState)
            {
                AddThisNodeToStateIndex = true;
            }
            else
            {
                AddThisNodeToStateIndex = false;
            }

            // Same lowercase, trailing-backslash form as the keys, so prefix tests stop at folder
            // boundaries. Example: c:\a\ matches c:\a\b\ but not c:\ab\.
            string FullPath = FileFunctions.AddBackSlash(Node.FullPath).ToLower();
            if (AddThisNodeToStateIndex == true)
            {
                if (DirectoryStateIndex == null)
                    DirectoryStateIndex = new Dictionary<string, TreeNodeDirectoryData>();

                if (DirectoryStateIndex.ContainsKey(FullPath))
                {
                    // An existing entry with the opposite state is an old exception that is now
                    // cancelled, so it is removed and not replaced. An entry with the same state
                    // is left as it is.
                    if (DirectoryStateIndex[FullPath].Checked != Node.Checked)
                        DirectoryStateIndex.Remove(FullPath);
                }
                else
                {
                    // The new entry also stores the level, the directory flag and attributes from
                    // the tag data (0 attributes when there is no Tag), and the node itself.
                    DirectoryStateIndex.Add(FullPath, new TreeNodeDirectoryData()
                    {
                        Level = Node.Level,
                        Checked = Node.Checked,
                        bIsDir = ((TreeNodeTagData)Node.Tag) != null && ((TreeNodeTagData)Node.Tag).bIsDir ? true : false,
                        Attributes = Node.Tag == null ? 0 : ((TreeNodeTagData)Node.Tag).Attributes,
                        Tag = Node
                    });
                } 
            }
            else if(DirectoryStateIndex != null && 
                DirectoryStateIndex.ContainsKey(FullPath) == true)
            {
                // The node now matches what it inherits, so an older opposite entry for it is
                // redundant.
                if(DirectoryStateIndex[FullPath].Checked != Node.Checked)
                    DirectoryStateIndex.Remove(FullPath);
            }

            RemoveInvalidEntries(Node);

            if (DirectoryStateIndex != null)
            {
                // The node's state was just pushed to every descendant, so recorded exceptions
                // below it are dropped. The filtered dictionary is assigned back.
                DirectoryStateIndex = DirectoryStateIndex.RemoveAll(item =>
                {
                    return (FileFunctions.AddBackSlash(item.Key).ToLower() != FullPath) &&
                            FileFunctions.AddBackSlash(item.Key).ToLower().StartsWith(FullPath) == true;
                });
            }

            if (FilesStateIndex != null)
            {
                // File entries for this folder and for every folder below it are dropped.
                // StartsWith also matches the folder's own key.
                FilesStateIndex = FilesStateIndex.RemoveAll(item => {
                    return (FileFunctions.AddBackSlash(item.Key).ToLower() == FullPath ||
                            FileFunctions.AddBackSlash(item.Key).ToLower().StartsWith(FullPath) == true);
                });
            }
        }

        /// <summary>
        /// DirectoryFullName is compared with normalised keys, so callers must pass it lowercased
        /// and ending in a backslash.
        /// </summary>
        public void OnFileNodeAdded(MyNode Node, MyNode parentNode, string DirectoryFullName)
        {
            if (DirectoryStateIndex != null)
            {
                KeyValuePair<string, TreeNodeDirectoryData> result = DirectoryStateIndex.FirstOrDefault
                        (
                            item => FileFunctions.AddBackSlash(item.Key).ToLower() == DirectoryFullName
                        );

                // An exact folder entry decides the state alone, and file entries are not
                // consulted.
                if (result.Key != null)
                {
                    Node.Checked = result.Value.Checked;
                    return;
                }
            }

            if (FilesStateIndex != null)
            {
                KeyValuePair<string, SerializableDictionary<string, bool>> resultParent = FilesStateIndex.FirstOrDefault
                        (
                            item => FileFunctions.AddBackSlash(item.Key).ToLower() == DirectoryFullName
                        );

                if (resultParent.Key != null)
                {
                    bool bChecked_File_CheckState_Value_Is_TRUE = resultParent.Value.Any(x => x.Value == true && File.Exists(PathEx.Combine(resultParent.Key.RemoveMyComputerString(), x.Key.RemoveMyComputerString()))); 
                    bool bChecked_File_CheckState_Value_Is_FALSE = resultParent.Value.Any(x => x.Value == false && File.Exists(PathEx.Combine(resultParent.Key.RemoveMyComputerString(), x.Key.RemoveMyComputerString()))); 
                }

                // Any file entry for this folder marks the node checked, whatever states its files
                // are recorded with.
                if (resultParent.Key != null)
                    Node.Checked = true;
            }
        }

        public void OnTreeNodeAddedWithDisabledTreeNodeClickEvent(MyNode Node, MyNode parentNode, string DirectoryFullName)
        {
            // Suppresses AfterCheck routing, so the Checked values set while restoring state are
            // not treated as user checks and do not rewrite the indexes.
            ProcessWithDisabledTreeNodeClickEvent(delegate
            {
                l_OnTreeNodeAdded(Node, parentNode, DirectoryFullName);
            });
        }

        /// <summary>
        /// DirectoryFullName must be lowercased with a trailing backslash to match index keys.
        /// Branches that set StateImageIndexForFiles require Node.Tag to be TreeNodeTagData.
        /// </summary>
        public void l_OnTreeNodeAdded(MyNode Node, MyNode parentNode, string DirectoryFullName)
        {
            // With nothing recorded, the node keeps its current state.
            if (DirectoryStateIndex == null && FilesStateIndex == null) return;

            bool bParentNodeState = false;
            bool bHasParentNode = false;
            
            // The inherited state is looked up only when a parent node is given, and the folder's
            // own entry is excluded from that lookup.
            if(parentNode != null)
                bHasParentNode = GetParentNode(DirectoryFullName, ref bParentNodeState, true, eListType.Both);

            KeyValuePair<string, TreeNodeDirectoryData> result = new KeyValuePair<string, TreeNodeDirectoryData>();

            if (DirectoryStateIndex != null)
                result = DirectoryStateIndex.FirstOrDefault
                    (
                        item => FileFunctions.AddBackSlash(item.Key).ToLower() == DirectoryFullName
                    );

            
            bool bHasChildNodes = false;
            bool bChildNodesHasMixedState = false;

            if (DirectoryStateIndex != null)
            {
                var listNodeStateData = DirectoryStateIndex.Where
                                        (item => FileFunctions.AddBackSlash(item.Key).ToLower().StartsWith(DirectoryFullName) == true &&
                                                FileFunctions.AddBackSlash(item.Key).ToLower() != DirectoryFullName);

                var ls = listNodeStateData.ToDictionary(item => item.Key, item => item.Value);
                // Only descendants whose path still exists as a folder or file count. One flag
                // tells whether any such descendant is recorded checked, the other whether any is
                // recorded unchecked.
                bHasChildNodes = ls.Any(item => item.Value.Checked == true && (Directory.Exists(item.Key.RemoveMyComputerString()) || File.Exists(item.Key.RemoveMyComputerString())));
                bChildNodesHasMixedState = ls.Any(item => item.Value.Checked == false && (Directory.Exists(item.Key.RemoveMyComputerString()) || File.Exists(item.Key.RemoveMyComputerString())));
            }

            if (result.Key != null)
            {
                // Own entry checked: the node is checked, and mixed if an unchecked descendant
                // exists. Own entry unchecked: the node becomes mixed only when a checked
                // descendant exists, and is unchecked otherwise.
                if (result.Value.Checked == true)
                {
                    Node.Checked = result.Value.Checked;
                    Node.StateImageIndex = bChildNodesHasMixedState ? 2 : 1;
                    ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = 1;
                }
                else
                {
                    Node.Checked = bHasChildNodes;
                    Node.StateImageIndex = bHasChildNodes ? 2 : 0;
                    ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = 0;
                }
            }
            else
            {
                // With no own entry, the node follows the inherited state in the same way. With
                // neither an own entry nor an inherited state, checked descendants alone make it
                // mixed.
                if (bHasParentNode == true)
                {
                    if (bParentNodeState == true)
                    {
                        Node.Checked = true;
                        Node.StateImageIndex = bChildNodesHasMixedState ? 2 : 1;
                        ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = Node.StateImageIndex == 1 ? 1 : 0;
                    }
                    else
                    {
                        Node.Checked = bHasChildNodes;
                        Node.StateImageIndex = bHasChildNodes ? 2 : 0;
                        ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = 0;
                    }
                }
                else if (bHasChildNodes == true)
                {
                    Node.Checked = true;
                    Node.StateImageIndex = 2;
                    ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = 0;
                }
            }

            if (FilesStateIndex != null)
            {
                KeyValuePair<string, SerializableDictionary<string, bool>> resultParent = new KeyValuePair<string, SerializableDictionary<string, bool>>();

                resultParent = FilesStateIndex.FirstOrDefault
                        (
                            item => FileFunctions.AddBackSlash(item.Key).ToLower() == DirectoryFullName
                        );

                bool bChecked_File_CheckState_Value_Is_TRUE = false;
                bool bChecked_File_CheckState_Value_Is_FALSE = false;

                if (resultParent.Key != null)
                {
                    // Only files that still exist at folder plus file name are counted, split by
                    // recorded state.
                    bChecked_File_CheckState_Value_Is_TRUE = resultParent.Value.Any(x => x.Value == true && File.Exists(PathEx.Combine(resultParent.Key.RemoveMyComputerString(), x.Key.RemoveMyComputerString())));
                    bChecked_File_CheckState_Value_Is_FALSE = resultParent.Value.Any(x => x.Value == false && File.Exists(PathEx.Combine(resultParent.Key.RemoveMyComputerString(), x.Key.RemoveMyComputerString())));
                }

                var listParentNodeStateData = FilesStateIndex.Where
                                        (item => FileFunctions.AddBackSlash(item.Key).ToLower().StartsWith(DirectoryFullName) == true &&
                                                FileFunctions.AddBackSlash(item.Key).ToLower() != DirectoryFullName);

                bool bHasChildFileNodeMixedState = false;
                bool bHasChildFileNodeTrueState = false;

                var childNodes = listParentNodeStateData.ToDictionary(item => item.Key, item => item.Value);

                // From the code, bHasChildFileNodeMixedState holds whether any existing file under
                // a descendant folder is recorded true, and bHasChildFileNodeTrueState whether any
                // is recorded false.
                bHasChildFileNodeMixedState = childNodes.Any(item => item.Value.Where(y => File.Exists(PathEx.Combine(item.Key.RemoveMyComputerString(), y.Key.RemoveMyComputerString()))).Any(file => file.Value == true));
                bHasChildFileNodeTrueState = childNodes.Any(item => item.Value.Where(y => File.Exists(PathEx.Combine(item.Key.RemoveMyComputerString(), y.Key.RemoveMyComputerString()))).Any(file => file.Value == false));

                if (resultParent.Key != null)
                {
                    // Any unchecked existing file in this folder makes the node mixed, with a
                    // mixed file image, and overrides the folder-based result above.
                    if (bChecked_File_CheckState_Value_Is_FALSE == true)
                    {
                        Node.Checked = true;
                        Node.StateImageIndex = 2;
                        ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = 2;
                        return;
                    }

                    // No recorded checked file exists, so the files show unchecked. The node is
                    // still mixed when it inherits or records checked and has subfolders, or when
                    // checked descendants exist.
                    if (bChecked_File_CheckState_Value_Is_TRUE == false)
                    {
                        ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = 0;

                        if (((bParentNodeState == true || result.Key != null && result.Value.Checked == true) && bHasSubDirectories(Node)) || 
                            bHasChildNodes == true)
                        {
                            Node.Checked = true;
                            Node.StateImageIndex = 2;
                        }
                        else
                        {
                            Node.Checked = false;
                            Node.StateImageIndex = 0; 
                        }
                        return;
                    }

                    // Reaching this line means at least one existing file is recorded checked,
                    // which meets this condition, so the node and its files become mixed.
                    if (bHasChildNodes == true || bHasChildFileNodeMixedState == true || bChecked_File_CheckState_Value_Is_TRUE == true)
                    {
                        Node.Checked = true;
                        Node.StateImageIndex = 2;
                        ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = 2;
                    }
                    else
                    {
                        Node.Checked = bHasParentNode == true ? bParentNodeState : false;
                        Node.StateImageIndex = bHasParentNode == true ? 2 : 0;
                        ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = 0;
                    }
                }
                else
                {
                    // With no entry for this folder itself, any existing recorded file below it,
                    // checked or not, marks the node mixed. The file image then follows the
                    // inherited state: 1 if inherited checked, otherwise 0.
                    if (bHasChildFileNodeTrueState == true || bHasChildFileNodeMixedState == true && bHasChildFileNodeTrueState == true || bHasChildFileNodeMixedState == true)
                    {
                        Node.Checked = true;
                        Node.StateImageIndex = 2;
                        ((TreeNodeTagData)Node.Tag).StateImageIndexForFiles = bHasParentNode == true ? bParentNodeState == true ? 1 : 0 : 0;
                    }
                }
            }
        }

        public void RemoveDeletedFolderEntries()
        {
            // Keys pass through RemoveMyComputerString before they are tested against the disk.
            DirectoryStateIndex.RemoveAll(item => !Directory.Exists(item.Key.RemoveMyComputerString()));
        }

        public void RemoveDeletedFileEntries()
        {
            // Each folder keeps only files that still exist at folder plus file name. The next
            // line then drops folders that this step emptied, so the order of the two lines
            // matters.
            FilesStateIndex = FilesStateIndex.ToDictionary(item => item.Key, item => new SerializableDictionary<string, bool>(item.Value.RemoveAll(y => !File.Exists(PathEx.Combine(item.Key.RemoveMyComputerString(), y.Key.RemoveMyComputerString())))));
            FilesStateIndex = FilesStateIndex.RemoveAll(item => item.Value.Count <= 0);
        }
        
        public void RemoveInvalidEntries(MyNode Node)
        {
            if (DirectoryStateIndex != null)
            {
                #region Remove checked entries whose node on the current path is unchecked
                // Maps the node and every ParentNode1 ancestor to their current images, keyed like
                // the index.
                IList<MyNode> Ancestors = TreeHelpers.GetAncestors(Node, x => x.ParentNode1).ToList();
                Ancestors.Add(Node);
                var AncestorList = Ancestors.ToDictionary(x => FileFunctions.AddBackSlash(x.FullPath).ToLower(), x => x.StateImageIndex);
                // A checked entry is removed when the tree now shows that path as unchecked (image
                // 0). A mixed path, image 2, keeps its entry.
                DirectoryStateIndex = DirectoryStateIndex.RemoveAll(x => AncestorList.ContainsKey(FileFunctions.AddBackSlash(x.Key).ToLower()) && AncestorList[FileFunctions.AddBackSlash(x.Key).ToLower()] == 0 && x.Value.Checked == true);
                #endregion

                #region Remove unchecked entries that have no checked parent entry
                // An unchecked entry matters only beneath a checked recorded ancestor, because
                // unchecked is already the default. IncludeDirFile limits GetParentNode to checked
                // entries.
                DirectoryStateIndex = DirectoryStateIndex.RemoveAll(item => {
                    return item.Value.Checked == false && //--- the node is not checked
                    !GetParentNode(FileFunctions.AddBackSlash(item.Key).ToLower(), true, eListType.IncludeDirFile); //--- and has no checked parent node
                });
                #endregion
            }

            if (FilesStateIndex != null)
            {
                // An unchecked file entry is dropped when its folder, or a recorded ancestor of
                // it, is not recorded checked. Checked file entries are always kept here.
                FilesStateIndex = FilesStateIndex.ToDictionary(item => item.Key, item => new SerializableDictionary<string, bool>(item.Value.RemoveAll(y => y.Value == false && !GetParentNode(FileFunctions.AddBackSlash(item.Key).ToLower(), false, eListType.IncludeDirFile))));
                FilesStateIndex = FilesStateIndex.RemoveAll(item => item.Value.Count <= 0);
            }
        }

        public List<string> GetUserSelectionList(eListType returnedListType,eRequestType requestType,bool bReturnHiddenItems)
        {
            if (DirectoryStateIndex == null)
                return new List<string>();

            // IncludeDirFile selects checked entries and any other type selects unchecked ones.
            // For Backup, a path must exist as a folder or a file. Otherwise, unchecked entries
            // must be existing folders and checked entries existing files.
            return DirectoryStateIndex
                   .Where(x => (x.Value.Checked == GetCheckBoxesStateToCompare(returnedListType)) && 
                            (requestType == eRequestType.Backup ? Directory.Exists(x.Key.RemoveMyComputerString()) || File.Exists(x.Key.RemoveMyComputerString()) :
                                                                    (x.Value.Checked == false && Directory.Exists(x.Key.RemoveMyComputerString())) ||
                                                                    (x.Value.Checked == true && File.Exists(x.Key.RemoveMyComputerString()))))
                   .Select(x => x.Key).ToList();
        }

        public Dictionary<string, TreeNodeDirectoryData> GetUserSelectionDict(eListType returnedListType, eRequestType requestType, bool bReturnHiddenItems)
        {
            if (DirectoryStateIndex == null)
                return new Dictionary<string, TreeNodeDirectoryData>();

            // Applies the same filter as GetUserSelectionList but returns each key with its stored
            // data.
            return DirectoryStateIndex
                   .Where(x => (x.Value.Checked == GetCheckBoxesStateToCompare(returnedListType)) &&
                            (requestType == eRequestType.Backup ? Directory.Exists(x.Key.RemoveMyComputerString()) || File.Exists(x.Key.RemoveMyComputerString()) :
                                                                    (x.Value.Checked == false && Directory.Exists(x.Key.RemoveMyComputerString())) ||
                                                                    (x.Value.Checked == true && File.Exists(x.Key.RemoveMyComputerString()))))
                   .ToDictionary(x => x.Key, x => x.Value);
        }

        public List<string> GetFiles(eListType returnedListType)
        {
            if (FilesStateIndex == null)
                return null;

            // Flattens the file index into lowercased folder-plus-file paths whose state matches
            // the list type. It returns null, not an empty list, when there is no file index.
            return FilesStateIndex.SelectMany(x => x.Value.Where(y => y.Value == GetCheckBoxesStateToCompare(returnedListType)).Select(z => PathEx.Combine(x.Key.ToLower(), z.Key.ToLower()))).ToList();
        }

        public bool bHasSubDirectories(MyNode Node)
        {
            // Two or more children count as subfolders without looking at them.
            if (Node.Nodes.Count > 1)
                return true;

            // A single child is a subfolder when it carries its tag data; one named "Loading." with
            // no Tag is the placeholder of an unexpanded folder, so subfolders are assumed to exist.
            if (Node.Nodes.Count == 1 && (Node.Nodes[0].Tag != null || Node.Nodes[0].Text == "Loading."))
                return true;

            return false;
        }

        public bool GetCheckBoxesStateToCompare(eListType returnedListType)
        {
            // IncludeDirFile stands for checked items, and every other list type for unchecked
            // ones.
            if (returnedListType == eListType.IncludeDirFile)
                return true;

            return false;
        }

        public bool GetNearestChildNode(string FullPath,ref bool childNodeState, eListType listType)
        {
            childNodeState = false;

            if (DirectoryStateIndex == null)
                return false;

            // Returns the first match in ascending key order, together with that entry's checked
            // state.
            KeyValuePair<string, TreeNodeDirectoryData> result = DirectoryStateIndex.OrderBy(item => item.Key).FirstOrDefault
                        (
                            item => FileFunctions.AddBackSlash(item.Key).ToLower().StartsWith(FileFunctions.AddBackSlash(FullPath).ToLower())
                            && FullPath.ToLower() != item.Key.ToLower() && listType == eListType.Both
                            || (listType == eListType.IncludeDirFile ? item.Value.Checked : !item.Value.Checked)
                        );

            if (result.Key != null)
            {
                childNodeState = DirectoryStateIndex[result.Key.ToLower()].Checked;
                return true;
            }

            return false;
        }

        public bool GetParentNode(string FullPath, bool bDoNotReturnSelf, eListType listType)
        {
            bool bParentNodeState = false;
            // Overload for callers that only need to know whether a recorded path was found.
            return GetParentNode(FullPath, ref bParentNodeState, bDoNotReturnSelf,listType);
        }

        public bool GetParentNode(string FullPath, ref bool parentNodeState, bool bDoNotReturnSelf, eListType listType)
        {
            parentNodeState = false;

            if (DirectoryStateIndex == null)
                return false;

            Dictionary<string, TreeNodeDirectoryData> cDict = null;

            try 
            {
                // Works on a copy, so filtering never changes the real index. IncludeDirFile keeps
                // only checked entries, any other non-Both type only unchecked ones.
                cDict = new Dictionary<string, TreeNodeDirectoryData>(DirectoryStateIndex);
                if (listType != eListType.Both)
                    cDict = cDict.RemoveAll(x => (listType == eListType.IncludeDirFile ? !x.Value.Checked : x.Value.Checked));

                // When self is allowed, an entry for the path itself wins over any ancestor entry.
                if (bDoNotReturnSelf == false && cDict.ContainsKey(FileFunctions.AddBackSlash(FullPath).ToLower()) == true)
                {
                    parentNodeState = cDict[FileFunctions.AddBackSlash(FullPath).ToLower()].Checked;
                    return true;
                }

                // Every ancestor key is a prefix of the others, so descending order puts the
                // longest, nearest one first. Example: for c:\a\b\c\ with keys c:\a\ and c:\a\b\,
                // c:\a\b\ is returned.
                KeyValuePair<string, TreeNodeDirectoryData> result = cDict.OrderByDescending(item => item.Key).FirstOrDefault
                        (
                            item => FileFunctions.AddBackSlash(FullPath).ToLower().StartsWith(FileFunctions.AddBackSlash(item.Key).ToLower()) == true
                            && FileFunctions.AddBackSlash(FullPath).ToLower() != FileFunctions.AddBackSlash(item.Key).ToLower()
                        );

                if (result.Key != null)
                {
                    parentNodeState = cDict[FileFunctions.AddBackSlash(result.Key).ToLower()].Checked;
                    return true;
                }

                return false;
            }
            finally
            {
                cDict = null;
            }
        }

        /// <summary>
        /// Splits off the segment before the first backslash, finds or creates a child with exactly
        /// that text in VisibleNodes, and recurses on the rest. It returns the deepest node.
        /// Example: a\b\c yields a, then b\c, and finally returns node c.
        /// </summary>
        public MyNode CreatePath(MyNode nodeList, string path)
        {
            MyNode returnNode = null;

            //--- Get node from 'nodeList' for this 'path'
            string temp;
            int subIndex = path.IndexOf('\\');
            if (subIndex == -1)
            {
                temp = path;
                path = "";
            }
            else
            {
                temp = path.Substring(0, subIndex);
                path = path.Substring(subIndex + 1, path.Length - (subIndex + 1));
            }

            returnNode = null;
            // Text matching is exact and case-sensitive. When several children match, the last one
            // wins.
            foreach (MyNode node in nodeList.VisibleNodes)
            {
                //--- Found this node
                if (node.Text == temp)
                {
                    returnNode = node;
                }
            }
            if (returnNode == null)
            {
                // Nodes created here start checked and are added through AddVisibleNode. An empty
                // segment, as from a doubled backslash, matches or creates a node with empty text.
                returnNode = new MyNode(temp);
                returnNode.Checked = true;
                nodeList.AddVisibleNode(returnNode);
            }

            //--- Recurse to descend this sub-path
            if (path != "")
            {
                return CreatePath(returnNode, path);
            }
            else
            {
                return returnNode;
            }
        }

        /// <summary>
        /// Same walk over a plain node collection, except that new nodes start unchecked, are added
        /// with Nodes.Add, and nothing is returned.
        /// </summary>
        public void CreatePath(TreeNodeCollection nodeList, string path)
        {
            MyNode returnNode = null;

            //--- Get node from 'nodeList' for this 'path'
            string temp;
            int subIndex = path.IndexOf('\\');
            if (subIndex == -1)
            {
                temp = path;
                path = "";
            }
            else
            {
                temp = path.Substring(0, subIndex);
                path = path.Substring(subIndex + 1, path.Length - (subIndex + 1));
            }

            returnNode = null;
            // Each node in the collection is cast to MyNode, so the collection must hold only
            // MyNode instances.
            foreach (MyNode node in nodeList)
            {
                //--- Found this node
                if (node.Text == temp)
                {
                    returnNode = node;
                }
            }
            if (returnNode == null)
            {
                returnNode = new MyNode(temp);
                nodeList.Add(returnNode);
            }

            //--- Recurse to descend this sub-path
            if (path != "")
            {
                CreatePath(returnNode.Nodes, path);
            }
        }
    }
}

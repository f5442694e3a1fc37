/*
 * Builds a tree node that keeps a full list of its child nodes apart from the ones shown, so
 * children can be hidden and brought back without being rebuilt. Each MyNode holds that list in
 * VisibleNodes and a ParentNode1 link to the node that owns it, while the TreeNode Nodes
 * collection holds only what is displayed. Setting Visible on a child makes its owner rebuild
 * Nodes through PopulateChildren from the listed children flagged visible. The add and remove
 * methods differ in whether they change Nodes at once or only the list. TreeNodeTagData and
 * TreeNodeDirectoryData are serializable records for node tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PO;
using QuareRel;

namespace System.Windows.Forms
{
    public class MyNode : TreeNode
    {
        /// <summary>
        /// Every child registered with this node, shown or hidden. Nodes is rebuilt from this list,
        /// so a child present only in Nodes is lost at the next rebuild.
        /// </summary>
        private List<MyNode> LnqGetControlsOfTypeTreeNode;
        /// <summary>
        /// Owner link, set by the add methods and cleared by both RemoveNode overloads and
        /// RemoveHiddenNode. It lets FullPath and Visible reach the owner while the node is out of
        /// Nodes and so has no Parent.
        /// </summary>
        private MyNode ParentNode;
        /// <summary>
        /// Stays false for nodes made with the parameterless constructor, so PopulateChildren
        /// leaves them out until Visible is set.
        /// </summary>
        private bool bVisible = false;

        internal string FullPath
        {
            get
            {
                try
                {
                    // Parent is typed TreeNode, so this branch calls the base TreeNode path, while
                    // the ParentNode branch recurses through this property. Any failure is logged
                    // and yields an empty string.
                    if (this.Parent != null)
                        return QuareRel.PathEx.CombineEx(Parent.FullPath.AddBackSlash(), this.Text);
                    else if (this.ParentNode != null)
                        return QuareRel.PathEx.CombineEx(ParentNode.FullPath.AddBackSlash(), this.Text);
                    else
                        return this.Text;
                }
                catch (Exception ex)
                {
                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("PathEx ", ex);
                    return string.Empty;
                }
            }
        }

        internal string RelativePath
        {
            get
            {
                // Uses the base TreeNode path, so this needs the node to be attached to a TreeView.
                string e = base.FullPath;
                TreeNode root = this;
                while (root.Parent != null)
                    root = root.Parent;
                string dir = root.Text.ToLower();

                // The root node's text is lowercased here, so it is stripped only when the path
                // holds it in lower case.
                return e.Replace(dir + Path.DirectorySeparatorChar, "").Replace(root.Text.ToLower(), "");
            }
        }

        internal List<MyNode> VisibleNodes
        {
            get
            {
                return LnqGetControlsOfTypeTreeNode;
            }
            set
            {
                LnqGetControlsOfTypeTreeNode = value;
            }
        }
        internal MyNode ParentNode1
        {
            get
            {
                return ParentNode;
            }
            set
            {
                ParentNode = value;
            }
        }

        public bool Visible
        {
            get
            {
                return bVisible;
            }
            set
            {
                bVisible = value;
                // The flag is stored first because the owner's rebuild reads it; a node with no
                // owner only stores it.
                SetNodeVisibility();
            }
        }

        private void SetNodeVisibility()
        {
            if (ParentNode1 != null)
                this.ParentNode1.PopulateChildren();
        }

        public MyNode() : base()
        {
            this.VisibleNodes = new List<MyNode>();
        }

        public MyNode(string text) : base(text)
        {
            this.VisibleNodes = new List<MyNode>();
            bVisible = true;
        }

        public MyNode(string text, int imageIndex, int selectedImageIndex) : base(text, imageIndex, selectedImageIndex)
        {
            this.VisibleNodes = new List<MyNode>();
            bVisible = true;
        }

        public void PopulateChildren()
        {
            // Nodes is emptied and refilled in list order from the children flagged visible, so
            // any child added to Nodes directly is dropped.
            this.Nodes.Clear();
            MyNode[] ba = this.VisibleNodes.Where(x => x.Visible).ToArray();
            this.Nodes.AddRange(ba);
        }

        public void AddVisibleNode(MyNode node)
        {
            // A node already in the list is ignored; otherwise it is linked, listed and shown at
            // once, whatever its Visible flag.
            if (!this.VisibleNodes.Contains(node))
            {
                node.ParentNode1 = this;
                this.VisibleNodes.Add(node);
                this.Nodes.Add(node);
            }
        }

        public void AddVisibleNodeToArray(MyNode node)
        {
            // Lists the node without showing it; AddVisibleNodeToTree later shows the whole list
            // in one AddRange.
            if (!this.VisibleNodes.Contains(node))
            {
                node.ParentNode1 = this;
                this.VisibleNodes.Add(node);
            }
        }

        public void AddVisibleNodeToTree()
        {
            // Shows every listed child regardless of its Visible flag. An empty list leaves Nodes
            // untouched rather than clearing it.
            if (this.VisibleNodes.Count > 0)
            {
                MyNode[] ba = this.VisibleNodes.ToArray();
                this.Nodes.Clear();
                this.Nodes.AddRange(ba);
            }
        }

        public void RemoveNode(MyNode node)
        {
            // Unlinks the node and takes it out of both collections; a null node is ignored.
            if (node != null)
            {
                node.ParentNode1 = null;
                this.VisibleNodes.Remove(node);
                if (this.Nodes != null)
                    this.Nodes.Remove(node);
            }
        }

        public void RemoveNode(string nodeName)
        {
            // Matches the first listed child whose Text equals nodeName exactly, case included,
            // then rebuilds Nodes from the list.
            var node1 = this.VisibleNodes.FirstOrDefault(x => x.Text == nodeName);
            if (node1 != null)
            {
                node1.ParentNode1 = null;
                this.VisibleNodes.Remove(node1);
                PopulateChildren();
            }
        }

        public void AddHiddenNode(MyNode node)
        {
            if (!this.VisibleNodes.Contains(node))
            {
                node.ParentNode1 = this;
                this.VisibleNodes.Add(node);
            }
        }

        public void RemoveHiddenNode(string nodeName)
        {
            // Uses the same match as RemoveNode(string), but Nodes is not rebuilt, so a child
            // already shown stays on screen until the next rebuild.
            var node1 = this.VisibleNodes.FirstOrDefault(x => x.Text == nodeName);
            if (node1 != null)
            {
                node1.ParentNode1 = null;
                this.VisibleNodes.Remove(node1);
            }
        }
        public void Clear()
        {
            this.VisibleNodes.Clear();
            PopulateChildren();
        }

        public void ClearNodes(bool bVisibleState)
        {
            // Keeps only the children whose Visible differs from the argument: true drops the
            // shown ones and rebuilds Nodes, while false drops the hidden ones and leaves Nodes as
            // it is. Dropped children keep their ParentNode1 link.
            this.VisibleNodes = this.VisibleNodes.Where(x => x.Visible == !(bVisibleState)).ToList();
            if (bVisibleState == true)
                PopulateChildren();
        }
    }
    [Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "TreeNodeTagData")]
    public class TreeNodeTagData
    {
        /// <summary>
        /// Element names are shortened in XML. bHasFiles and bHasSubDirectories are not written, so
        /// they come back as false after deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlElement("fp")]
        public string FullPath;

        [System.Xml.Serialization.XmlElement("dn")]
        public string DirectoryName;

        [System.Xml.Serialization.XmlIgnore]
        public bool bHasFiles;

        [System.Xml.Serialization.XmlIgnore]
        public bool bHasSubDirectories;

        [System.Xml.Serialization.XmlElement("sif")]
        public int StateImageIndexForFiles;

        [System.Xml.Serialization.XmlElement("bid")]
        public bool bIsDir = true;

        /// <summary>
        /// FileAttributes flags are stored as an int, ReadOnly by default.
        /// </summary>
        [System.Xml.Serialization.XmlElement("fa")]
        public int Attributes = (int)FileAttributes.ReadOnly;

        private object omTag;
        public object Tag
        {
            get { return omTag; }
            set { omTag = value; }
        }
    }

    [Serializable]
    public class TreeNodeDirectoryData
    {
        public bool bIsDir = true;
        /// <summary>
        /// Level starts at -1, and Tag is left out of XML serialization.
        /// </summary>
        public int Level = -1;
        public bool Checked;
        public int Attributes = (int)FileAttributes.ReadOnly;

        private object omTag;
        [System.Xml.Serialization.XmlIgnore]
        public object Tag
        {
            get { return omTag; }
            set { omTag = value; }
        }
    }
}

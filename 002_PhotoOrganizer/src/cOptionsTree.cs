using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static PhotoOrganizer.AutoResponse;

namespace PhotoOrganizer
{
    /// <summary>
    /// Describes one node of the browse tree; nodes link to their parent by id through ParentNode
    /// rather than by reference.
    /// </summary>
    public class cOptionsTree
    {
        /// <summary>
        /// Padding added after a node's text, so the text is not cut off when the node is drawn bold.
        /// </summary>
        public const string ExtraSpace = "    ";

        private int m_nodeId;
        /// <summary>
        /// Gets or sets the value for the node id.
        /// </summary>
        public int NodeId
        {
            get { return m_nodeId; }
            set { m_nodeId = value; }
        }

        private cEnums.eNodeType m_nodeType;
        /// <summary>
        /// Gets or sets the value for the type of tree node.
        /// </summary>
        public cEnums.eNodeType NodeType
        {
            get { return m_nodeType; }
            set { m_nodeType = value; }
        }

        private string m_nodeText;
        /// <summary>
        /// Gets or sets the text value for the node.
        /// </summary>
        public string NodeText
        {
            get { return m_nodeText; }
            set { m_nodeText = value; }
        }

        /// <summary>
        /// Holds the NodeId of the parent node, not a TreeNode reference, so lookups go through the
        /// id.
        /// </summary>
        private int m_parentNode;
        /// <summary>
        /// Gets or sets the value for the parent node of the node.
        /// </summary>
        public int ParentNode 
        {
            get { return m_parentNode; }
            set { m_parentNode = value; }
        }


        /// <summary>
        /// Lets a node that was already expanded skip rebuilding its children when it is expanded
        /// again.
        /// </summary>
        private bool m_isExpand;
        /// <summary>
        /// Gets or sets a boolean value to check if the node has previuosly been expanded.
        /// </summary>
        public bool IsExpand
        {
            get { return m_isExpand; }
            set { m_isExpand = value; }
        }

        /// <summary>
        /// Index into the ImageList attached to the TreeView; it must fall within that list's range
        /// or no icon is drawn.
        /// </summary>
        private int m_imageIndex;
        /// <summary>
        /// Gets or sets the image index used to bind the images for a particular node in the list of images given
        /// for the tree view control.
        /// </summary>
        public int ImageIndex
        {
            get { return m_imageIndex; }
            set { m_imageIndex = value; }
        }

        /// <summary>
        /// Typed as object so one node class can carry either a csFolderNodeInfo or a
        /// csDateTakenNodeInfo; callers must cast by NodeType.
        /// </summary>
        private object m_nodeInfoObject;
        /// <summary>
        /// Gets or sets the object property that encapsulates the information of each of the nodes in the tree view.
        /// </summary>
        public object NodeInfoObject
        {
            get { return m_nodeInfoObject; }
            set { m_nodeInfoObject = value; }
        }

        /// <summary>
        /// Stored so a mouse click can be tested against the expand or collapse button area of the
        /// node.
        /// </summary>
        private RECT m_rectExpandCollapse;
        /// <summary>
        /// Gets or sets the rectangle property used to define the bounds of the expand the collapse button of the node tree.
        /// </summary>
        public RECT ExpandCollapseBound
        {
            get { return m_rectExpandCollapse; }
            set { m_rectExpandCollapse = value; }
        }

        private string m_albumCoverPath;
        /// <summary>
        /// Gets or sets the string value for the absolute path of the image which is the cover of the node tree.
        /// </summary>
        public string AlbumCoverPath
        {
            get { return m_albumCoverPath; }
            set { m_albumCoverPath = value; }
        }
    }

    /// <summary>
    /// Date information for a node in the date-taken tree.
    /// </summary>
    public class csDateTakenNodeInfo
    {
        /// <summary>
        /// All marks a node that spans every date rather than one year, month or day.
        /// </summary>
        public enum eDatePartType
        {
            Year,
            Month,
            Day,
            All
        }

        private eDatePartType m_dateType;
        /// <summary>
        /// Gets or sets the node date type, which can either a year, a month or day node.
        /// </summary>
        public eDatePartType dateType
        {
            get { return m_dateType; }
            set { m_dateType = value; }
        }

        /// <summary>
        /// For Year or Month nodes only the year, or year and month, parts of this value are
        /// meaningful.
        /// </summary>
        private DateTime m_dateTime;
        /// <summary>
        /// Gets or sets the date of the node.
        /// </summary>
        public DateTime dateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }
    }

    /// <summary>
    /// Groups the day numbers that have images within a single month.
    /// </summary>
    public class csDatesInMonth
    {
        private DateTime m_dateTime;
        /// <summary>
        /// Gets or sets the date time property, to get the month of the given dates in a particular month.
        /// </summary>
        public DateTime dateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }

        /// <summary>
        /// Day-of-month numbers, e.g. 3 and 17 for images taken on the 3rd and 17th; it stays null
        /// until assigned.
        /// </summary>
        private List<int> m_datesInMonth;
        /// <summary>
        /// Gets or sets the list of images dates for a particular month.
        /// </summary>
        public List<int> DatesListInMonth
        {
            get { return m_datesInMonth; }
            set { m_datesInMonth = value; }
        }
    }

    /// <summary>
    /// csFolderNodeInfo contains the information for the Folder node, namely the full path and the lastModified date.
    /// </summary>
    public class csFolderNodeInfo
    {
        /// <summary>
        /// Gets or sets the last modified date.
        /// </summary>
        public DateTime lastModifiedDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the folder path.
        /// </summary>
        public string folderPath
        {
            get;
            set;
        }
    }

}

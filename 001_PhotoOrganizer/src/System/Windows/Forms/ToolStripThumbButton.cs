namespace System.Windows.Forms
{
    /// <summary>
    /// Menu entry of the thumbnail-view and sort menus (a checkable ToolStripMenuItem with a text).
    /// </summary>
    public class ToolStripThumbButton : ToolStripMenuItem
    {
        public ToolStripThumbButton(string sText)
            : base(sText)
        {
        }
    }
}

using QuareRel.Engine;

namespace PO
{
    /// <summary>
    /// Numbered message texts of the folder trees. Message 73 is the name of the tree's top-level
    /// computer entry, the text cFunctionalities.CreateTreeForMyComputer gives that node.
    /// </summary>
    public static class MessageString
    {
        public static string GetMessageString(int nMessageId)
        {
            switch (nMessageId)
            {
                case 73:
                    return cResourceManager.LoadString("FrmFilterUserControl059");
                default:
                    return string.Empty;
            }
        }
    }
}

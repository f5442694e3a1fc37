using System.Drawing;

namespace PhotoOrganizer
{
    public partial class cExifInfo
    {
        /// <summary>
        /// Reads an image already open for the photo under key in the UI's list (cGlobal.listImageFileInfo).
        /// This piece stands apart because it reaches the UI's globals.
        /// </summary>
        public cExifInfo(int key, Image oImage) : this(oImage, key, ref cGlobal.listImageFileInfo, false)
        {
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PhotoOrganizerCore;

namespace PhotoOrganizer
{
    /// <summary>
    /// Turns a photo on disk a quarter turn, left ("L") or right ("R"), and saves it in its own
    /// format.
    /// </summary>
    public class FRotate
    {
        public void rotate(string sDirection, cImageFileInfo image)
        {
            if (image == null || image.fileItem == null)
                return;
            string sPath = image.fileItem.FullPath;
            try
            {
                if (!File.Exists(sPath))
                    return;
                string sTemp = sPath + ".rotate.tmp";
                using (FileStream fs = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (Image img = Image.FromStream(fs))
                {
                    ImageFormat format = img.RawFormat;
                    img.RotateFlip(sDirection == "L" ? RotateFlipType.Rotate270FlipNone : RotateFlipType.Rotate90FlipNone);
                    img.Save(sTemp, format);
                }
                File.Copy(sTemp, sPath, true);
                File.Delete(sTemp);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FRotate.rotate", ex, false);
            }
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    // Organizing by date rests on cExifInfo reading a photo's capture date (EXIF DateTimeOriginal).
    public class ExifInfoTests
    {
        [Fact]
        public void ReadsCaptureDateAndModel_FromAJpegWithExif()
        {
            string sPath = Path.Combine(Path.GetTempPath(), "po_exif_" + Guid.NewGuid().ToString("N") + ".jpg");
            try
            {
                File.WriteAllBytes(sPath, JpegWithExif("TestCam", "2019:07:14 10:20:30"));

                cExifInfo oExif = new cExifInfo(sPath);

                Assert.Equal(new DateTime(2019, 7, 14, 10, 20, 30), oExif.CaptureDate);
                Assert.Equal("TestCam", oExif.CameraModel);
                Assert.Equal(new Size(8, 8), oExif.ImageDimension);
            }
            finally
            {
                File.Delete(sPath);
            }
        }

        [Fact]
        public void LeavesCaptureDateAtMinValue_WhenThePhotoHasNoExifDate()
        {
            string sPath = Path.Combine(Path.GetTempPath(), "po_exif_" + Guid.NewGuid().ToString("N") + ".jpg");
            try
            {
                using (Bitmap bmp = new Bitmap(8, 8))
                    bmp.Save(sPath, ImageFormat.Jpeg);

                Assert.Equal(DateTime.MinValue, new cExifInfo(sPath).CaptureDate);
            }
            finally
            {
                File.Delete(sPath);
            }
        }

        // An 8x8 JPEG with an APP1 EXIF segment: IFD0 holds Model and the Exif IFD pointer, the Exif IFD holds DateTimeOriginal.
        private static byte[] JpegWithExif(string sModel, string sDate)
        {
            byte[] bJpeg;
            using (Bitmap bmp = new Bitmap(8, 8))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                bJpeg = ms.ToArray();
            }

            byte[] bModel = Encoding.ASCII.GetBytes(sModel + "\0");
            byte[] bDate = Encoding.ASCII.GetBytes(sDate + "\0");
            MemoryStream tiff = new MemoryStream();
            BinaryWriter w = new BinaryWriter(tiff);
            w.Write(Encoding.ASCII.GetBytes("II")); w.Write((ushort)42); w.Write((uint)8);
            w.Write((ushort)2);
            w.Write((ushort)0x0110); w.Write((ushort)2); w.Write((uint)bModel.Length); w.Write((uint)56);
            w.Write((ushort)0x8769); w.Write((ushort)4); w.Write((uint)1); w.Write((uint)38);
            w.Write((uint)0);
            w.Write((ushort)1);
            w.Write((ushort)0x9003); w.Write((ushort)2); w.Write((uint)bDate.Length); w.Write((uint)(56 + bModel.Length));
            w.Write((uint)0);
            w.Write(bModel); w.Write(bDate);
            w.Flush();

            byte[] bExif = Encoding.ASCII.GetBytes("Exif\0\0");
            int nLength = 2 + bExif.Length + (int)tiff.Length;
            MemoryStream jpeg = new MemoryStream();
            jpeg.Write(bJpeg, 0, 2);
            jpeg.WriteByte(0xFF); jpeg.WriteByte(0xE1); jpeg.WriteByte((byte)(nLength >> 8)); jpeg.WriteByte((byte)nLength);
            jpeg.Write(bExif, 0, bExif.Length);
            jpeg.Write(tiff.ToArray(), 0, (int)tiff.Length);
            jpeg.Write(bJpeg, 2, bJpeg.Length - 2);
            return jpeg.ToArray();
        }
    }
}

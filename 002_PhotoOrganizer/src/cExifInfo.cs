using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;

namespace PhotoOrganizer
{
    /// <summary>
    /// What the photo organizer keeps of a photo's EXIF: capture date, camera maker and model, size, resolution,
    /// orientation, ISO and GPS position, with the file's size and times. The image's property items are read first
    /// (GDI+ on Windows); where they hold no EXIF (libgdiplus under Mono does not read it), the file itself is read
    /// with MetadataExtractor. A photo without a capture date keeps DateTime.MinValue, the "no date" value the rest
    /// of the program tests for.
    /// </summary>
    public partial class cExifInfo
    {
        #region EXIF tags
        private const int TAG_GPS_LATITUDE_REF = 0x0001;
        private const int TAG_GPS_LATITUDE = 0x0002;
        private const int TAG_GPS_LONGITUDE_REF = 0x0003;
        private const int TAG_GPS_LONGITUDE = 0x0004;
        private const int TAG_MAKE = 0x010F;
        private const int TAG_MODEL = 0x0110;
        private const int TAG_ORIENTATION = 0x0112;
        private const int TAG_ISO = 0x8827;
        private const int TAG_DATE_TIME_ORIGINAL = 0x9003;
        private const int TAG_DATE_TIME_DIGITIZED = 0x9004;
        #endregion

        #region Properties
        /// <summary>
        /// The ExifInfo row's id; negative until the row is inserted.
        /// </summary>
        public int FileExifId { get; set; } = -1;
        public DateTime CaptureDate { get; set; } = DateTime.MinValue;
        public DateTime dateCreated { get; set; }
        public DateTime dateModified { get; set; }
        public long FileSize { get; set; }
        public string CameraMaker { get; set; }
        public string CameraModel { get; set; }
        /// <summary>
        /// The EXIF orientation value as text ("1" to "8"); null when the photo has none.
        /// </summary>
        public string Orientation { get; set; }
        public string ISOSpeedRating { get; set; }
        public Size ImageDimension { get; set; }
        public float HorizontalResolution { get; set; }
        public float VerticalResolution { get; set; }
        public double latitudeDegree { get; set; }
        public double longitudeDegree { get; set; }

        public Size Dimensions
        {
            get { return ImageDimension; }
        }

        public int ImageWidth
        {
            get { return ImageDimension.Width; }
        }

        public int ImageHeight
        {
            get { return ImageDimension.Height; }
        }
        #endregion

        #region Constructors
        public cExifInfo()
        {
        }

        /// <summary>
        /// Reads the photo at sFilePath. Throws when the file is not an image.
        /// </summary>
        public cExifInfo(string sFilePath)
        {
            using (FileStream fs = File.OpenRead(sFilePath))
            using (Image oImage = Image.FromStream(fs, false, false))
            {
                ReadExif(oImage, sFilePath);
            }
            SetFileFacts(new FileInfo(sFilePath));
        }

        /// <summary>
        /// Reads an image already open; the file's size and times come from the scanned file item under key.
        /// </summary>
        public cExifInfo(Image oImage, int key, ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo, bool bReadFileTimes)
        {
            cImageFileInfo oImageFileInfo = null;
            if (listImageFileInfo != null)
                listImageFileInfo.TryGetValue(key, out oImageFileInfo);

            string sFilePath = (oImageFileInfo != null && oImageFileInfo.fileItem != null) ? oImageFileInfo.fileItem.FullPath : null;
            ReadExif(oImage, sFilePath);

            if (oImageFileInfo != null && oImageFileInfo.fileItem != null)
            {
                FileSize = oImageFileInfo.fileItem.FileSize;
                dateCreated = oImageFileInfo.fileItem.CreationTime;
                dateModified = oImageFileInfo.fileItem.LastWriteTime;
                if (bReadFileTimes && File.Exists(sFilePath))
                    SetFileFacts(new FileInfo(sFilePath));
            }
        }
        #endregion

        #region Reading
        private void ReadExif(Image oImage, string sFilePath)
        {
            ImageDimension = oImage.Size;
            HorizontalResolution = oImage.HorizontalResolution;
            VerticalResolution = oImage.VerticalResolution;

            if (!ReadPropertyItems(oImage) && !string.IsNullOrEmpty(sFilePath) && File.Exists(sFilePath))
                ReadMetadata(sFilePath);
        }

        /// <summary>
        /// False when the image holds no EXIF property items.
        /// </summary>
        private bool ReadPropertyItems(Image oImage)
        {
            PropertyItem[] oItems;
            try
            {
                oItems = oImage.PropertyItems;
            }
            catch (Exception)
            {
                return false;
            }
            if (oItems == null || oItems.Length == 0)
                return false;

            bool bFound = false;
            foreach (PropertyItem oItem in oItems)
            {
                switch (oItem.Id)
                {
                    case TAG_DATE_TIME_ORIGINAL:
                        CaptureDate = ParseExifDate(GetAscii(oItem));
                        bFound = true;
                        break;
                    case TAG_DATE_TIME_DIGITIZED:
                        if (CaptureDate == DateTime.MinValue)
                            CaptureDate = ParseExifDate(GetAscii(oItem));
                        bFound = true;
                        break;
                    case TAG_MAKE:
                        CameraMaker = GetAscii(oItem);
                        bFound = true;
                        break;
                    case TAG_MODEL:
                        CameraModel = GetAscii(oItem);
                        bFound = true;
                        break;
                    case TAG_ORIENTATION:
                        Orientation = BitConverter.ToUInt16(oItem.Value, 0).ToString();
                        bFound = true;
                        break;
                    case TAG_ISO:
                        ISOSpeedRating = BitConverter.ToUInt16(oItem.Value, 0).ToString();
                        bFound = true;
                        break;
                }
            }

            PropertyItem oLat = oItems.FirstOrDefault(x => x.Id == TAG_GPS_LATITUDE);
            PropertyItem oLon = oItems.FirstOrDefault(x => x.Id == TAG_GPS_LONGITUDE);
            if (oLat != null && oLon != null)
            {
                PropertyItem oLatRef = oItems.FirstOrDefault(x => x.Id == TAG_GPS_LATITUDE_REF);
                PropertyItem oLonRef = oItems.FirstOrDefault(x => x.Id == TAG_GPS_LONGITUDE_REF);
                latitudeDegree = GetDegrees(oLat) * (oLatRef != null && GetAscii(oLatRef) == "S" ? -1 : 1);
                longitudeDegree = GetDegrees(oLon) * (oLonRef != null && GetAscii(oLonRef) == "W" ? -1 : 1);
                bFound = true;
            }
            return bFound;
        }

        private void ReadMetadata(string sFilePath)
        {
            try
            {
                var oDirectories = ImageMetadataReader.ReadMetadata(sFilePath);
                ExifSubIfdDirectory oSubIfd = oDirectories.OfType<ExifSubIfdDirectory>().FirstOrDefault();
                ExifIfd0Directory oIfd0 = oDirectories.OfType<ExifIfd0Directory>().FirstOrDefault();
                GpsDirectory oGps = oDirectories.OfType<GpsDirectory>().FirstOrDefault();

                DateTime dtCapture;
                if (oSubIfd != null && (oSubIfd.TryGetDateTime(ExifDirectoryBase.TagDateTimeOriginal, out dtCapture)
                                        || oSubIfd.TryGetDateTime(ExifDirectoryBase.TagDateTimeDigitized, out dtCapture)))
                    CaptureDate = dtCapture;

                if (oIfd0 != null)
                {
                    CameraMaker = TrimValue(oIfd0.GetString(ExifDirectoryBase.TagMake)) ?? CameraMaker;
                    CameraModel = TrimValue(oIfd0.GetString(ExifDirectoryBase.TagModel)) ?? CameraModel;
                    int nOrientation;
                    if (oIfd0.TryGetInt32(ExifDirectoryBase.TagOrientation, out nOrientation))
                        Orientation = nOrientation.ToString();
                }

                int nIso;
                if (oSubIfd != null && oSubIfd.TryGetInt32(ExifDirectoryBase.TagIsoEquivalent, out nIso))
                    ISOSpeedRating = nIso.ToString();

                GeoLocation oLocation = oGps != null ? oGps.GetGeoLocation() : null;
                if (oLocation != null)
                {
                    latitudeDegree = oLocation.Latitude;
                    longitudeDegree = oLocation.Longitude;
                }
            }
            catch (ImageProcessingException)
            {
            }
            catch (IOException)
            {
            }
        }

        private void SetFileFacts(FileInfo oFileInfo)
        {
            FileSize = oFileInfo.Length;
            dateCreated = oFileInfo.CreationTime;
            dateModified = oFileInfo.LastWriteTime;
        }
        #endregion

        #region Helpers
        private static string GetAscii(PropertyItem oItem)
        {
            return TrimValue(Encoding.ASCII.GetString(oItem.Value));
        }

        private static string TrimValue(string sValue)
        {
            return sValue == null ? null : sValue.TrimEnd('\0').Trim();
        }

        /// <summary>
        /// "yyyy:MM:dd HH:mm:ss"; DateTime.MinValue when the text is no such date.
        /// </summary>
        private static DateTime ParseExifDate(string sValue)
        {
            DateTime dt;
            if (DateTime.TryParseExact(sValue, "yyyy:MM:dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                                       System.Globalization.DateTimeStyles.None, out dt))
                return dt;
            return DateTime.MinValue;
        }

        /// <summary>
        /// Degrees, minutes and seconds (three rationals) as degrees.
        /// </summary>
        private static double GetDegrees(PropertyItem oItem)
        {
            double dResult = 0;
            for (int i = 0; i < 3 && (i * 8 + 8) <= oItem.Value.Length; i++)
            {
                uint nNumerator = BitConverter.ToUInt32(oItem.Value, i * 8);
                uint nDenominator = BitConverter.ToUInt32(oItem.Value, i * 8 + 4);
                if (nDenominator != 0)
                    dResult += (double)nNumerator / nDenominator / Math.Pow(60, i);
            }
            return dResult;
        }
        #endregion
    }
}

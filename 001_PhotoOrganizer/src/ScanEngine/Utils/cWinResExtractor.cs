/*
 * Loads a Windows module as data and reads bitmaps, icons, images and strings from its resources.
 * The module handle is kept in the shared field hMod. One of the InitializeResourceDll overloads
 * must succeed before the image getters do anything, and FreeResourceDll releases the handle
 * afterwards. Each image getter finds the resource, copies its raw bytes into a managed array and
 * decodes them through a MemoryStream. GetStringFromResource runs the whole load, read and free
 * cycle itself. Failures are caught, logged through cGlobal.oUtils.WriteToFile, and returned as
 * null or an empty string.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using QuareRel.Engine;

namespace ScanEngine.Utils
{
    public class cWinResExtractor : object
    {
		/// <summary>
		/// Module handle shared by every method. IntPtr.Zero means nothing is loaded, and the image
		/// getters then return null without calling the resource APIs.
		/// </summary>
		public IntPtr hMod = IntPtr.Zero;

        public bool InitializeResourceDll()
        {
			bool initGood = false;
			// hMod is cleared before the load, so a failed load leaves it at IntPtr.Zero rather
			// than holding an earlier value.
			hMod = IntPtr.Zero;
			try
			{
				
				// The module file name comes from GetClearMString and is joined to
				// Application.StartupPath, so the file must sit beside the executable. 0x00000002
				// is passed as the LoadLibraryEx flags argument.
				hMod = cWin32APIs.LoadLibraryEx(QuareRel.PathEx.Combine(Application.StartupPath, cMySpecialCodes.MySpecialCodes.GetClearMString(-1635286515 >> 2 ^ -407419749)), IntPtr.Zero, 0x00000002);
				if (hMod != IntPtr.Zero)
				{
					initGood=true;
				}
			}
			catch (Exception exp)
			{
				ScanEngine.cGlobal.oUtils.WriteToFile(string.Format(cMySpecialCodes.MySpecialCodes.GetClearMString(807423030 ^ -1962634228 ^ -1154319360), exp.Message));
			}
			return initGood;
		}	

		/// <summary>
		/// Works like the parameterless overload, but takes the module path from the caller
		/// unchanged.
		/// </summary>
		public bool InitializeResourceDll(string dllName)
        {
			bool initGood = false;
			hMod = IntPtr.Zero;
			try
			{

				hMod = cWin32APIs.LoadLibraryEx(dllName, IntPtr.Zero, 0x00000002);
				if (hMod != IntPtr.Zero)
				{
					initGood = true;
				}
			}
			catch (Exception exp)
			{
				ScanEngine.cGlobal.oUtils.WriteToFile(string.Format(cMySpecialCodes.MySpecialCodes.GetClearMString(786435726 ^ 1605505112 ^ 1900329708), exp.Message));
			}
			return initGood;
		}

		public void FreeResourceDll()
        {
            try
            {
				// Only a nonzero handle is released. hMod keeps its value after the release, so
				// the getters still see it as nonzero.
				if (hMod != IntPtr.Zero)
				{
					cWin32APIs.FreeLibrary(hMod);
				}
            }
			catch (Exception exp)
			{
				ScanEngine.cGlobal.oUtils.WriteToFile(string.Format(cMySpecialCodes.MySpecialCodes.GetClearMString((234994766 - -76742482) ^ 310517552), exp.Message));
			}
		}

        public Bitmap GetBMPFromResource(string sName, string sType)
        {
            Bitmap resBmp = null;
            try
            {
                if (hMod != IntPtr.Zero)
				{
					// If the name or type is not found, the resource size comes back as zero and
					// the byte array is empty. Decoding then throws, the catch logs the error, and
					// null is returned.
					IntPtr hResource = cWin32APIs.FindResource(hMod, sName, sType);
					UInt32 imageSize = cWin32APIs.SizeofResource(hMod, hResource);
					IntPtr pResource = cWin32APIs.LoadResource(hMod, hResource);
					//Create a byte array to hold the data
				    byte[] bytesPNG = new byte[imageSize];
	 
				    //Copy the EXE/DLL data to a byte array
				    System.Runtime.InteropServices.Marshal.Copy(pResource, bytesPNG, 0, (int)imageSize);
	 
				    //Create a memory stream from the EXE/DLL PNG array
				    MemoryStream m = new MemoryStream(bytesPNG);
				    {
					    //Create an image with the MemoryStream
					    resBmp = (Bitmap)Image.FromStream(m);
				    }
				}
            }
			catch (Exception exp)
			{
				ScanEngine.cGlobal.oUtils.WriteToFile(string.Format(cMySpecialCodes.MySpecialCodes.GetClearMString(unchecked(-1814484548 - 465440626) ^ 2014166672), exp.Message));
			}
			return resBmp;
        }




        public Icon GetICOFromResource(string sName, string sType)
        {
            Icon resIcon = null;
            try
            {
                if (hMod != IntPtr.Zero)
                {
                    IntPtr hResource = cWin32APIs.FindResource(hMod, sName, sType);
                    UInt32 imageSize = cWin32APIs.SizeofResource(hMod, hResource);
                    IntPtr pResource = cWin32APIs.LoadResource(hMod, hResource);
                    //Create a byte array to hold the data
                    byte[] bytesIcon = new byte[imageSize];

                    //Copy the EXE/DLL data to a byte array
                    System.Runtime.InteropServices.Marshal.Copy(pResource, bytesIcon, 0, (int)imageSize);

                    //Create a memory stream from the EXE/DLL icon array
                    using (MemoryStream m = new MemoryStream(bytesIcon))
                    {
                        //Create an icon with the MemoryStream
                        resIcon = new Icon(m);
                    }
                }
            }
            catch (Exception exp)
            {
                ScanEngine.cGlobal.oUtils.WriteToFile(string.Format(cMySpecialCodes.MySpecialCodes.GetClearMString(~-2100254344 ^ 2100949933), exp.Message));
            }
            return resIcon;
        }


        /// <summary>
        /// Follows the same steps as GetBMPFromResource but returns the decoded Image without a
        /// cast. Non-bitmap formats are therefore not rejected.
        /// </summary>
        public Image GetImageFromResource(string sName, string sType)
		{
			Image resImage = null;
			try
			{
                if (hMod != IntPtr.Zero)
                {
                    IntPtr hResource = cWin32APIs.FindResource(hMod, sName, sType);
                    UInt32 imageSize = cWin32APIs.SizeofResource(hMod, hResource);
                    IntPtr pResource = cWin32APIs.LoadResource(hMod, hResource);
                    //Create a byte array to hold the data
                    byte[] bytesPNG = new byte[imageSize];

                    //Copy the EXE/DLL data to a byte array
                    System.Runtime.InteropServices.Marshal.Copy(pResource, bytesPNG, 0, (int)imageSize);

                    //Create a memory stream from the EXE/DLL PNG array
                    MemoryStream m = new MemoryStream(bytesPNG);
                    {
                        //Create an image with the MemoryStream
                        resImage = Image.FromStream(m);
                    }
                }
			}
			catch (Exception exp)
			{
				ScanEngine.cGlobal.oUtils.WriteToFile(string.Format(cMySpecialCodes.MySpecialCodes.GetClearMString(1557183515 >> 5 ^ 49291418), exp.Message));
			}
			return resImage;

		}

        /// <summary>
        /// Loads sdllname into hMod, replacing any handle the object held. It then reads string id
        /// sName into a 5000-character buffer and frees the module again. A longer string comes
        /// back cut to what fits in the buffer.
        /// </summary>
        public string GetStringFromResource(string sdllname, int sName)
        { 
			string resString = string.Empty;
			try
			{
				InitializeResourceDll(sdllname);
				StringBuilder resb = new StringBuilder(5000);
				cWin32APIs.LoadString(hMod, sName, resb, 5000);
				resString = resb.ToString();
				FreeResourceDll();
			}
			catch (Exception exp)
			{
				ScanEngine.cGlobal.oUtils.WriteToFile(string.Format(cMySpecialCodes.MySpecialCodes.GetClearMString(-111267607 ^ -112683737), exp.Message));
			}
			return resString;
		}
	}
}

/*
 * Makes rsync signature and delta files through a native wrapper, with every temporary file kept
 * under the global temp path. GetFileSignature has the native code write a signature to a randomly
 * named temp file, reads it into a byte array, then deletes the file. GetFileDelta writes those
 * signature bytes back under the same name, which is shared through the global File_Sig setting,
 * so GetFileSignature must run first. It then builds a delta, hashes it with MD5 and renames it
 * for upload. Any exception is logged and gives -1.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using QuareRel;
using Engine = QuareRel.Engine;

/// <summary>
/// Wraps the native rsync wrapper: builds a signature of a local file and a delta against a stored
/// signature, both as temporary files under the global temp path. Methods return the native result
/// code, or -1 if an exception occurs.
/// </summary>
public class RSyncCaller
{

    public enum rs_result
    {
        /// <summary>
        /// Only 0 (RS_DONE) counts as success in the methods below; any other native code is passed
        /// straight back to the caller.
        /// </summary>
        RS_DONE = 0,
        RS_BLOCKED = 1,
        RS_RUNNING = 2,
        RS_TEST_SKIPPED = 77,
        RS_IO_ERROR = 100,
        RS_SYNTAX_ERROR = 101,
        RS_MEM_ERROR = 102,
        RS_INPUT_ENDED = 103,
        RS_BAD_MAGIC = 104,
        RS_UNIMPLEMENTED = 105,
        RS_CORRUPT = 106,
        RS_INTERNAL_ERROR = 107,
        RS_PARAM_ERROR = 108
    }

    //Create Signature
    [DllImport("FSLibRsyncWrapper.dll", EntryPoint = "#9")]
    public static extern int generate_sig(string src_file_path, string sig_file_path);

    //Create delta
    [DllImport("FSLibRsyncWrapper.dll", EntryPoint = "#10")]
    public static extern int generate_delta(string src_file_path, string sig_file_path, string delta_file_path);

    //Apply delta
    [DllImport("FSLibRsyncWrapper.dll", EntryPoint = "#12")]
    public static extern int apply_delta(string src_file_path, string delta_file_path, string new_file_path);

    //Returns signature of local file
    public static int GetFileSignature(string sFilePath, ref byte[] byteFile_Sig, ref int nSigLength)
    {

        string sFileSigPath = string.Empty;
        FileStream oStream = null;

        int nResult = -1;

        try
        {
            // The random name is kept in global settings because GetFileDelta rebuilds the
            // signature path from it.
            Engine.Settings.cGlobalSettings.File_Sig = Path.GetRandomFileName();
            sFileSigPath = PathEx.Combine(Engine.Settings.cGlobalSettings.sTempPath, Engine.Settings.cGlobalSettings.File_Sig);

            // The native call writes into this directory, so it has to exist before generate_sig
            // runs.
            if (!Directory.Exists(Engine.Settings.cGlobalSettings.sTempPath))
                Directory.CreateDirectory(Engine.Settings.cGlobalSettings.sTempPath);

            nResult = generate_sig(sFilePath, sFileSigPath);

            // A signature is read only when the call returns 0 and the file exists; otherwise the
            // native code comes back and byteFile_Sig and nSigLength keep the values they were
            // passed with.
            if ((File.Exists(sFileSigPath) && nResult == 0))
            {

                oStream = File.OpenRead(sFileSigPath);
                // Convert.ToInt32 throws OverflowException for signatures over 2 GB; the catch
                // then returns -1.
                nSigLength = Convert.ToInt32(oStream.Length);


                byteFile_Sig = new byte[nSigLength];

                oStream.Read(byteFile_Sig, 0, nSigLength);
                oStream.Close();
                oStream = null;

                // The temporary signature is deleted only on this success path, once its bytes are
                // in memory.
                File.Delete(sFileSigPath);

                return nResult;

            }
            else
            {
                return nResult;
            }
        }
        catch (Exception oEx)
        {
            Engine.Settings.cGlobalSettings.oLogger.WriteLogException("Function GetFileSignature - sFilePath : " + sFilePath, oEx);
            return -1;
        }
        finally
        {

            // This close runs only if an exception was thrown after File.OpenRead and before the
            // stream was closed in the try block.
            if ((oStream != null))
            {
                oStream.Close();
                oStream = null;
            }

        }

    }

    public static int GetFileDelta(string sFilePath, ref byte[] byteFile_Sig, int nSigLength, ref string sFilePathToUpload, ref string sFileHash, ref long nFileSize)
    {

        int nResult = -1;
        string sFileSigPath = string.Empty;
        string sDeltaFilePath = string.Empty;
        FileStream oStream = null;
        cFileHashAlgorithm oHash = null;

        try
        {

            // This reuses the File_Sig name from the latest GetFileSignature call, so a call made
            // without it writes to whatever name that setting holds.
            sFileSigPath = PathEx.Combine(Engine.Settings.cGlobalSettings.sTempPath, Engine.Settings.cGlobalSettings.File_Sig);
            sDeltaFilePath = PathEx.Combine(Engine.Settings.cGlobalSettings.sTempPath, Path.GetRandomFileName());


            if (!Directory.Exists(Engine.Settings.cGlobalSettings.sTempPath))
                Directory.CreateDirectory(Engine.Settings.cGlobalSettings.sTempPath);

            using (oStream = File.OpenWrite(sFileSigPath))
            {
                // nSigLength must not exceed byteFile_Sig.Length, or Write throws and the method
                // returns -1.
                oStream.Write(byteFile_Sig, 0, nSigLength);
                oStream.Close();
            }
            oStream = null;


            nResult = generate_delta(sFilePath, sFileSigPath, sDeltaFilePath);

            // If the native call fails, the code is returned and sFilePathToUpload, sFileHash and
            // nFileSize keep the values they were passed with.
            if (nResult != 0)
                return nResult;


            oHash = new cFileHashAlgorithm();

            //hash delta file
            sFileHash = oHash.GetMd5Hash(sDeltaFilePath, ref nFileSize);


            sFilePathToUpload = PathEx.Combine(Engine.Settings.cGlobalSettings.sTempPath, Path.GetRandomFileName());


            // File.Move throws if the destination exists, so any file already at the new random
            // name is removed first.
            if (File.Exists(sFilePathToUpload))
                File.Delete(sFilePathToUpload);

            // From here the moved delta belongs to the caller through sFilePathToUpload, and this
            // class never deletes it.
            File.Move(sDeltaFilePath, sFilePathToUpload);

            File.Delete(sFileSigPath);

            return nResult;

        }
        catch (Exception oEx)
        {
            Engine.Settings.cGlobalSettings.oLogger.WriteLogException("Function GetFileDelta - sFilePath : " + sFilePath, oEx);
            return -1;
        }
        finally
        {

            if ((oStream != null))
            {
                oStream.Close();
                oStream = null;
            }

            if ((oHash != null))
            {
                oHash = null;
            }

        }

    }


}

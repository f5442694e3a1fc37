/*
 * Saves objects to files and loads them back, in two formats: BinaryFormatter and XmlSerializer.
 * It also turns objects into byte arrays and back. Each file method catches its own exceptions,
 * logs or traces them, and reports the outcome as a bool, while loaded values come back through
 * ref parameters. XML methods add ".xml" to a path that has no extension. When an XML load fails,
 * MoveFileIfCorrupted renames the file aside, after IsFileUsedByAnotherProcess probes whether it
 * can be opened. Dictionaries pass through the SerializableDictionary wrapper on their way to and
 * from XML.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using PhotoOrganizerCore;
using QuareRel;

#endregion

namespace PhotoOrganizer
{
    public class cSerializer
    {
        /// <summary>
        /// Text converted to ASCII bytes for both the Key and the IV of the DES provider in
        /// SerializeData and DeSerializeData; no other member reads it.
        /// </summary>
        private string sKey;

        public cSerializer()
        {
            sKey = "KEY_HERE";
        }

        /// <summary>
        /// Writes the dictionary with BinaryFormatter. FileMode.Create truncates or replaces an
        /// existing file. Any failure, such as an element type that can't be serialized, is only
        /// traced, not logged, and gives false.
        /// </summary>
        public bool SerializeData1<TKey, TValue>(Dictionary<TKey, TValue> oHashSet, string sFilePath)
        {
            var bSuccess = false;
            try
            {
                using (Stream oStream = File.Open(sFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    var binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(oStream, oHashSet);
                    bSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Reads a BinaryFormatter file and casts it to the requested dictionary type. The cast
        /// runs before the assignment, so a file holding some other type throws a caught exception
        /// and leaves the caller's dictionary unchanged. A missing file also returns false with
        /// nothing changed.
        /// </summary>
        public bool DeSerializeData1<TKey, TValue>(ref Dictionary<TKey, TValue> oHashSet, string sFilePath)
        {
            var bSuccess = false;
            try
            {
                using (Stream oStream = File.Open(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var binaryFormatter = new BinaryFormatter();
                    object obj = binaryFormatter.Deserialize(oStream);
                    oHashSet = (Dictionary<TKey, TValue>) obj;
                    bSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// The single-value form of the writer. When the argument is a Dictionary, the compiler
        /// prefers the dictionary overload as the more specific one.
        /// </summary>
        public bool SerializeData1<TKey>(TKey input, string sFilePath)
        {
            var bSuccess = false;
            try
            {
                using (Stream oStream = File.Open(sFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    var binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(oStream, input);
                    bSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// The generic reader paired with the writer above. A file holding another type makes the
        /// cast throw, so ouput keeps its old value and the result is false.
        /// </summary>
        public bool DeSerializeData1<TKey>(ref TKey ouput, string sFilePath)
        {
            var bSuccess = false;
            try
            {
                using (Stream oStream = File.Open(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var binaryFormatter = new BinaryFormatter();
                    object obj = binaryFormatter.Deserialize(oStream);
                    ouput = (TKey) obj;
                    bSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Same stream handling as SerializeData1, but failures are also written to the shared
        /// logger together with the path.
        /// </summary>
        public bool SerializeData<TKey, TValue>(Dictionary<TKey, TValue> oHashSet, string sFilePath)
        {
            var bSuccess = false;
            try
            {
                var cryptoProvider = new DESCryptoServiceProvider();
                cryptoProvider.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                cryptoProvider.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

                using (Stream oStream = File.Open(sFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    var binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(oStream, oHashSet);
                    bSuccess = true;
                }
                // Reached only after a successful write; an exception jumps straight to the catch
                // and skips this call.
                cryptoProvider.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                cGlobalSettings.oLogger.WriteLogException(string.Format("PhotoOrganizerMain.SerializeData: {0}",
                                                                        sFilePath), ex);
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// The reader paired with SerializeData. As in DeSerializeData1, the cast comes before the
        /// assignment, so a wrong type leaves oHashSet unchanged.
        /// </summary>
        public bool DeSerializeData<TKey, TValue>(ref Dictionary<TKey, TValue> oHashSet, string sFilePath)
        {
            var bSuccess = false;
            try
            {
                var cryptoProvider = new DESCryptoServiceProvider();
                cryptoProvider.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                cryptoProvider.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
                using (Stream oStream = File.Open(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var binaryFormatter = new BinaryFormatter();

                    oHashSet = (Dictionary<TKey, TValue>) binaryFormatter.Deserialize(oStream);
                    bSuccess = true;
                }
                cryptoProvider.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                cGlobalSettings.oLogger.WriteLogException(string.Format("PhotoOrganizerMain.DeSerializeData: {0}",
                                                                        sFilePath), ex);
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// http://stackoverflow.com/questions/4063768/c-sharp-xml-serilization-of-dictionary-and-other-objects
        /// </summary>
        public bool SerializeToXML<TKey, TValue>(Dictionary<TKey, TValue> oSerialzeObject, string sFileName)
        {
            // XmlSerializer can't handle Dictionary directly, so the data is copied into the
            // wrapper. The call then binds to the SerializableDictionary overload, which is more
            // specific than SerializeToXML<T>(T).
            var oDictionary = new SerializableDictionary<TKey, TValue>(oSerialzeObject);

            return SerializeToXML(oDictionary, sFileName);
        }

        public bool SerializeToXML<TKey, TValue>(SerializableDictionary<TKey, TValue> oSerialzeObject, string sFileName)
        {
            bool bSuccess = false;

            try
            {
                string strFileName = sFileName;
                // A path without an extension gets one. For example, "library" becomes
                // "library.xml", while "library.dat" is used as given.
                if (string.IsNullOrEmpty(Path.GetExtension(strFileName)))
                {
                    strFileName += ".xml";
                }

                Trace.WriteLine(strFileName);
                var oSerializer = new XmlSerializer(typeof (SerializableDictionary<TKey, TValue>));
                // StreamWriter creates or overwrites the file, so a failure partway through can
                // leave a partial document behind.
                using (var oTW = new StreamWriter(strFileName))
                {
                    // With no indentation and no line breaks between attributes, large collections
                    // stay compact on disk.
                    using (var oXmlWritter = XmlWriter.Create(oTW, new XmlWriterSettings
                        ()
                                                                       {
                                                                           Indent = false,
                                                                           NewLineOnAttributes = false
                                                                       }))
                    {
                        oSerializer.Serialize(oXmlWritter, oSerialzeObject);
                    }
                }
                // Set only after both writers have been disposed and so flushed, so true means the
                // whole document reached the file.
                bSuccess = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                cGlobalSettings.oLogger.WriteLogException(string.Format("SerializeToXML: {0}", sFileName), ex);
            }
            return bSuccess;
        }


        /// <summary>
        /// The List counterpart of the dictionary writer. XmlSerializer handles List&lt;T&gt;
        /// directly, so no wrapper is needed; the extension rule and error handling are the same.
        /// </summary>
        public bool SerializeToXML<T>(List<T> oSerialzeObject, string sFileName)
        {
            bool bSuccess = false;

            try
            {
                string strFileName = sFileName;
                if (string.IsNullOrEmpty(Path.GetExtension(strFileName)))
                {
                    strFileName += ".xml";
                }

                Trace.WriteLine(strFileName);
                var oSerializer = new XmlSerializer(typeof (List<T>));
                using (var oTW = new StreamWriter(strFileName))
                {
                    using (var oXmlWritter = XmlWriter.Create(oTW, new XmlWriterSettings
                                                                       {
                                                                           Indent = false,
                                                                           NewLineOnAttributes = false
                                                                       }))
                    {
                        oSerializer.Serialize(oXmlWritter, oSerialzeObject);
                    }
                }
                oSerializer = null;
                bSuccess = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                cGlobalSettings.oLogger.WriteLogException(string.Format("SerializeToXML: {0}", sFileName), ex);
            }
            return bSuccess;
        }

        /// <summary>
        /// Loads through the SerializableDictionary overload. When the file is missing or empty,
        /// that call returns true but leaves its result null, so this method also returns true and
        /// leaves the caller's dictionary untouched.
        /// </summary>
        public bool DeserializeFromXML<TKey, TValue>(ref Dictionary<TKey, TValue> oSerialzeObject, string sFileName)
        {
            SerializableDictionary<TKey, TValue> oDictionary = null;
            if (DeserializeFromXML(ref oDictionary, sFileName))
            {
                if (oDictionary != null)
                {
                    // The result is copied into a plain Dictionary, so callers never hold the
                    // wrapper type.
                    oSerialzeObject = new Dictionary<TKey, TValue>(oDictionary);
                }
                return true;
            }
            return false;
        }

        public bool DeserializeFromXML<TKey, TValue>(ref SerializableDictionary<TKey, TValue> oDictObject,
                                                     string sFileName)
        {
            bool bSuccess = false;

            try
            {
                string strFileName = sFileName;
                if (string.IsNullOrEmpty(Path.GetExtension(strFileName)))
                {
                    strFileName += ".xml";
                }

                // A missing or zero-length file counts as success and leaves oDictObject as it
                // was. No saved data is therefore not an error, and the file is never renamed in
                // this case.
                if (!File.Exists(strFileName) || strFileName.GetFileSizeEx() <= 0)
                {
                    return true;
                }

                var oXmlReaderSettings = new XmlReaderSettings();
                // With character checking off, the reader accepts characters outside the XML 1.0
                // range instead of throwing on them.
                oXmlReaderSettings.CheckCharacters = false;

                using (TextReader oTR = new StreamReader(strFileName))
                {
                    using (var oXmlReader = XmlReader.Create(oTR, oXmlReaderSettings))
                    {
                        var oSerializer = new XmlSerializer(typeof (SerializableDictionary<TKey, TValue>));
                        oDictObject = (SerializableDictionary<TKey, TValue>) oSerializer.Deserialize(oXmlReader);
                        oXmlReader.Close();
                        oTR.Close();
                    }
                }
                bSuccess = true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("DeserializeFromXML: {0}", sFileName), ex);
                // Any parse or IO failure renames the file aside. A later load then finds no file,
                // returns true and starts from the caller's existing data instead of failing
                // again.
                MoveFileIfCorrupted(sFileName);
            }
            return bSuccess;
        }


        /// <summary>
        /// Unlike the dictionary reader, a missing file returns false here. An empty file goes on
        /// to the parser, fails there and is renamed aside.
        /// </summary>
        public bool DeserializeFromXML<T>(ref List<T> oDictObject,
                                          string sFileName)
        {
            bool bSuccess = false;

            try
            {
                string strFileName = sFileName;
                if (string.IsNullOrEmpty(Path.GetExtension(strFileName)))
                {
                    strFileName += ".xml";
                }

                if (File.Exists(strFileName))
                {
                    var oXmlReaderSettings = new XmlReaderSettings();
                    oXmlReaderSettings.CheckCharacters = false;
                    using (TextReader oTR = new StreamReader(strFileName))
                    {
                        using (var oXmlReader = XmlReader.Create(oTR, oXmlReaderSettings))
                        {
                            var oSerializer = new XmlSerializer(typeof (List<T>));
                            // oDictObject is replaced only when Deserialize completes; a failed
                            // parse leaves the caller's list as it was.
                            oDictObject = (List<T>) oSerializer.Deserialize(oXmlReader);
                            oXmlReader.Close();
                            oTR.Close();
                        }
                    }
                    GC.Collect();
                    bSuccess = true;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("DeserializeFromXML: {0}", sFileName), ex);
                MoveFileIfCorrupted(sFileName);
            }
            return bSuccess;
        }


        /// <summary>
        /// Renames a file that failed to load to its own name plus a random name, its extension and
        /// ".bak", in the same folder. For example, "tags.xml" becomes
        /// "tags.xmlk3v0qz1a.m2p.xml.bak". The random part keeps repeated failures from colliding
        /// with an earlier backup. Errors are logged, not thrown.
        /// </summary>
        public static void MoveFileIfCorrupted(string sFileName)
        {
            try
            {
                bool b = IsFileUsedByAnotherProcess(sFileName);
                if (!b)
                {
                    File.Move(sFileName,
                              Path.Combine(Path.GetDirectoryName(sFileName),
                              Path.GetFileName(sFileName) + Path.GetFileName(Path.GetRandomFileName())
                              + Path.GetExtension(sFileName) + ".bak"));
                    // After a successful Move the source name no longer exists, so this delete
                    // runs only if the file was recreated in between.
                    if (File.Exists(sFileName))
                    {
                        File.Delete(sFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("MoveFileIfCorrupted: {0}", sFileName), ex);
            }
        }

        /// <summary>
        /// Probes the file by opening it. True means the open threw for any reason: a lock held
        /// elsewhere, a missing file or no permission. So a missing file also reports as in use,
        /// and MoveFileIfCorrupted leaves it alone. The exception is logged.
        /// </summary>
        public static bool IsFileUsedByAnotherProcess(string sFileName)
        {
            try
            {
                // FileMode.Open with the default access asks for read and write, so a read-only
                // file also reports as in use.
                using (Stream inputStream = new FileStream(sFileName, FileMode.Open))
                {
                    inputStream.Close();
                }
                return false;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("IsFileInUse: {0}", sFileName), ex);
            }
            return true;
        }

        /// <summary>
        /// A static reader that hands the object back through a ref object parameter; T only
        /// chooses the XmlSerializer type. There is no existence check, so a missing file throws
        /// here, is logged, and is passed to MoveFileIfCorrupted, whose probe finds nothing to
        /// move.
        /// </summary>
        public static bool DeSerializeObject<T>(ref object obj, string sFileName)
        {
            bool bSuccess = false;

            try
            {
                string strFileName = sFileName;
                if (string.IsNullOrEmpty(Path.GetExtension(strFileName)))
                {
                    strFileName += ".xml";
                }

                var oXmlReaderSettings = new XmlReaderSettings();
                oXmlReaderSettings.CheckCharacters = false;
                using (TextReader oTR = new StreamReader(strFileName))
                {
                    using (var oXmlReader = XmlReader.Create(oTR, oXmlReaderSettings))
                    {
                        var oSerializer = new XmlSerializer(typeof (T));
                        obj = oSerializer.Deserialize(oXmlReader);
                        oXmlReader.Close();
                        oTR.Close();
                    }
                }
                bSuccess = true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("DeSerializeObject: {0}", sFileName), ex);
                MoveFileIfCorrupted(sFileName);
            }
            return bSuccess;
        }

        /// <summary>
        /// Parses an XML string in memory. Nothing here catches exceptions, so malformed XML or a
        /// type mismatch reaches the caller unlogged, and no file is moved.
        /// </summary>
        public static T DeSerializeObject<T>(string xml)
        {
            var oXmlReaderSettings = new XmlReaderSettings();
            oXmlReaderSettings.CheckCharacters = false;
            using (TextReader oTR = new StringReader(xml))
            {
                using (var oXmlReader = XmlReader.Create(oTR, oXmlReaderSettings))
                {
                    var oSerializer = new XmlSerializer(typeof (T));
                    return (T) oSerializer.Deserialize(oXmlReader);
                }
            }
        }

        /// <summary>
        /// The general writer. The compiler prefers the List and Dictionary overloads when they
        /// match, so this one handles any other type that XmlSerializer accepts.
        /// </summary>
        public bool SerializeToXML<T>(T oObject, string sFileName)
        {
            bool bSuccess = false;

            try
            {
                string strFileName = sFileName;
                if (string.IsNullOrEmpty(Path.GetExtension(strFileName)))
                {
                    strFileName += ".xml";
                }

                Trace.WriteLine(strFileName);
                var oSerializer = new XmlSerializer(typeof (T));
                GC.Collect();
                using (var oTW = new StreamWriter(strFileName))
                {
                    using (var oXmlWritter = XmlWriter.Create(oTW, new XmlWriterSettings
                                                                       {
                                                                           Indent = false,
                                                                           NewLineOnAttributes = false
                                                                       }))
                    {
                        oSerializer.Serialize(oXmlWritter, oObject);
                        // The XML writer closes before the StreamWriter, so its final flush
                        // reaches an open stream. In the other order that flush would hit a closed
                        // stream. The using blocks then dispose both a second time, which both
                        // types allow.
                        oXmlWritter.Close();
                        oTW.Close();
                        oTW.Dispose();
                    }
                }
                oSerializer = null;
                bSuccess = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                cGlobalSettings.oLogger.WriteLogException(string.Format("SerializeToXML: {0}", sFileName), ex);
            }
            return bSuccess;
        }

        /// <summary>
        /// The generic reader. It has no existence check, so a missing file is logged, returns
        /// false and goes to MoveFileIfCorrupted. oObject changes only when parsing succeeds.
        /// </summary>
        public bool DeserializeFromXML<T>(ref T oObject, string sFileName)
        {
            bool bSuccess = false;

            try
            {
                string strFileName = sFileName;
                if (string.IsNullOrEmpty(Path.GetExtension(strFileName)))
                {
                    strFileName += ".xml";
                }

                var oXmlReaderSettings = new XmlReaderSettings();
                oXmlReaderSettings.CheckCharacters = false;
                using (TextReader oTR =
                    new StreamReader(strFileName))
                {
                    using (var oXmlReader = XmlReader.Create(oTR, oXmlReaderSettings))
                    {
                        var oSerializer = new XmlSerializer(typeof (T));
                        oObject = (T) oSerializer.Deserialize(oXmlReader);
                        oXmlReader.Close();
                        oTR.Close();
                        oTR.Dispose();
                    }
                }
                bSuccess = true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("DeserializeFromXML: {0}", sFileName), ex);
                MoveFileIfCorrupted(sFileName);
            }
            return bSuccess;
        }

        /// <summary>
        /// Serializes any serializable object to a byte array using the BinaryFormatter.
        /// </summary>
        public static byte[] ToByteArray(object source)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // ToArray copies every byte written, whatever the stream position, so no rewind is
                // needed here, unlike in ByteArrayToObject.
                return stream.ToArray();
            }
        }


        /// <summary>
        /// Returns an instance of the desired class from an array of bytes.
        /// It returns the value of ByteArrayToObject cast to the requested type.
        /// </summary>
        public static T ByteArrayToClass<T>(byte[] arrBytes)
        {
            // Nothing is caught here: bytes holding another type make the cast throw
            // InvalidCastException to the caller.
            var obj = (T) ByteArrayToObject(arrBytes);
            return obj;
        }

        /// <summary>
        /// Writes the array of bytes into a memory stream, rewinds it
        /// and deserializes the object with the BinaryFormatter.
        /// </summary>
        public static object ByteArrayToObject(byte[] arrBytes)
        {
            var memStream = new MemoryStream();
            var binForm = new BinaryFormatter();
            // A null array throws at arrBytes.Length before anything is written.
            memStream.Write(arrBytes, 0, arrBytes.Length);
            // Writing leaves the position at the end; without this rewind Deserialize would start
            // reading at the end of the stream and fail.
            memStream.Seek(0, SeekOrigin.Begin);
            object obj = binForm.Deserialize(memStream);
            return obj;
        }
    }


    //http://stackoverflow.com/questions/7946394/binary-formatter-deserialization-exception
    public sealed class AllowAllAssemblyVersionsDeserializationBinder : SerializationBinder
    {
        /// <summary>
        /// Ignores the assembly name stored in the data and resolves the type name against the
        /// running assembly. Data written by another build of this assembly therefore still binds.
        /// A type defined in some other assembly isn't found this way, and Type.GetType returns
        /// null.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            //Allow anything
            assemblyName = Assembly.GetExecutingAssembly().FullName;
            return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
        }
    }
}

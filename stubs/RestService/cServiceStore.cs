// Stands in for the backup service's database (users, machines, directory tree, backed-up files): what the
// service was given, kept in memory and in one JSON file in its data folder, so a restart keeps it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace RestService
{
    [DataContract]
    public class cStoreUser
    {
        [DataMember] public int Id;
        [DataMember] public string Name;
        [DataMember] public string Email;
        [DataMember] public string Password;
        [DataMember] public string LoginEmail;
        [DataMember] public DateTime Registered;
        [DataMember] public DateTime LastLogin;
    }

    [DataContract]
    public class cStoreMachine
    {
        [DataMember] public int Id;
        [DataMember] public int UserId;
        [DataMember] public string Name;
        [DataMember] public short Type;
        [DataMember] public string HardwareHash;
        [DataMember] public DateTime LastSeen;
    }

    /// <summary>One folder of a machine's backed-up tree; Node is its place in the tree as a hierarchy id ("/1/3/").</summary>
    [DataContract]
    public class cStoreDir
    {
        [DataMember] public int Id;
        [DataMember] public int MachineId;
        [DataMember] public int ParentId;
        [DataMember] public string Name;
        [DataMember] public string Path;
        [DataMember] public string Node;
        [DataMember] public short Level;
        [DataMember] public long PathHash;
        [DataMember] public short SmartType;
    }

    /// <summary>One backed-up file version (or a delta of one, BaseFileId set); visible once committed.</summary>
    [DataContract]
    public class cStoreFile
    {
        [DataMember] public int Id;
        [DataMember] public int MachineId;
        [DataMember] public int DirId;
        [DataMember] public int BaseFileId;
        [DataMember] public string Name;
        [DataMember] public string Md5;
        [DataMember] public long Size;
        [DataMember] public long PathHash;
        [DataMember] public long NameHash;
        [DataMember] public long HashCode;
        [DataMember] public short SmartType;
        [DataMember] public string DeltaMd5;
        [DataMember] public long? DeltaSize;
        [DataMember] public bool IsCompleteDelta;
        [DataMember] public int StorageId;
        [DataMember] public int BucketId;
        [DataMember] public DateTime Added;
        [DataMember] public DateTime? Modified;
        [DataMember] public bool Committed;
        [DataMember] public bool Deleted;
    }

    [DataContract]
    public class cServiceStore
    {
        [DataMember] public List<cStoreUser> Users = new List<cStoreUser>();
        [DataMember] public List<cStoreMachine> Machines = new List<cStoreMachine>();
        [DataMember] public List<cStoreDir> Dirs = new List<cStoreDir>();
        [DataMember] public List<cStoreFile> Files = new List<cStoreFile>();
        [DataMember] public int RestoreLogCount;
        [DataMember] public int LastId;

        string sFile;

        public int NextId()
        {
            return ++LastId;
        }

        public static cServiceStore Load(string sFolder)
        {
            Directory.CreateDirectory(sFolder);
            string sFile = Path.Combine(sFolder, "service.json");
            cServiceStore oStore = null;
            if (File.Exists(sFile))
                using (FileStream oIn = File.OpenRead(sFile))
                    oStore = (cServiceStore)new DataContractJsonSerializer(typeof(cServiceStore)).ReadObject(oIn);
            oStore = oStore ?? new cServiceStore();
            oStore.sFile = sFile;
            return oStore;
        }

        public void Save()
        {
            string sTemp = sFile + ".tmp";
            using (FileStream oOut = File.Create(sTemp))
                new DataContractJsonSerializer(typeof(cServiceStore)).WriteObject(oOut, this);
            if (File.Exists(sFile)) File.Delete(sFile);
            File.Move(sTemp, sFile);
        }

        /// <summary>
        /// The folder of a machine's tree for a full directory path, made (with its parents) when new. The path hash is
        /// the one the client checks on restore: Crc64 of the lower-cased path's UTF-16 bytes.
        /// </summary>
        public cStoreDir GetOrAddDir(int nMachineId, string sPath, short nSmartType)
        {
            string sTrimmed = sPath.TrimEnd('\\', '/');
            if (sTrimmed.Length == 0) sTrimmed = sPath;
            cStoreDir oDir = Dirs.FirstOrDefault(d => d.MachineId == nMachineId && string.Equals(d.Path, sTrimmed, StringComparison.OrdinalIgnoreCase));
            if (oDir != null)
                return oDir;
            int nCut = Math.Max(sTrimmed.LastIndexOf('\\'), sTrimmed.LastIndexOf('/'));
            cStoreDir oParent = null;
            string sName = sTrimmed;
            if (nCut > 0 || (nCut == 0 && sTrimmed.Length > 1))
            {
                string sParent = sTrimmed.Substring(0, nCut);
                if (sParent.Length == 0 || sParent.EndsWith(":")) sParent += sTrimmed[nCut];
                oParent = GetOrAddDir(nMachineId, sParent, 0);
                sName = sTrimmed.Substring(nCut + 1);
            }
            List<cStoreDir> lsSiblings = Dirs.Where(d => d.MachineId == nMachineId && d.ParentId == (oParent == null ? 0 : oParent.Id)).ToList();
            oDir = new cStoreDir
            {
                Id = NextId(),
                MachineId = nMachineId,
                ParentId = oParent == null ? 0 : oParent.Id,
                Name = sName,
                Path = sTrimmed,
                Node = (oParent == null ? "/" : oParent.Node) + (lsSiblings.Count + 1) + "/",
                Level = (short)(oParent == null ? 1 : oParent.Level + 1),
                PathHash = (long)Crc64(sTrimmed.ToLower()),
                SmartType = nSmartType
            };
            Dirs.Add(oDir);
            return oDir;
        }

        /// <summary>The folder and all folders above it, root first.</summary>
        public IEnumerable<cStoreDir> WithParents(cStoreDir oDir)
        {
            Stack<cStoreDir> stDirs = new Stack<cStoreDir>();
            for (cStoreDir o = oDir; o != null; o = Dirs.FirstOrDefault(d => d.Id == o.ParentId))
                stDirs.Push(o);
            return stDirs;
        }

        /// <summary>The folder and every folder below it.</summary>
        public IEnumerable<cStoreDir> WithChildren(cStoreDir oDir)
        {
            return Dirs.Where(d => d.MachineId == oDir.MachineId && d.Node.StartsWith(oDir.Node, StringComparison.Ordinal));
        }

        #region Crc64 (ECMA-182, as the client's Crc64New computes it)

        static readonly ulong[] Table = MakeTable();

        static ulong[] MakeTable()
        {
            ulong[] arrTable = new ulong[256];
            for (ulong i = 0; i < 256; i++)
            {
                ulong nCrc = i << 56;
                for (int j = 0; j < 8; j++)
                    nCrc = (nCrc & 0x8000000000000000UL) != 0 ? (nCrc << 1) ^ 0x42F0E1EBA9EA3693UL : nCrc << 1;
                arrTable[i] = nCrc;
            }
            return arrTable;
        }

        public static ulong Crc64(string sText)
        {
            ulong nCrc = 0;
            foreach (byte b in Encoding.Unicode.GetBytes(sText))
                nCrc = Table[(byte)(nCrc >> 56) ^ b] ^ (nCrc << 8);
            return nCrc;
        }

        #endregion
    }
}

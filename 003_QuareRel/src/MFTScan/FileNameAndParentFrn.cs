/*
 * Holds an entry's name, ParentFrn, attributes and USN. It is serialized to XML under short
 * element names, and entries are ordered by ParentFrn so entries sharing a parent sort together.
 */
using System;
using System.Xml.Serialization;

namespace MFTScan
{
    [Serializable, XmlType(TypeName = "FI")]
    public class FileNameAndParentFrn : IComparable<FileNameAndParentFrn>
    {
        [XmlIgnore]

        private string m_Name;
        [XmlIgnore]
        private ulong m_ParentFrn;
        [XmlIgnore]
        private uint m_FileAttributes;
        [XmlIgnore]
        private long m_Usn;
        /// <summary>
        /// Only Name (fn) and ParentFrn (pfrn) are written to XML; FileAttributes and USN are
        /// ignored and come back as zero after a round trip.
        /// </summary>
        [XmlElement("fn")]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
        [XmlElement("pfrn")]
        public ulong ParentFrn
        {
            get
            {
                return m_ParentFrn;
            }
            set
            {
                m_ParentFrn = value;
            }
        }
        [XmlIgnore]
        public uint FileAttributes
        {
            get
            {
                return m_FileAttributes;
            }
            set
            {
                m_FileAttributes = value;
            }
        }
        [XmlIgnore]
        public long USN
        {
            get { return m_Usn; }
            set { m_Usn = value; }
        }
        
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; unlike the one below, it
        /// accepts no name and so skips the null-or-empty name check.
        /// </summary>
        public FileNameAndParentFrn()
        {
        }
        public FileNameAndParentFrn(string name, ulong parentFrn, UInt32 FileAttributes,Int64 Usn)
        {
            if (name != null && name.Length > 0)
            {
                m_Name = name;
            }
            else
            {
                throw new ArgumentException("Null invalid",nameof(name));
            }
            if (parentFrn >= 0)
            {
                m_ParentFrn = parentFrn;
            }
            else
            {
                throw new ArgumentException("UInt64 must be positive", nameof(parentFrn));
            }
            m_FileAttributes = FileAttributes;
            m_Usn = Usn;
        }
        /// <summary>
        /// Compares by ParentFrn alone, so entries with the same parent compare equal whatever
        /// their names: parents 5 and 9 give -1, and two entries under 5 give 0. A null other
        /// throws NullReferenceException.
        /// </summary>
        public int CompareTo(FileNameAndParentFrn other)
        {
            if (this.ParentFrn < other.ParentFrn)
                return -1;
            if (this.ParentFrn > other.ParentFrn)
                return 1;
            return 0;
        }
    }
}

/*
 * Holds one file entry: its name, its parent directory's reference number, attribute flags and a
 * sequence number. Only the name and parent number go to XML, as elements fn and pfrn inside a
 * type named FI; attributes and sequence number stay in memory. Entries sort by parent number
 * alone, so a sorted list groups files by directory.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using IOPath = System.IO.Path;

namespace PhotoOrganizer
{
  [Serializable()]
  [XmlType(TypeName = "FI")]
  public class FileNameAndParentFrn : IComparable<FileNameAndParentFrn>
  {
    [XmlIgnore]
    private string theName;
    [XmlIgnore]
    private ulong parentFrn;
    [XmlIgnore]
    private uint fileAttributes;
    [XmlIgnore]
    private long usn;

    [XmlElement("fn")]
    public string Name
    {
      get { return this.theName; }
      set { this.theName = value; }
    }

    [XmlElement("pfrn")]
    public ulong ParentFrn
    {
      get { return this.parentFrn; }
      set { this.parentFrn = value; }
    }

    [XmlIgnore]
    public uint FileAttributes
    {
      get { return this.fileAttributes; }
      set { this.fileAttributes = value; }
    }

    [XmlIgnore]
    public long USN
    {
      get { return this.usn; }
      set { this.usn = value; }
    }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create an instance before it sets Name
    /// and ParentFrn.
    /// </summary>
    public FileNameAndParentFrn()
    {
    }
    public FileNameAndParentFrn(string name, UInt64 parentFrn, uint FileAttributes,
                                long Usn)
    {
      // A null or empty name throws ArgumentException before any field is set.
      if ((name != null) && name.Length > 0)
      {
        this.theName = name;
      }
      else
      {
        throw new ArgumentException("Name", "Invalid name");
      }

      if (parentFrn >= 0)
      {
        this.parentFrn = parentFrn;
      }
      else
      {
        throw new ArgumentException("Parent File Ref No", "< 0");
      }
      this.fileAttributes = FileAttributes;
      this.usn = Usn;
    }

    /// <summary>
    /// Names are not compared, so two files in one directory compare as equal; parents 5 and 9 give
    /// -1.
    /// </summary>
    public int CompareTo(FileNameAndParentFrn other)
    {
      if (this.ParentFrn < other.ParentFrn)
      {
        return -1;
      }
      else if (this.ParentFrn > other.ParentFrn)
      {
        return 1;
      }
      else
      {
        return 0;
      }
    }

  }
}

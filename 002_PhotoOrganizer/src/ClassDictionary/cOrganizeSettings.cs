/*
 * Holds the organize options as one object that XmlSerializer writes and reads under an
 * OrganizeSettings root, storing each member under a short element name. The nested folder and
 * file settings are objects that may be null, and the ShouldSerialize methods let the serializer
 * leave out any that are unset, while the bool, long and string options are always written.
 */
using System;
using System.Xml.Serialization;

namespace PhotoOrganizer.ClassDictionary
{
  [Serializable()]
  [XmlRoot(ElementName = "OrganizeSettings")]
  public class cOrganizeSettings
  {
    /// <summary>
    /// The short element names are the stored form, so renaming one means files saved earlier load
    /// without that value and the property keeps its default.
    /// </summary>
    [XmlElement(ElementName = "fo")]
    public cFolder Folder { get; set; }

    [XmlElement(ElementName = "fi")]
    public cFilename FileName { get; set; }

    [XmlElement(ElementName = "cfo1")]
    public cCustomFolder CustomFolder1 { get; set; }

    [XmlElement(ElementName = "cfo2")]
    public cCustomFolder CustomFolder2 { get; set; }

    [XmlElement(ElementName = "cfo3")]
    public cCustomFolder CustomFolder3 { get; set; }

    [XmlElement(ElementName = "cfi1")]
    public cCustomFile CustomFile1 { get; set; }

    [XmlElement(ElementName = "cfi2")]
    public cCustomFile CustomFile2 { get; set; }

    [XmlElement(ElementName = "cfi3")]
    public cCustomFile CustomFile3 { get; set; }

    [XmlElement(ElementName = "mph")]
    public bool IsMovePhotos { get; set; }

    [XmlElement(ElementName = "ddu")]
    public bool IsDeleteDuplicates { get; set; }

    [XmlElement(ElementName = "ss")]
    public bool IsSystemScan { get; set; }

    [XmlElement(ElementName = "dr")]
    public bool IsDeleteReverted { get; set; }

    [XmlElement(ElementName = "ms")]
    public long MinFileSize { get; set; }

    [XmlElement(ElementName = "efn")]
    public string ExcludedFileNames { get; set; }

    [XmlElement(ElementName = "asb")]
    public bool IsAutoStartBackup { get; set; }

    [XmlElement(ElementName = "cd")]
    public bool IsConfirmDelete { get; set; }

    /// <summary>
    /// XmlSerializer finds these methods by name, ShouldSerialize followed by the property name,
    /// and omits that element when the method returns false.
    /// </summary>
    public bool ShouldSerializeFolder()
    {
      return Folder != null;
    }

    public bool ShouldSerializeFilename()
    {
      return FileName != null;
    }

    public bool ShouldSerializeCustomFolder1()
    {
      return CustomFolder1 != null;
    }

    public bool ShouldSerializeCustomFolder2()
    {
      return CustomFolder2 != null;
    }

    public bool ShouldSerializeCustomFolder3()
    {
      return CustomFolder3 != null;
    }

    public bool ShouldSerializeCustomFile1()
    {
      return CustomFile1 != null;
    }

    public bool ShouldSerializeCustomFile2()
    {
      return CustomFile2 != null;
    }

    public bool ShouldSerializeCustomFile3()
    {
      return CustomFile3 != null;
    }
  }
}

/*
 * Defines the XML shapes that XmlSerializer reads and writes for organize results. OrganizeDetails
 * holds a destination string and one ImageDetail element per file, and OrganizedFolders holds
 * repeated DestinationPaths entries. Short XML tags are mapped to longer property names, so
 * editing an ElementName stops existing files from reading back. The ShouldSerialize methods
 * follow XmlSerializer's naming pattern and leave out empty text elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PhotoOrganizer
{
    /// <summary>
    /// CRC, CaptureDate and FileSize have no ShouldSerialize method, so they are written even when
    /// they hold zero or default values.
    /// </summary>
    [XmlRoot(ElementName = "ImageDetail")]
    public class ImageDetail
    {
        [XmlElement(ElementName = "NewName")]
        public string ModifiedName { get; set; }

        [XmlElement(ElementName = "Name")]
        public string OriginalName { get; set; }

        [XmlElement(ElementName = "DestDir")]
        public string DestinationFolder { get; set; }

        [XmlElement(ElementName = "SrcDir")]
        public string SourceFolder { get; set; }

        [XmlElement(ElementName = "CRC")]
        public long CRC { get; set; }

        [XmlElement(ElementName = "CD")]
        public DateTime CaptureDate { get; set; }

        [XmlElement(ElementName = "FS")]
        public long FileSize { get; set; }

        /// <summary>
        /// XmlSerializer calls this before writing NewName; a null or empty name returns false, the
        /// element is skipped, and reading the XML back leaves the property null.
        /// </summary>
        public bool ShouldSerializeModifiedName()
        {
            if (!string.IsNullOrEmpty(ModifiedName))
                return true;

            return false;
        }

        public bool ShouldSerializeOriginalName()
        {
            if (!string.IsNullOrEmpty(OriginalName))
                return true;

            return false;
        }

        public bool ShouldSerializeDestinationFolder()
        {
            if (!string.IsNullOrEmpty(DestinationFolder))
                return true;

            return false;
        }

        public bool ShouldSerializeSourceFolder()
        {
            if (!string.IsNullOrEmpty(SourceFolder))
                return true;

            return false;
        }

    }

    [XmlRoot(ElementName = "OrganizeDetails")]
    public class OrganizeDetails
    {
        [XmlElement(ElementName = "OrganizeDestination")]
        public string ParentString { get; set; }

        /// <summary>
        /// With XmlElement on a list, each item is written as a sibling ImageDetail element with no
        /// wrapper element.
        /// </summary>
        [XmlElement(ElementName = "ImageDetail")]
        public List<ImageDetail> ImageDetail { get; set; }
    }

    [XmlRoot(ElementName = "DestinationPaths")]
    public class DestinationPaths
    {
        [XmlElement(ElementName = "DestinationPath")]
        public string DestinationPath { get; set; }

        [XmlAttribute(AttributeName = "rs")]
        public bool IsRevertSelected { get; set; }

        [XmlElement(ElementName = "DestinationSubFolders")]
        public List<String> DestinationSubFolders { get; set; }

        public bool ShouldSerializeDestinationPath()
        {
            if (!string.IsNullOrEmpty(DestinationPath))
                return true;

            return false;
        }

        /// <summary>
        /// Only a null list is left out; an empty list still passes this check.
        /// </summary>
        public bool ShouldSerializeDestinationSubFolders()
        {
            if (this.DestinationSubFolders != null)
                return true;

            return false;
        }
    }

    [XmlRoot(ElementName = "OrganizedFolders")]
    public class OrganizedFolders
    {
        [XmlElement(ElementName = "DestinationPaths")]
        public List<DestinationPaths> DestinationPaths { get; set; }
    }
}

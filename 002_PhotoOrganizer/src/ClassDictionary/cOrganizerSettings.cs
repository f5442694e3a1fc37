/*
 * Describes the organizer's folder and file-naming settings as classes that XmlSerializer maps to
 * XML with short element and attribute names. cFolder and cFilename hold integer selections,
 * strings and nested objects. cSubfolder and cFileNameType pair a free-text attribute with an
 * integer carried as element text, and cCustomFolder and cCustomFile each group six optional
 * cOption slots. Public ShouldSerialize methods named after a property let XmlSerializer leave
 * unset values out of the output.
 */
using System;

namespace PhotoOrganizer.ClassDictionary
{
    #region Folder

    /// <summary>
    /// Serialized with UserInput as the ui attribute and EnumIndex as the element text, so
    /// UserInput "x" and EnumIndex 2 give &lt;sf ui="x"&gt;2&lt;/sf&gt;, and a null UserInput
    /// leaves the attribute out. The tag name comes from XmlRoot only when this is the document
    /// root, and from the owning property otherwise.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "sf")]
    public class cSubfolder
    {
        private string _UserInput;
        [System.Xml.Serialization.XmlAttribute(AttributeName = "ui")]
        public string UserInput
        {
            get { return _UserInput; }
            set { _UserInput = value; }
        }

        /// <summary>
        /// This class has no ShouldSerialize method, so EnumIndex is written even when it is 0.
        /// </summary>
        private int _EnumIndex;
        [System.Xml.Serialization.XmlText()]
        public int EnumIndex
        {
            get { return _EnumIndex; }
            set { _EnumIndex = value; }
        }
    }

    /// <summary>
    /// Each property maps to a short child element. A folder with Destination "D", Dateformat 1, no
    /// subfolder, and Delimiter and Datepattern at 0 writes
    /// &lt;fo&gt;&lt;dt&gt;D&lt;/dt&gt;&lt;df&gt;1&lt;/df&gt;&lt;/fo&gt;.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "fo")]
    public class cFolder
    {
        private string _Destination;
        [System.Xml.Serialization.XmlElement(ElementName = "dt")]
        public string Destination
        {
            get { return _Destination; }
            set { _Destination = value; }
        }

        /// <summary>
        /// The nested cSubfolder is written under the sf element named here, and a null value
        /// writes no element.
        /// </summary>
        private cSubfolder _subfolder;
        [System.Xml.Serialization.XmlElement(ElementName = "sf")]
        public cSubfolder SubFolder
        {
            get { return _subfolder; }
            set { _subfolder = value; }
        }

        private int _Dateformat;
        [System.Xml.Serialization.XmlElement(ElementName = "df")]
        public int Dateformat
        {
            get { return _Dateformat; }
            set { _Dateformat = value; }
        }

        private int _Delimiter;
        [System.Xml.Serialization.XmlElement(ElementName = "dl")]
        public int Delimiter
        {
            get { return _Delimiter; }
            set { _Delimiter = value; }
        }

        private int _Datepattern;
        [System.Xml.Serialization.XmlElement(ElementName = "dp")]
        public int Datepattern
        {
            get { return _Datepattern; }
            set { _Datepattern = value; }
        }

        /// <summary>
        /// A null or empty Destination omits &lt;dt&gt;, so reading that document back leaves
        /// Destination null rather than empty.
        /// </summary>
        public bool ShouldSerializeDestination()
        {
            return !string.IsNullOrEmpty(Destination);
        }

        public bool ShouldSerializesubfolder()
        {
            return SubFolder != null;
        }

        /// <summary>
        /// Only values above 0 are written. A 0 or a negative number omits &lt;df&gt;, and reading
        /// then leaves the field at its default 0, so a negative value comes back as 0.
        /// </summary>
        public bool ShouldSerializeDateformat()
        {
            return Dateformat > 0;
        }

        /// <summary>
        /// Same rule as Dateformat, applied to the dl element.
        /// </summary>
        public bool ShouldSerializeDelimiter()
        {
            return Delimiter > 0;
        }

        public bool ShouldSerializeDatepattern()
        {
            return Datepattern > 0;
        }
    }

    #endregion Folder

    #region File

    /// <summary>
    /// Same layout as cSubfolder, under fnt: UserInput becomes the ui attribute and EnumIndex the
    /// element text.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "fnt")]
    public class cFileNameType
    {
        private string _UserInput;

        [System.Xml.Serialization.XmlAttribute(AttributeName = "ui")]
        public string UserInput
        {
            get { return _UserInput; }
            set { _UserInput = value; }
        }

        private int _EnumIndex;

        [System.Xml.Serialization.XmlText()]
        public int EnumIndex
        {
            get { return _EnumIndex; }
            set { _EnumIndex = value; }
        }

        public bool ShouldSerializeType()
        {
            return !string.IsNullOrEmpty(UserInput);
        }

        public bool ShouldSerializeSelectedOption()
        {
            return EnumIndex > -1;
        }
    }

    /// <summary>
    /// Groups file-naming settings under their own short element names: a nested cFileNameType,
    /// integer selections, an optional prefix string and two integer counters.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "filename")]
    public class cFilename
    {
        private cFileNameType _filenametype;
        /// <summary>
        /// Written as an fnt child carrying the cFileNameType attribute and text, and a null value
        /// writes no element.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "fnt")]
        public cFileNameType FileNameType
        {
            get { return _filenametype; }
            set { _filenametype = value; }
        }

        private int _FileDateFormat;
        [System.Xml.Serialization.XmlElement(ElementName = "fdf")]
        public int FileDateFormat
        {
            get { return _FileDateFormat; }
            set { _FileDateFormat = value; }
        }

        private int _FileDelimiter;
        [System.Xml.Serialization.XmlElement(ElementName = "fd")]
        public int FileDelimiter
        {
            get { return _FileDelimiter; }
            set { _FileDelimiter = value; }
        }

        private int _FileDatePattern;
        [System.Xml.Serialization.XmlElement(ElementName = "fdp")]
        public int FileDatePattern
        {
            get { return _FileDatePattern; }
            set { _FileDatePattern = value; }
        }

        private string _FilePrefix;
        [System.Xml.Serialization.XmlElement(ElementName = "fp")]
        public string FilePrefix
        {
            get { return _FilePrefix; }
            set { _FilePrefix = value; }
        }

        private int _Digit;
        [System.Xml.Serialization.XmlElement(ElementName = "di")]
        public int Digit
        {
            get { return _Digit; }
            set { _Digit = value; }
        }

        private int _Start;
        [System.Xml.Serialization.XmlElement(ElementName = "st")]
        public int Start
        {
            get { return _Start; }
            set { _Start = value; }
        }

        public bool ShouldSerializeFilenametype()
        {
            return FileNameType != null;
        }

        public bool ShouldSerializeFiledateformat()
        {
            return FileDateFormat > 0;
        }

        public bool ShouldSerializeFiledelimiter()
        {
            return FileDelimiter > 0;
        }

        public bool ShouldSerializeFiledatepattern()
        {
            return FileDatePattern > 0;
        }

        public bool ShouldSerializeFileprefix()
        {
            return !string.IsNullOrEmpty(FilePrefix);
        }

        /// <summary>
        /// Digit is written only when it is above 0; otherwise &lt;di&gt; is left out and a read
        /// yields 0.
        /// </summary>
        public bool ShouldSerializeDigit()
        {
            return Digit > 0;
        }

        /// <summary>
        /// Start follows the same rule as Digit, so a start of 0 is never written and reads back as
        /// 0 by default.
        /// </summary>
        public bool ShouldSerializeStart()
        {
            return Start > 0;
        }
    }

    /// <summary>
    /// One selectable option, with OptionNumber as the element text and Customtext as the ct
    /// attribute, for example &lt;opt1 ct="abc"&gt;3&lt;/opt1&gt;. Inside cCustomFolder and
    /// cCustomFile the tag is opt1 to opt6, taken from the owning property, and option1 is used
    /// only as a root.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "option1")]
    public class cOption
    {

        private int _OptionNumber;
        [System.Xml.Serialization.XmlText()]
        public int OptionNumber
        {
            get { return _OptionNumber; }
            set { _OptionNumber = value; }
        }

        private string _Customtext;
        [System.Xml.Serialization.XmlAttribute(AttributeName = "ct")]
        public string Customtext
        {
            get { return _Customtext; }
            set { _Customtext = value; }
        }

        /// <summary>
        /// Null or empty text leaves out the ct attribute.
        /// </summary>
        public bool ShouldSerializeCustomtext()
        {
            return !string.IsNullOrEmpty(Customtext);
        }

        /// <summary>
        /// -1 marks an unset number, so only 0 and above are written. An option holding just
        /// Customtext "abc" writes &lt;opt1 ct="abc" /&gt;.
        /// </summary>
        public bool ShouldSerializeOptionNumber()
        {
            return OptionNumber > -1;
        }

        /// <summary>
        /// Starting at -1 rather than the int default of 0 keeps option 0 distinct from an option
        /// never chosen.
        /// </summary>
        public cOption()
        {
            OptionNumber = -1;
        }
    }

    /// <summary>
    /// Holds up to six optional cOption slots, written in order as opt1 to opt6. A slot may be
    /// null, so code reading these settings must check each slot before use.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "customfolder1")]
    public class cCustomFolder
    {
        private cOption _Option1;
        [System.Xml.Serialization.XmlElement(ElementName = "opt1")]
        public cOption Option1
        {
            get { return _Option1; }
            set { _Option1 = value; }
        }

        private cOption _Option2;
        [System.Xml.Serialization.XmlElement(ElementName = "opt2")]
        public cOption Option2
        {
            get { return _Option2; }
            set { _Option2 = value; }
        }

        private cOption _Option3;
        [System.Xml.Serialization.XmlElement(ElementName = "opt3")]
        public cOption Option3
        {
            get { return _Option3; }
            set { _Option3 = value; }
        }

        private cOption _Option4;
        [System.Xml.Serialization.XmlElement(ElementName = "opt4")]
        public cOption Option4
        {
            get { return _Option4; }
            set { _Option4 = value; }
        }

        private cOption _Option5;
        [System.Xml.Serialization.XmlElement(ElementName = "opt5")]
        public cOption Option5
        {
            get { return _Option5; }
            set { _Option5 = value; }
        }

        private cOption _Option6;
        [System.Xml.Serialization.XmlElement(ElementName = "opt6")]
        public cOption Option6
        {
            get { return _Option6; }
            set { _Option6 = value; }
        }

        /// <summary>
        /// Each of the six checks returns true only for a non-null slot. With just Option1 and
        /// Option3 set, only &lt;opt1&gt; and &lt;opt3&gt; are written, and reading that back
        /// leaves the other four null.
        /// </summary>
        public bool ShouldSerializeOption1()
        {
            return Option1 != null;
        }

        public bool ShouldSerializeOption2()
        {
            return Option2 != null;
        }

        public bool ShouldSerializeOption3()
        {
            return Option3 != null;
        }

        public bool ShouldSerializeOption4()
        {
            return Option4 != null;
        }

        public bool ShouldSerializeOption5()
        {
            return Option5 != null;
        }

        public bool ShouldSerializeOption6()
        {
            return Option6 != null;
        }
    }

    /// <summary>
    /// Same six-slot layout and null handling as cCustomFolder, but it uses the customfile1 root
    /// name when serialized on its own.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "customfile1")]
    public class cCustomFile
    {
        private cOption _Option1;
        [System.Xml.Serialization.XmlElement(ElementName = "opt1")]
        public cOption Option1
        {
            get { return _Option1; }
            set { _Option1 = value; }
        }

        private cOption _Option2;
        [System.Xml.Serialization.XmlElement(ElementName = "opt2")]
        public cOption Option2
        {
            get { return _Option2; }
            set { _Option2 = value; }
        }

        private cOption _Option3;
        [System.Xml.Serialization.XmlElement(ElementName = "opt3")]
        public cOption Option3
        {
            get { return _Option3; }
            set { _Option3 = value; }
        }

        private cOption _Option4;
        [System.Xml.Serialization.XmlElement(ElementName = "opt4")]
        public cOption Option4
        {
            get { return _Option4; }
            set { _Option4 = value; }
        }

        private cOption _Option5;
        [System.Xml.Serialization.XmlElement(ElementName = "opt5")]
        public cOption Option5
        {
            get { return _Option5; }
            set { _Option5 = value; }
        }

        private cOption _Option6;
        [System.Xml.Serialization.XmlElement(ElementName = "opt6")]
        public cOption Option6
        {
            get { return _Option6; }
            set { _Option6 = value; }
        }

        public bool ShouldSerializeOption1()
        {
            return Option1 != null;
        }

        public bool ShouldSerializeOption2()
        {
            return Option2 != null;
        }

        public bool ShouldSerializeOption3()
        {
            return Option3 != null;
        }

        public bool ShouldSerializeOption4()
        {
            return Option4 != null;
        }

        public bool ShouldSerializeOption5()
        {
            return Option5 != null;
        }

        /// <summary>
        /// A further slot would need its own property plus a public ShouldSerialize method named
        /// after that property, since XmlSerializer finds these methods by name.
        /// </summary>
        public bool ShouldSerializeOption6()
        {
            return Option6 != null;
        }
    }

    #endregion File
}

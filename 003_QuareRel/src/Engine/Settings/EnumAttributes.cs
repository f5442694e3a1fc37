using System;

namespace QuareRel.Engine.Settings
{
    /// <summary>
    /// Holds a text value for an enum element
    /// </summary>
    internal class StringValueAttribute : Attribute
    {
        /// <summary>
        /// Each attribute lacks AttributeUsage, so it defaults to a single use per member and
        /// lookups read only the first instance.
        /// </summary>
        private string _value;

        /// <summary>
        /// The value is stored as given; a null here makes the lookups return null instead of
        /// falling back to the member name.
        /// </summary>
        public StringValueAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Holds the database filename for an enum element
    /// </summary>
    internal class DBFileNameAttribute : Attribute
    {
        private string _value;

        public DBFileNameAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Holds the database data type for an enum element
    /// </summary>
    internal class DBTypeValueAttribute : Attribute
    {
        private string _value;

        public DBTypeValueAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Holds the database general value for an enum element
    /// </summary>
    internal class DescriptionAttribute : Attribute
    {
        private string _value;

        public DescriptionAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Holds the URL for an enum element
    /// </summary>
    internal class URLAttribute : Attribute
    {
        /// <summary>
        /// Read by EnumUtils.URLValueOf, which returns the member name when this attribute is
        /// absent.
        /// </summary>
        private string _value;

        public URLAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }
}

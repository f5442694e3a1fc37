using System;
using System.Reflection;

namespace QuareRel.Engine.Settings
{
    /// <summary>
    /// Utilities to handle database element enum values
    /// </summary>
    public class EnumUtils
    {
        // The description and flag helpers are PhotoOrganizer.EnumUtils', which the engines share.
        public static string stringValueOfDescAttr(Enum value) { return PhotoOrganizer.EnumUtils.stringValueOfDescAttr(value); }

        public static bool IsFlagSet<T>(Enum type, T value) { return PhotoOrganizer.EnumUtils.IsFlagSet(type, value); }

        /// <summary>
        /// Get Database data type 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DBTypeDataTypeValueOf(Enum value)
        {
            // Each lookup reads the attribute on the enum field of that name. A value that matches
            // no named member, such as a combined flags value, gives a null field and a
            // NullReferenceException.
            var attrs = (DBTypeValueAttribute[])value.GetType().GetField(value.ToString()).
                                                      GetCustomAttributes(typeof(DBTypeValueAttribute), false);
            // Falls back to the member name when the attribute is absent.
            return (attrs.Length > 0) ? attrs[0].Value : value.ToString();
        }

        /// <summary>
        /// Get database filename
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DBFileNameValueOf(Enum value)
        {
            var attrs = (DBFileNameAttribute[])value.GetType().GetField(value.ToString()).
                                                     GetCustomAttributes(typeof(DBFileNameAttribute), false);
            return (attrs.Length > 0) ? attrs[0].Value : value.ToString();
        }

        /// <summary>
        /// Get value of attributed T
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string TValueOf<T>(Enum value)
        {
            // Reads the Value property of the first attribute of type T.
            var attrs = value.GetType().GetField(value.ToString()).
                                                     GetCustomAttributes(typeof(T), false);
            return (attrs.Length > 0) ? Convert.ToString(attrs[0].GetType().GetProperty("Value").GetValue(attrs[0], null)) : value.ToString();
        }

        /// <summary>
        /// Get database general value 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DBGeneralValueOf(Enum value)
        {
            // This is the local DescriptionAttribute in this namespace, not
            // System.ComponentModel's, which has no Value property.
            var attrs = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).
                                                      GetCustomAttributes(typeof(DescriptionAttribute), false);
            return (attrs.Length > 0) ? attrs[0].Value : value.ToString();
        }

        public static string URLValueOf(Enum value)
        {
            var attrs = (URLAttribute[])value.GetType().GetField(value.ToString()).
                                          GetCustomAttributes(typeof(URLAttribute), false);
            return (attrs.Length > 0) ? attrs[0].Value : value.ToString();
        }
    }
}

/*
 * Reads text attached to enum members through reflection and maps it back to members. It also
 * tests flag bits. The reflection lookups go by the field named value.ToString(), so they only
 * find attributes on a single declared member.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace PhotoOrganizer
{
    /// <summary>
    /// Extensions to enums
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// Returns the text of the Description attribute applied to an enum value,
        /// or the value's name when it has none.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string stringValueOfDescAttr(this Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }


        /// <summary>
        /// Works like stringValueOfDescAttr, but returns
        /// MetadataAttributes.StringValueAttribute.Value. A member without that attribute falls
        /// back to its name.
        /// </summary>
        public static string stringValueOGenAttr(this Enum value)
        {
            MetadataAttributes.StringValueAttribute[] attributes = (MetadataAttributes.StringValueAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(MetadataAttributes.StringValueAttribute), false);
            return attributes.Length > 0 ? attributes[0].Value : value.ToString();
        }

        /// <summary>
        /// Matches value against each member's Description text, or against its name when the
        /// member has none. The first member that matches is returned as a boxed enum. If nothing
        /// matches, an ArgumentException is thrown.
        /// </summary>
        public static object enumValueOf(string value, Type enumType)
        {
            string[] names = Enum.GetNames(enumType);
            foreach (string name in names)
            {
                if (stringValueOfDescAttr((Enum)Enum.Parse(enumType, name)).Equals(value)) 
                {
                    return Enum.Parse(enumType, name);
                }
            }

            throw new ArgumentException("The string is not a description or value of the specified enum.");
        }

        /// <summary>
        /// True when every bit of value is also set in type. For example, type 6 and value 2 give 6
        /// &amp; 2 = 2, so the result is true. Value 1 gives 0, so it is false. A value of 0 always
        /// returns true.
        /// </summary>
        public static bool IsFlagSet<T>(this Enum type, T value)
        {
            return (Convert.ToInt32(type) & Convert.ToInt32(value)) == Convert.ToInt32(value);
        }
    }
}

/*
 * Holds a default phone number and a string-to-string dictionary for updates. Both are plain
 * get/set properties with no checks, so the dictionary stays null until a caller assigns one.
 */
using System.Collections.Generic;

namespace QuareRel.Engine.Updator
{
    /// <summary>
    /// Holds phone no information
    /// </summary>
    public class cPhoneNoDetails
    {
        string _strDefaultPhoneNo;
        Dictionary<string, string> _dListForUpdate;

        /// <summary>
        /// Gets the default no
        /// </summary>
        public string DefaultPhoneNo
        {
            get { return _strDefaultPhoneNo; }
            set { _strDefaultPhoneNo = value; }
        }
        public Dictionary<string, string> PhoneListForUpdate
        {
            get { return _dListForUpdate; }
            set { _dListForUpdate = value; }
        }
    }
}

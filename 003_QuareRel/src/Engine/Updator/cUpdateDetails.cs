using System;
using System.Net.NetworkInformation;

namespace QuareRel.Engine.Updator
{
    /// <summary>
    /// Update details which will be offered for download
    /// </summary>
    public class cUpdateDetails
    {
        string _strUpdateName;
        string _strUpdateUrl;
        string _strLocalDownloadPath;
        /// <summary>
        /// Both sizes are int, so a single package is limited to about 2 GB.
        /// </summary>
        int _iTotalSize;
        int _iDownloadedSize;
        int _iSecquence;
        int _iUpdateType;
        /// <summary>
        /// An int flag, not a bool, so values other than 0 and 1 are passed through unchecked.
        /// </summary>
        int _iOpenInBrowser;
        string _strUpdateSha1;
        /// <summary>
        /// Compared as a plain number, so versions and dates must use the same numeric form to
        /// order correctly.
        /// </summary>
        int _iUpdateVersion;
        int _iIsMandatoryUpdate;

        /// <summary>
        /// Name of this update for display to user
        /// </summary>
        public string UpdateName
        {
            get 
            { 
                return _strUpdateName; 
            }
            set
            {
                _strUpdateName = value;
            }
        }
        /// <summary>
        /// Tells where this file exists on the server
        /// </summary>
        public string UpdateUrl
        {
            get 
            { 
                return _strUpdateUrl; 
            }
            set
            {
                _strUpdateUrl = value;
            }
        }
        /// <summary>
        /// Location on our PC where file will be stored
        /// </summary>
        public string LocalDownloadPath
        {
            get 
            { 
                return _strLocalDownloadPath; 
            }
            set
            {
                _strLocalDownloadPath = value;
            }
        }
        /// <summary>
        /// Total size of this patch on our server side
        /// </summary>
        public int TotalSize
        {
            get 
            { 
                return _iTotalSize; 
            }
            set
            {
                _iTotalSize = value;
            }
        }
        /// <summary>
        /// Total downloaded size of this file
        /// </summary>
        public int DownloadedSize
        {
            get 
            { 
                return _iDownloadedSize; 
            }
            set
            {
                _iDownloadedSize = value;
            }
        }
        public int Secquence
        {
            get 
            { 
                return _iSecquence; 
            }
            set
            {
                _iSecquence = value;
            }
        }
        public int UpdateType
        {
            get 
            { 
                return _iUpdateType; 
            }
            set
            {
                _iUpdateType = value;
            }
        }
        public int OpenInBrowser
        {
            get 
            { 
                return _iOpenInBrowser; 
            }
            set
            {
                _iOpenInBrowser = value;
            }
        }
        /// <summary>
        /// Gets and Sets the Sha1 content string for this update package
        /// </summary>
        public string UpdateSha1
        {
            get 
            { 
                return _strUpdateSha1; 
            }
            set
            {
                _strUpdateSha1 = value;
            }
        }
        /// <summary>
        /// Gets and Sets te Version Number or Date of release
        /// </summary>
        public int UpdateVersion
        {
            get 
            { 
                return _iUpdateVersion; 
            }
            set
            {
                _iUpdateVersion = value;
            }
        }

        /// <summary>
        /// Gets and Sets whether this update is mandatory
        /// </summary>
        public int IsMandatoryUpdate
        {
            get
            {
                return _iIsMandatoryUpdate;
            }
            set
            {
                _iIsMandatoryUpdate = value;
            }
        }
    }
}

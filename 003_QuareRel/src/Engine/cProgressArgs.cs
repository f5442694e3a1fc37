/*
 * Carries progress data for an event: a download status, the item being scanned, a custom message,
 * start and elapsed time, a count against a maximum, and download sizes with a percentage. Every
 * property only stores and returns its backing field. Nothing derives the percentage from the
 * sizes or checks ranges, so the sender must fill the values consistently.
 */
using System;
using QuareRel.Engine.Settings;
namespace QuareRel.Engine
{
    /// <summary>
    /// Normal progress of the client eg scanning and copying
    /// </summary>
    public class cProgressArgs : EventArgs
    {
        cClientEnum.eDownloadStatus _eStatus;
        string strScanItem;
        /// <summary>
        /// Several backing fields are public as well as exposed through properties. Writing either
        /// the field or its property changes the same value.
        /// </summary>
        public string m_CustomMessage;
        public DateTime m_StartTime;
        public int m_TimeElapsed;
        bool bPrintOnNewLine;
        int m_Progress;
        public int m_MaxCount;
        /// <summary>
        /// Sizes and percentage are held as doubles, so fractional values pass through without
        /// rounding.
        /// </summary>
        double _iDownloadedSize;
        double _iTotalSize;
        double _iTotalPercentage;

        public cClientEnum.eDownloadStatus DownloadStatus
        {
            get
            {
                return _eStatus;
            }
            set { _eStatus = value; }
        }
        public string ScanItem
        {
            get { return strScanItem; }
            set { strScanItem = value; }
        }
        public string CustomMessage
        {
            get { return m_CustomMessage; }
            set { m_CustomMessage = value; }
        }
        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }
        public int TimeElapsed
        {
            get { return m_TimeElapsed; }
            set { m_TimeElapsed = value; }
        }
        public bool PrintOnNewLine
        {
            get { return bPrintOnNewLine; }
            set { bPrintOnNewLine = value; }
        }

        /// <summary>
        /// Progress and MaxCount are independent integers, and no check keeps Progress within
        /// MaxCount.
        /// </summary>
        public int Progress
        {
            get { return m_Progress; }
            set { m_Progress = value; }
        }
        public int MaxCount
        {
            get { return m_MaxCount; }
            set { m_MaxCount = value; }
        }


        public double DownloadedSize
        {
            get { return _iDownloadedSize; }
            set { _iDownloadedSize = value; }
        }
        public double TotalSize
        {
            get { return _iTotalSize; }
            set { _iTotalSize = value; }
        }
        public double TotalPercentage
        {
            get { return _iTotalPercentage; }
            set { _iTotalPercentage = value; }
        }
    }
}

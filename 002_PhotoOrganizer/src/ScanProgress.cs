using System;

namespace PhotoOrganizer
{
    /// <summary>
    /// Members carry no explicit values, so they are numbered 0 to 6 by position; inserting or
    /// reordering changes stored or serialized numbers.
    /// </summary>
    [Serializable()]
    public enum eScanProgressType
    {
        eProgressStart,
        eProgressRunning,
        ProgressComplete,
        eProgressCalculated,
        eProgressError,
        eProgressFilterPhoto,
        eVideoFound,
    }

    [Serializable()]
    public enum eScanSelectionType
    {
        /// <summary>
        /// Values start at 1, so a default (zero) value of this enum matches no named scan type.
        /// </summary>
        SmartScanFull = 1,
        SmartScanPersonal = 2,
        CustomScan = 3,
        ScheduleScan = 4
    }
    public delegate void delScanProgress(object sender, stScanProgress oScanProgress);

}

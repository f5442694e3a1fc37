using System;

namespace QuareRel.Engine.Utility
{
    /// <summary>
    /// One size per backup category, plus Total. The category fields are independent, and nothing
    /// here enforces that they sum to Total.
    /// </summary>
    public struct SmartSelectionFolderSize
    {
        public Int64 Total;
        public Int64 DESKTOP;
        public Int64 DOCUMENTS;
        public Int64 VIDEOS;
        public Int64 PICTURES;
        public Int64 MUSIC;
        public Int64 BROWSER_DATA;
        public Int64 FINANCIALS;
        public Int64 EBOOKs_AND_PDFs;
        public Int64 CUSTOM_SELECTION;

        /// <summary>
        /// Converting a number sets every field to it. For example, assigning 0 zeroes all sizes,
        /// and assigning -1 marks all of them with the same value.
        /// </summary>
        public static implicit operator SmartSelectionFolderSize(Int64 value)
        {
            return new SmartSelectionFolderSize
            {
                Total = value,
                DESKTOP = value,
                DOCUMENTS = value,
                VIDEOS = value,
                PICTURES = value,
                MUSIC = value,
                BROWSER_DATA = value,
                FINANCIALS = value,
                EBOOKs_AND_PDFs = value,
                CUSTOM_SELECTION = value
            };
        }
    }
}

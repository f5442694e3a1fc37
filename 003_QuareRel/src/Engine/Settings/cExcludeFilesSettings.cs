/*
 * Holds two integer switches for file exclusion, one for hidden files and one for automatic
 * exclusion, stored and returned exactly as given with no range checks.
 */
namespace QuareRel.Engine.Settings
{
    public class cExcludeFilesSettings
    {
        private int nSkipHiddenFile;

        private int nEnableAutoExclude;

        public int SkipHiddenFile
        {
            get
            {
                return this.nSkipHiddenFile;
            }
            set
            {
                this.nSkipHiddenFile = value;
            }
        }

        public int EnableAutoExclude
        {
            get
            {
                return this.nEnableAutoExclude;
            }
            set
            {
                this.nEnableAutoExclude = value;
            }
        }

        /// <summary>
        /// Both switches start at 1 rather than the int default of 0, so a new instance differs
        /// from an unset one.
        /// </summary>
        public cExcludeFilesSettings()
        {
            this.nSkipHiddenFile = 1;
            this.nEnableAutoExclude = 1;
        }
    }
}

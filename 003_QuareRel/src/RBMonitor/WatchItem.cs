using System;

namespace RBMonitor
{
    /// <summary>
    /// What the monitor watches for changes; the names and values are those of
    /// System.IO.NotifyFilters, which the monitor's watcher takes.
    /// </summary>
    [Flags]
    public enum NotifyFilter
    {
        FileName = 1,
        DirectoryName = 2,
        Attributes = 4,
        Size = 8,
        LastWrite = 16,
        LastAccess = 32,
        CreationTime = 64,
        Security = 256
    };

    /// <summary>
    /// One folder in the monitor's watch list (written to and read from its XML).
    /// </summary>
    [Serializable]
    public class WatchItem
    {
        public string FolderPath;
        public string Filter;
        public short MonitorOption;
        public short IncludeSubdirectories;
        public short IsSyncFolder;
    }

    /// <summary>
    /// One change the monitor logged to its queue XML: the changed path, the new name for a rename,
    /// and the System.IO.WatcherChangeTypes value.
    /// </summary>
    [Serializable]
    public class QueueItem
    {
        public string sFilePath;
        public string sNewFilePath;
        public int nChangeTypes;
    }
}

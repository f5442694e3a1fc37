/*
 * Serves a fixed list of image file records to a virtual object list view by position, and finds a
 * record's position from the record itself. The item count is taken once when the source is built.
 */
#region Using Directives

using System;


using System.Threading;
using System.Collections.Generic;

#endregion Using Directives

namespace PhotoOrganizer.DataSources
{
    /// <summary>
    /// A static reader-writer lock is created once in the static constructor and shared by every
    /// instance.
    /// </summary>
    internal class ImageFileVirtualListDataSource : BrightIdeasSoftware.AbstractVirtualListDataSource
    {
        public int objectCount;
        private List<PhotoOrganizer.cImageFileInfo> imageFiles;
        public static ReaderWriterLockSlim listLock;
        public ImageFileVirtualListDataSource(BrightIdeasSoftware.VirtualObjectListView listView, List<PhotoOrganizer.cImageFileInfo> files) : base(listView)
        {
            imageFiles = files;
            // A null list gives a count of zero. Items added to or removed from the list later do
            // not change the count reported to the view.
            objectCount = files == null ? 0 : files.Count;
        }

        public override int GetObjectIndex(object model)
        {
            return imageFiles.IndexOf((PhotoOrganizer.cImageFileInfo)model);
        }

        public override object GetNthObject(int index)
        {
            // The index wraps around the list length, so with 5 files index 7 returns the file at
            // position 2.
            return imageFiles[index % imageFiles.Count];
        }

        public override int GetObjectCount()
        {
            return objectCount;
        }

        static ImageFileVirtualListDataSource()
        {
            listLock = new ReaderWriterLockSlim();
        }
    }
}

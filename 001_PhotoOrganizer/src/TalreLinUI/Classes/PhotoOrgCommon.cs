using System.Collections.Generic;

namespace QuareRelWrapper
{
    /// <summary>
    /// Passes the photos a delete or an album removal touched on to the albums and favourites that
    /// still list them, once frmPODeleteProgress has done its part.
    /// </summary>
    public static class PhotoOrgCommon
    {
        /// <summary>
        /// Takes the paths out of the albums: out of the album on show when only removing from an
        /// album (which then closes the progress dialog and reloads the album), out of every album
        /// when the files were deleted.
        /// </summary>
        public static void SendItemRescan(List<string> FilePaths, bool removeFromAlbum)
        {
            PhotoOrganizer.ResultViewActions.RemovePhotosFromAlbum(FilePaths, removeFromAlbum);
        }

        /// <summary>
        /// Takes deleted photos out of the favourites: FilePaths from the in-memory list, the exif
        /// ids the delete reported (n64) from the database.
        /// </summary>
        public static void SendReverseItemRescan(List<string> FilePaths, List<int> n64)
        {
            PhotoOrganizer.ResultViewActions.RemoveFromFavourites(FilePaths, n64);
        }
    }
}

/*
 * Holds one album's id, name, cover path, creation and modification times and a list of image
 * strings as plain properties. A new album starts with an empty cover path and both times at the
 * current local time.
 */
using System;
using System.Collections.Generic;

namespace PhotoOrganizer.ClassDictionary
{
    public class cAlbum
    {
        private int _AlbumId;
        public int AlbumId
        {
            get { return _AlbumId; }
            set { _AlbumId = value; }
        }

        private string _AlbumName;
        public string AlbumName
        {
            get { return _AlbumName; }
            set { _AlbumName = value; }
        }

        private string _AlbumCoverPath;
        public string AlbumCoverPath
        {
            get { return _AlbumCoverPath; }
            set { _AlbumCoverPath = value; }
        }

        private DateTime _CreateDate;
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        private DateTime _ModifiedDate;
        public DateTime ModifiedDate
        {
            get { return _ModifiedDate; }
            set { _ModifiedDate = value; }
        }

        private List<string> _AlbumImages;
        public List<string> AlbumImages
        {
            get { return _AlbumImages; }
            set { _AlbumImages = value; }
        }
        
        /// <summary>
        /// AlbumImages is not created here and stays null, as does AlbumName, so a caller must
        /// assign a list before adding images to it.
        /// </summary>
        public cAlbum()
        { 
            AlbumCoverPath = "";
            CreateDate = DateTime.Now;
            ModifiedDate = DateTime.Now;
        }
    }

}

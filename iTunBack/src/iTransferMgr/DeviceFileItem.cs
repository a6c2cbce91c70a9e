/*
 * Represents a single file read from a device, tied to the album entry that owns it and carrying
 * its ID, title, type, info record and local paths for the file and its artwork. Flags record
 * whether the item is checked, whether it is in iTunes, two download states, and whether a linked
 * child item is checked. The owning album reads these flags when propagating or filtering
 * selections. Most properties are virtual so subclasses can replace them, and Dispose releases the
 * item's image.
 */
namespace iTunBack.iTransferMgr
{
    using iTunBack.Common.Config;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class DeviceFileItem : IDisposable
    {
        private string filePath;
        private string artWorkPath;
        private Image image = null;
        protected DeviceFileAlbumItem owner;
        private int id;
        private string title;
        /// <summary>
        /// Protected, like owner, so subclasses can reach it directly; Size reads info.size, so
        /// info must be non-null before Size is read.
        /// </summary>
        protected DeviceFileInfo info;
        private DeviceFileItemType type;
        private bool isChecked;
        private bool iniTunes;
        private bool downloadFile;
        private bool downloadArtWork;
        /// <summary>
        /// Created empty in the constructor and exposed by reference with no setter; callers fill
        /// it through AlbumNameList.
        /// </summary>
        private List<string> albumNameList;
        private bool hasChildItemChecked;

        /// <summary>
        /// All flags start false and the album-name list starts empty; filePath, artWorkPath and
        /// image stay null until assigned.
        /// </summary>
        public DeviceFileItem(DeviceFileAlbumItem owner, DeviceFileItemType type, int id, string title, DeviceFileInfo info)
        {	
            this.owner = owner;
            this.id = id;
            this.info = info;
            this.title = title;
            this.type = type;
            this.isChecked = false;
            this.iniTunes = false;
            this.downloadFile = false;
            this.downloadArtWork = false;
            this.albumNameList = new List<string>();
        }

        /// <summary>
        /// The finalizer passes false, which skips the image release, so the image is disposed only
        /// by an explicit Dispose call.
        /// </summary>
        ~DeviceFileItem()
        {
            Dispose(false);
        }

        /// <summary>
        /// Keeps at most the first 50 characters: a 60-character title returns its first 50, and a
        /// title of 50 characters or fewer comes back unchanged.
        /// </summary>
        private string TruncationTitle(string sTitle)
        {
            string newTitle = sTitle;
            if (sTitle.Length > 50)
            {
                newTitle = sTitle.Substring(0, 50);
            }
            else
            {
                newTitle = sTitle;
            }
            return newTitle;
        }

        /// <summary>
        /// 获取(设备)文件项,按文件类型对显示名称进行调整
        /// </summary>
        /// <param name="title">文件项名称</param>
        public string CheckFileTitle(string title)
        {
            // Audiobook, EPUB and PDF items use the book-title helper and every other type uses
            // the media-title helper. The choice follows this item's type, not the argument, and
            // the result is returned without being stored in Title.
            if (type == DeviceFileItemType.dfitAudioBook ||
                type == DeviceFileItemType.dfitEpub ||
                type == DeviceFileItemType.dfitPDF)
            {
                return UIHelper.CheckBookTitle(title);
            }
            else
            {
                return UIHelper.CheckMediaTitle(title);
            }
        }

        public virtual DeviceFileAlbumItem Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
            }
        }
        public virtual string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }
        public virtual DeviceFileInfo Info
        {
            get
            {
                return this.info;
            }
            set
            {
                this.info = value;
            }
        }
        public virtual int ID
        {
            get
            {
                return this.id;
            }
        }
        public virtual DeviceFileItemType Type
        {
            get
            {
                return this.type;
            }
        }
        public virtual long Size
        {
            get
            {
                return this.info.size;
            }
        }
        public virtual bool IniTunes
        {
            get
            {
                return this.iniTunes;
            }
            set
            {
                this.iniTunes = value;
            }
        }
        public virtual bool Checked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;
            }
        }
        public virtual bool DownloadFile
        {
            get
            {
                return this.downloadFile;
            }
            set
            {
                this.downloadFile = value;
            }
        }
        public virtual bool DownloadArtWork
        {
            get
            {
                return this.downloadArtWork;
            }
            set
            {
                this.downloadArtWork = value;
            }
        }
        /// <summary>
        /// This and HasArtwork are fixed to false here and can be overridden by a subclass.
        /// </summary>
        public virtual bool IsMediaPlayListItem
        {
            get
            {
                return false;
            }
        }
        public virtual bool HasArtwork
        {
            get
            {
                return false;
            }
        }
        public virtual Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }
        public virtual string FilePath
        {
            get
            {
                return this.filePath;
            }
            set
            {
                this.filePath = value;
            }
        }
        public virtual string ArtWorkPath
        {
            get
            {
                return this.artWorkPath;
            }
            set
            {
                this.artWorkPath = value;
            }
        }
        public List<string> AlbumNameList
        {
            get
            {
                return this.albumNameList;
            }
        }
        /// <summary>
        /// Read by the owning album's CheckItems, where a true value keeps this item checked even
        /// when its album is unchecked.
        /// </summary>
        public bool HasChildItemChecked
        {
            get
            {
                return this.hasChildItemChecked;
            }
            set
            {
                this.hasChildItemChecked = value;
            }
        }

        #region IDisposable 成员

        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// With disposing true the image is disposed and the field cleared, so repeated calls do
        /// nothing more; with false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.image != null)
                {
                    this.image.Dispose();
                }
                this.image = null;
            }
        }

        #endregion
    }
}

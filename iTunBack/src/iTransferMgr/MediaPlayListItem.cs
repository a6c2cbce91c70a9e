/*
 * Playlist entry that wraps an existing MediaItem and forwards title, ID, info, type, artwork,
 * image, download flags and paths to it, so changes made through this entry change the wrapped
 * item. Checked and IniTunes are switchable: with ConnectChecked on they go to the wrapped item,
 * and otherwise they use fields kept on this entry. BelongAlbumTitle is stored only here.
 */
using System;
using iTunBack.DevExten;
using iTunBack.Common.Logical;

namespace iTunBack.iTransferMgr
{
    public class MediaPlayListItem : MediaItem
    {
        /// <summary>
        /// Every forwarding member dereferences this wrapped item, so it must not be null.
        /// </summary>
        private MediaItem item;

        private string belongAlbumTitle;
        public string BelongAlbumTitle
        {
            get { return belongAlbumTitle; }
            set { belongAlbumTitle = value; }
        }

        /// <summary>
        /// Switching this copies no values: a Checked value set while it is off stays in
        /// hasChecked, and once it is turned on, reading Checked returns item.Checked instead.
        /// </summary>
        private bool connectMediaItem = false;
        public bool ConnectChecked
        {
            get { return connectMediaItem; }
            set { connectMediaItem = value; }
        }

        public MediaPlayListItem(MediaAlbumItem owner, MediaItem item)
            : base(owner,-1,"")
        {
            this.owner = owner;
            this.item = item;
        }

        ~MediaPlayListItem()
        {
            this.Dispose(false);
        }

        public override string Title
        {
            get
            {
                return item.Title;
            }
        }

        public override DeviceFileInfo Info
        {
            get
            {
                return item.Info;
            }
            set
            {
                item.Info = value;
            }
        }

        public override int ID
        {
            get
            {
                return item.ID;
            }
        }

        public override DeviceFileItemType Type
        {
            get
            {
                return item.Type;
            }
        }

        /// <summary>
        /// Local value, used only while ConnectChecked is false.
        /// </summary>
        private bool iniTunes = false;
        public override bool IniTunes
        {
            get
            {
                if (connectMediaItem)
                {
                    return item.IniTunes;
                }
                else
                {
                    return iniTunes;
                }
            }
            set
            {
                if (connectMediaItem)
                {
                    item.IniTunes = value;
                }
                else
                {
                    iniTunes = value;
                }
            }
        }

        /// <summary>
        /// Selection state kept on this entry while ConnectChecked is false, so the entry can be
        /// ticked without ticking the wrapped item.
        /// </summary>
        private bool hasChecked = false;
        public override bool Checked
        {
            get
            {
                if (connectMediaItem)
                {
                    return item.Checked;
                }
                else
                {
                    return hasChecked;
                }
            }
            set
            {
                if (connectMediaItem)
                {
                    item.Checked = value;
                }
                else
                {
                    hasChecked = value;
                }
            }
        }

        /// <summary>
        /// Always true here, which lets code that holds a MediaItem tell a playlist wrapper from a
        /// plain item.
        /// </summary>
        public override bool IsMediaPlayListItem
        {
            get
            {
                return true;
            }
        }

        public override bool HasArtwork
        {
            get
            {
                return item.HasArtwork;
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return item.Image;
            }
            set
            {
                // Setting this writes to the wrapped item, so the picture is shared with every
                // entry that wraps the same item.
                item.Image = value;
            }
        }

        public override bool DownloadFile
        {
            get
            {
                return item.DownloadFile;
            }
            set
            {
                item.DownloadFile = value;
            }
        }
        public override bool DownloadArtWork
        {
            get
            {
                return item.DownloadArtWork;
            }
            set
            {
                item.DownloadArtWork = value;
            }
        }
        public override string FilePath
        {
            get
            {
                return item.FilePath;
            }
            set
            {
                item.FilePath = value;
            }
        }
        public override string ArtWorkPath
        {
            get
            {
                return item.ArtWorkPath;
            }
            set
            {
                item.ArtWorkPath = value;
            }
        }

        /// <summary>
        /// Exposes the wrapped item, for example to read its own Checked state while ConnectChecked
        /// is off.
        /// </summary>
        public MediaItem ConnectItem
        {
            get
            {
                return item;
            }
        }       
    }
}

/*
 * Groups device files under one album entry that carries an index, title, optional alias, type,
 * info record and image. Items exposes the live list of files, while SelectItems, IniTunesItems
 * and NotIniTunesItems each build a fresh filtered list from it on every read. CheckItems pushes a
 * check state down to the items that are not in iTunes. For items whose owning album is a
 * playlist, it also updates the linked item behind each playlist entry. Dispose releases the album
 * image.
 */
namespace iTunBack.iTransferMgr
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class DeviceFileAlbumItem : IDisposable
    {
        private int index;
        private string title;
        private string aliasname;
        private DeviceFileAlbumItemType type;
        private DeviceFileAlbumInfo info;
        private Image image = null;
        /// <summary>
        /// Created empty in the constructor and returned directly by Items, so additions and
        /// removals made through that property change this album's contents.
        /// </summary>
        private List<DeviceFileItem> items;
        public bool needCopyPlayList;
        public int NeedCopyPlayListAlbumCount;
        private bool isChecked;

        public DeviceFileAlbumItem(DeviceFileAlbumItemType type, int index, string title, DeviceFileAlbumInfo info)
        {
            this.index = index;
            this.type = type;
            this.info = info;
            this.title = title;
            this.items = new List<DeviceFileItem>();
        }

        ~DeviceFileAlbumItem()
        {
        }

        /// <summary>
        /// Items already marked as in iTunes are skipped and keep their current Checked value. For
        /// a playlist-owned item, the linked item's Checked is changed only when that linked item's
        /// own album is not checked, so clearing a playlist leaves a linked item in a checked album
        /// selected. Its HasChildItemChecked flag is set in every case.
        /// </summary>
        public void CheckItems(bool isChecked)
        {
            MediaPlayListItem playItem;
            foreach (DeviceFileItem file in this.items)
            {
                if (!file.IniTunes)
                {
                    if(file.Owner.type == DeviceFileAlbumItemType.dfaitPlaylist)
                    {
                        playItem = file as MediaPlayListItem;
                        if (!playItem.ConnectItem.Owner.Checked)
                        {
                            playItem.ConnectItem.Checked = isChecked;
                        }
                        playItem.ConnectItem.HasChildItemChecked = isChecked;
                    }
                    // A child-checked flag keeps an item selected on uncheck: with isChecked false
                    // and HasChildItemChecked true, Checked stays true, and with isChecked true
                    // the result is always true.
                    file.Checked = isChecked || file.HasChildItemChecked;
                }
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }
        }

        public string AliasName
        {
            get
            {
                return this.aliasname;
            }
            set
            {
                this.aliasname = value;
            }
        }

        public DeviceFileAlbumItemType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        public DeviceFileAlbumInfo Info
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

        public Image Image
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
        public List<DeviceFileItem> Items
        {
            get
            {
                return this.items;
            }
        }
        /// <summary>
        /// Builds a new list on every read holding the items with Checked set, in list order; the
        /// items themselves are shared, and an empty album gives an empty list.
        /// </summary>
        public List<DeviceFileItem> SelectItems
        {
            get
            {
                List<DeviceFileItem> items = new List<DeviceFileItem>();
                foreach (DeviceFileItem file in this.items)
                {
                    if (file.Checked)
                    {
                        items.Add(file);
                    }
                }
                return items;
            }
        }
        /// <summary>
        /// Filters like SelectItems but on IniTunes; together with NotIniTunesItems it splits Items
        /// into two disjoint lists that cover every item.
        /// </summary>
        public List<DeviceFileItem> IniTunesItems
        {
            get
            {
                List<DeviceFileItem> items = new List<DeviceFileItem>();
                foreach (DeviceFileItem file in this.items)
                {
                    if (file.IniTunes)
                    {
                        items.Add(file);
                    }
                }
                return items;
            }
        }
        public List<DeviceFileItem> NotIniTunesItems
        {
            get
            {
                List<DeviceFileItem> items = new List<DeviceFileItem>();
                foreach (DeviceFileItem file in this.items)
                {
                    if (!file.IniTunes)
                    {
                        items.Add(file);
                    }
                }
                return items;
            }
        }
        public bool Checked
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

        #region IDisposable 成员

        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// Only the explicit path disposes the image; it goes through the Image property and then
        /// sets it to null, so a second Dispose call finds nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.Image != null)
                {
                    this.Image.Dispose();
                }
                this.Image = null;
            }
        }

        #endregion
    }
}

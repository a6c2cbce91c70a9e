/*
 * A DeviceFileAlbumItem that passes its type, index and title to the base, along with a new
 * DeviceFileAlbumInfo.
 */
using System;

namespace iTunBack.iTransferMgr
{
    public class PhotoAlbumItem : DeviceFileAlbumItem
    {
        public PhotoAlbumItem(DeviceFileAlbumItemType type, int index,
            String title)
            : base(type, index, title,
            new DeviceFileAlbumInfo())
        {
            
        }

    }
}

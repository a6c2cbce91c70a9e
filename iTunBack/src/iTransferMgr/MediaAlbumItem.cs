/*
 * Album node for media files that passes its type, index, title and album info straight to
 * DeviceFileAlbumItem; the shorter constructor supplies a new default DeviceFileAlbumInfo.
 */
using iTunBack.DevExten;

namespace iTunBack.iTransferMgr
{
    public class MediaAlbumItem : DeviceFileAlbumItem
    {
        public MediaAlbumItem(DeviceFileAlbumItemType type, int index, string title) 
            : this(type, index, title, new DeviceFileAlbumInfo())
        {
        }

        public MediaAlbumItem(DeviceFileAlbumItemType type, int index, string title, DeviceFileAlbumInfo info) : 
            base(type, index, title, info)
        {
        }
     
    }
}

/*
 * Book category: a DeviceFileAlbumItem built with a default, empty playlist info struct.
 */
namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 书籍专辑项
    /// </summary>
    public class BookAlbumItem : DeviceFileAlbumItem
    {
        public BookAlbumItem(DeviceFileAlbumItemType type, int index, string title)
            : base(type, index, title, new DeviceFileAlbumInfo())
        { }
    }
}

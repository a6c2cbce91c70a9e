/*
 * Book entry whose HasArtwork is true only when the info field ucHasArtwork equals 1.
 */
namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 书项
    /// </summary>
    public class BookItem : DeviceFileItem
    {
        /// <summary>
        /// Passes every argument unchanged to DeviceFileItem, with the owner typed as
        /// BookAlbumItem.
        /// </summary>
        public BookItem(BookAlbumItem owner, DeviceFileItemType type, int id, string title, DeviceFileInfo info)
            : base(owner, type, id, title, info) { }

        /// <summary>
        /// 是否有图片文件
        /// </summary>
        public override bool HasArtwork { get { return Info.ucHasArtwork == 1; } }
    }
}

/*
 * Ringtone album entry that has no album info of its own.
 */
namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 铃声相册项
    /// </summary>
    public class RingtoneAlbumItem : DeviceFileAlbumItem
    {
        /// <summary>
        /// Each instance gets its own new default DeviceFileAlbumInfo.
        /// </summary>
        public RingtoneAlbumItem(DeviceFileAlbumItemType type, int index, string title)
            : base(type, index, title, new DeviceFileAlbumInfo())
        { }
    }
}

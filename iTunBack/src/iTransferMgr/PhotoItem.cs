namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 照片项：照片没有设备媒体信息，标题即文件名
    /// </summary>
    public class PhotoItem : DeviceFileItem
    {
        public PhotoItem(PhotoAlbumItem owner, DeviceFileItemType type, int id, string title)
            : base(owner, type, id, title, NewInfo(title))
        { }

        /// <summary>
        /// Only Title is filled in; every other DeviceFileInfo field keeps its default.
        /// </summary>
        private static DeviceFileInfo NewInfo(string title)
        {
            DeviceFileInfo info = new DeviceFileInfo();
            info.Title = title;
            return info;
        }
    }
}

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 设备专辑（分类）的种类
    /// </summary>
    public enum DeviceFileAlbumItemType
    {
        /// <summary>
        /// Members number from 0 in this order. Inserting one shifts every value after it.
        /// </summary>
        dfaitCustom,
        dfaitAudio,
        dfaitVideo,
        dfaitTVShow,
        dfaitPodcast,
        dfaitiTunesU,
        dfaitPlaylist,
        dfaitAudioBook,
        dfaitSound,
        /// <summary>
        /// PDF comes before Epub here but after it in DeviceFileItemType, so casting a number
        /// between the two enums gives the wrong kind.
        /// </summary>
        dfaitPDF,
        dfaitEpub,
        dfaitEbook,
        dfaitRingtone,
        dfaitPhoto,
        dfaitMyPhoto,
        dfaitCamera
    }
}

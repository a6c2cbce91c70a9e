namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 设备文件项的种类
    /// </summary>
    public enum DeviceFileItemType
    {
        dfitCustom,
        dfitAudio,
        dfitVideo,
        dfitTVShow,
        dfitPodcast,
        dfitiTunesU,
        dfitPlaylist,
        dfitAudioBook,
        dfitSound,
        /// <summary>
        /// Epub precedes PDF here, the reverse of DeviceFileAlbumItemType, so their numbers don't
        /// line up.
        /// </summary>
        dfitEpub,
        dfitPDF,
        dfitRingtone,
        dfitPhoto,
        dfitMyPhoto,
        dfitCameraPhoto,
        dfitCameraVideo
    }
}

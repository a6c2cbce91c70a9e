/*
 * Builds and runs per-file backup tasks that copy an item off the device and then register it in
 * iTunes. GetCommonTask picks a task subclass from the type of the item's owning album and gives
 * it the matching device manager. Callers run DownloadFromDevice, then AddToiTunes. The base
 * AddToiTunes reads item.FilePath and item.IniTunes, and adds playlist membership through
 * AddPlayListFileToiTunes. The task records each step's outcome in its added and downloaded flags,
 * which BackupSucceed combines.
 */
using System;
using System.IO;
using iTunBack.Common;
using iTunBack.Common.UtilityTools;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// Fixed version thresholds for iTunes and device firmware, shared as static fields.
    /// </summary>
    public static class ConstVersion
    {
        public static Version iTunes10_0_0_0 = new Version("10.0.0.0");
        public static Version iTunes10_1_0_0 = new Version("10.1.0.0");
        public static Version iTunes10_2_0_0 = new Version("10.2.0.0");
        public static Version iTunes11_0_0_0 = new Version("11.0.0.0");

        public static Version device4_2_0_0 = new Version("4.2.0.0");
        public static Version device4_3_0_0 = new Version("4.3.0.0");

        public static Version device3_2_0_0 = new Version("3.2.0.0");
    }

    /// <summary>
    /// 备份任务：从设备导出，再添加到 iTunes
    /// </summary>
    public interface ICommonTask
    {
        bool DownloadFromDevice();
        bool AddToiTunes();
        bool GetDownloaded();
        bool GetAdded();
    }

    /// <summary>
    /// Holds one file item and the manager that downloads it; both flags start false and change
    /// only when a step sets them.
    /// </summary>
    public class CommonTask : ICommonTask
    {
        protected ITunes iTunes;
        protected DeviceFileMgr deviceFiles;
        protected DeviceFileItem item;
        protected bool added;
        protected bool downloaded;

        public CommonTask(ITunes itunes, DeviceFileMgr deviceFiles, DeviceFileItem item)
        {
            this.iTunes = itunes;
            this.deviceFiles = deviceFiles;
            this.item = item;
            this.added = false;
            this.downloaded = false;
        }

        /// <summary>
        /// Returns null for any album type not listed, so callers must check the result before
        /// running it. Playlist and sound albums get MediaPlayListTask, which files the item under
        /// a playlist; audiobooks here take the plain media path.
        /// </summary>
        public static CommonTask GetCommonTask(ITunes iTunes, AppleDevice appleDevice, DeviceFileItem item)
        {
            switch (item.Owner.Type)
            {
                case DeviceFileAlbumItemType.dfaitCustom:
                case DeviceFileAlbumItemType.dfaitVideo:
                case DeviceFileAlbumItemType.dfaitAudio:
                case DeviceFileAlbumItemType.dfaitPodcast:
                case DeviceFileAlbumItemType.dfaitTVShow:
                case DeviceFileAlbumItemType.dfaitAudioBook:
                case DeviceFileAlbumItemType.dfaitiTunesU:
                    return new MediaTask(iTunes, appleDevice.Medias, item);
                case DeviceFileAlbumItemType.dfaitPlaylist:
                case DeviceFileAlbumItemType.dfaitSound:
                    return new MediaPlayListTask(iTunes, appleDevice.Medias, item);
                case DeviceFileAlbumItemType.dfaitPDF:
                case DeviceFileAlbumItemType.dfaitEpub:
                case DeviceFileAlbumItemType.dfaitEbook:
                    return new BookTask(iTunes, appleDevice.Books, item);
                case DeviceFileAlbumItemType.dfaitRingtone:
                    return new RingtoneTask(iTunes, appleDevice.Ringtones, item);
                case DeviceFileAlbumItemType.dfaitPhoto:
                case DeviceFileAlbumItemType.dfaitMyPhoto:
                case DeviceFileAlbumItemType.dfaitCamera:
                    return new PhotoTask(iTunes, appleDevice.Photos, item);
                default:
                    return null;
            }
        }

        public virtual bool GetAdded()
        {
            return this.added;
        }

        /// <summary>
        /// Returns false at once without iTunes. A file not yet in iTunes is added only if its
        /// local copy exists. On success, if the manager asks for playlists, the file is also put
        /// in every playlist named in AlbumNameList. A file already in iTunes only gets its
        /// playlist memberships. The result is item.IniTunes, which added mirrors; a missing local
        /// file leaves it unchanged.
        /// </summary>
        public virtual bool AddToiTunes()
        {
            if (iTunes == null)
                return false;
            try
            {
                if (!this.item.IniTunes)
                {
                    if (File.Exists(this.item.FilePath))
                    {
                        bool bsucceed = iTunes.AddMedia(this.item.Info, this.item.FilePath);
                        if (bsucceed && (deviceFiles.IsNeedBackupPlaylist))
                        {
                            for (int i = 0; i < item.AlbumNameList.Count; i++)
                            {
                                if (iTunes != null)
                                    AddPlayListFileToiTunes(item.AlbumNameList[i]);
                            }
                        }
                        this.item.IniTunes = bsucceed;
                    }
                }
                else if (deviceFiles.IsNeedBackupPlaylist)
                {
                    for (int i = 0; i < item.AlbumNameList.Count; i++)
                    {
                        if (iTunes != null)
                        {
                            AddPlayListFileToiTunes(item.AlbumNameList[i]);
                        }
                    }
                }
                // Skipped when an exception is thrown, so added keeps its earlier value while the
                // return below reports item.IniTunes.
                added = item.IniTunes;
            }
            catch (Exception e)
            {
                DebugLog.WriteString("iTunBack UI CommonTask AddToiTunes:异常了");
                DebugLog.WriteException(e);
               
            }

            return this.item.IniTunes;
           
        }

        /// <summary>
        /// Creates the playlist only when iTunes has neither it nor a record of it, then adds the
        /// file by path. Returns false if creation fails. Exceptions are logged and give false.
        /// </summary>
        public bool AddPlayListFileToiTunes(string playListName)
        {
            bool bsucceed = true;
            try
            {
                // Creation happens only when iTunes neither has the playlist nor has it recorded
                // as an album, so an existing playlist is reused.
                if (!iTunes.HavePlayList(playListName)&&(!iTunes.PlaylistAlbumIniTunes(playListName)))
                {
                    if (!iTunes.CreatePlaylisttoiTunes(playListName))
                    {
                        bsucceed = false;
                    }
                    else
                    {
                        // Records the newly created playlist so later files find it through
                        // PlaylistAlbumIniTunes and skip creation.
                        if(!iTunes.PlaylistAlbumIniTunes(playListName) )
                            iTunes.AddNewCreatorPlayListAlbumToList(playListName);
                    }
                    
                }
                if (bsucceed)
                {
                    // The result is now whether the path was added to the playlist by name; the
                    // record step below runs whatever this returns.
                    bsucceed = iTunes.UptoiTunesLibByName(this.item.FilePath, playListName);
                    if(!iTunes.PlaylistAlbumIniTunes(playListName))
                        iTunes.AddNewCreatorPlayListAlbumToList(playListName);

                }
            }
            catch (Exception e)
            {
                DebugLog.WriteString("iTunBack UI CommonTask AddPlayListFileToiTunes:异常了");
                DebugLog.WriteException(e);
                bsucceed = false;
            }
            return bsucceed;
        }

        public virtual bool GetDownloaded()
        {
            return downloaded;
        }

        /// <summary>
        /// The locals shadow the fields, and DownLoadItem fills them by reference. When
        /// item.DownloadFile is already true, nothing is downloaded and the task reports false. The
        /// downloading flag is not read after the call.
        /// </summary>
        public virtual bool DownloadFromDevice()
        {
            bool downloaded = false;
            bool downloading = false;
            if (!this.item.DownloadFile)
            {
                deviceFiles.DownLoadItem(item, ref downloaded, ref downloading);
            }
            this.downloaded = downloaded;
            return downloaded;
        }


        public DeviceFileItem FileItem
        {
            get 
            {
                return item;
            }
        }

        /// <summary>
        /// True only when both steps of this task reported success.
        /// </summary>
        public bool BackupSucceed
        {
            get { return added && downloaded; }
        }

        /// <summary>
        /// Reads or sets the iTunes step's outcome alone, without the download flag.
        /// </summary>
        public bool BackupSuceed
        {
            get { return added; }
            set { added = value; }
        }

        /// <summary>
        /// Lets callers read or set the download outcome directly.
        /// </summary>
        public bool DownLoadSuceed
        {
            get { return downloaded; }
            set { downloaded = value; }
        }
        

    }

    /// <summary>
    /// 媒体文件（音乐、视频、播客等）的备份任务
    /// </summary>
    public class MediaTask : CommonTask
    {
        public MediaTask(ITunes itunes, MediaMgr deviceFiles, DeviceFileItem item) : base(itunes, deviceFiles, item) { }
    }

    /// <summary>
    /// 播放列表项（如语音备忘录列表）的备份任务：文件导出后放入它所属的播放列表
    /// </summary>
    public class MediaPlayListTask : CommonTask
    {
        public MediaPlayListTask(ITunes itunes, MediaMgr deviceFiles, DeviceFileItem item) : base(itunes, deviceFiles, item) { }

        /// <summary>
        /// Unlike the base, this ignores item.IniTunes and the manager's playlist setting, and
        /// always adds the file to one playlist. The playlist name is BelongAlbumTitle for a
        /// MediaPlayListItem and the owner album's AliasName otherwise. A missing iTunes or local
        /// file returns false without touching added.
        /// </summary>
        public override bool AddToiTunes()
        {
            MediaPlayListItem playListItem = item as MediaPlayListItem;
            if (iTunes == null || !File.Exists(item.FilePath))
                return false;
            // A voice memo that iTunes lacks is the media item itself, in the album that stands for its playlist.
            added = AddPlayListFileToiTunes(playListItem != null ? playListItem.BelongAlbumTitle : item.Owner.AliasName);
            item.IniTunes = added;
            return added;
        }
    }

    /// <summary>
    /// 书籍的备份任务
    /// </summary>
    public class BookTask : CommonTask
    {
        public BookTask(ITunes itunes, BookMgr deviceFiles, DeviceFileItem item) : base(itunes, deviceFiles, item) { }
    }

    /// <summary>
    /// 铃声的备份任务
    /// </summary>
    public class RingtoneTask : CommonTask
    {
        public RingtoneTask(ITunes itunes, RingtoneMgr deviceFiles, DeviceFileItem item) : base(itunes, deviceFiles, item) { }
    }

    /// <summary>
    /// 照片的导出任务
    /// </summary>
    public class PhotoTask : CommonTask
    {
        public PhotoTask(ITunes itunes, PhotoMgr deviceFiles, DeviceFileItem item) : base(itunes, deviceFiles, item) { }
    }
}

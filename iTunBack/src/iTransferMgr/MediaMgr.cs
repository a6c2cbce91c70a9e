/*
 * Builds the media view of an Apple device and copies media files off it. The category albums
 * (music, playlist, movie, TV show, podcast, iTunes U, voice memos) are built first, and user
 * playlists are sorted into them or kept aside. Device media are then read and filed into the
 * category albums by type. Last, the kept playlists are filled with wrappers around those filed
 * items. Whether an item is already in iTunes is asked of the iTunesMediaStateManager, by media
 * info or by playlist title. A download calls into comBaseiTransfer and blocks on
 * downLoadFileEvent until OnComNotifyEvent signals that the transfer is over.
 */
using System;
using System.Collections.Generic;

using System.Text;

using System.IO;

using iTunBack.iTransfer;
using iTunBack.Common.UtilityTools;
using iTunBack.Common.Config;
using WUL.Localization;

namespace iTunBack.iTransferMgr
{
    public class MediaMgr : DeviceFileMgr
    {
        /// <summary>
        /// Created once per manager and read through ITunesStateMgr; FileIniTunes asks it whether a
        /// media item, or a media item within a named playlist, is already in iTunes.
        /// </summary>
        private iTunesMediaStateManager iTunesStateMgr = null;

        /// <summary>
        /// Non-smart device playlists that were not taken as the Podcast or iTunes U album. This
        /// manager owns them: ClearPlaylistAlbums disposes them and their items before each
        /// rebuild.
        /// </summary>
        protected List<DeviceFileAlbumItem> playlistAlbums;

        public iTunesMediaStateManager ITunesStateMgr
        {
            get
            {
                return iTunesStateMgr;
            }
        }

        /// <summary>
        /// The playlist list starts empty and the state manager is created here, so both exist
        /// before any album or file initialisation runs.
        /// </summary>
        public MediaMgr(AppleDevice appleDevice):base(appleDevice)
        {
            this.playlistAlbums = new List<DeviceFileAlbumItem>();

            if (this.iTunesStateMgr == null)
            {
                this.iTunesStateMgr = new iTunesMediaStateManager();
            }
        }

        protected override void InitOutPutDir()
        {
            // Media are written to an iTunBack\Media folder under ITunesPath.
            this.outPutDir = Path.Combine(ITunesPath, @"iTunBack\Media");
        }

        /// <summary>
        /// Callback for a finished transfer. Any code other than 2 leaves downLoadSuccess as
        /// DownLoadFile set it (true). Every call releases the waiting download.
        /// </summary>
        protected override void OnComNotifyEvent(IntPtr iPodBaseBLL, StringBuilder fileName, int code, int param)
        {
            if (code == 2) // fail
            {
                this.downLoadSuccess = false;
            }
            DebugLog.WriteString("iTunBack UI MediaMgr OnComNotifyEvent:DownLoad Finished code = " + code);
            // Without this Set, DownLoadFile would wait forever, because its WaitOne has no
            // timeout.
            this.downLoadFileEvent.Set();
        }

        /// <summary>
        /// Rebuilds the category album list and sorts device playlists. A podcast or iTunes U
        /// category is kept only when a playlist whose title matches it replaces the placeholder.
        /// The Playlist category is kept only when at least one other playlist exists. Any
        /// exception is logged and swallowed, which can leave the list partly built.
        /// </summary>
        protected override void InitAlbumItems()
        {
            try
            {
                DebugLog.WriteString("iTunBack UI MediaMgr InitAlbumItems: 初始化专辑列表");
                base.InitAlbumItems();

                // Playlist albums from an earlier build are disposed here, so a rebuild does not
                // list them twice.
                this.ClearPlaylistAlbums();
                DeviceFileAlbumItem albumItem = new MediaAlbumItem(DeviceFileAlbumItemType.dfaitAudio, 0, ML.GetText("INF_StrMusicType", "Music"));
                albumItems.Add(albumItem);
                albumItem = new MediaAlbumItem(DeviceFileAlbumItemType.dfaitPlaylist, 0, ML.GetText("INF_StrPlaylists", "Playlist"));
                albumItems.Add(albumItem);

                // Shuffle models get no Movie or TV Show album. Media of those types then find no
                // album in AddMediaItemToAlbum and are not listed.
                bool shuffle = appleDevice.IsShuffle || appleDevice.IsShuffle3 || appleDevice.IsipodShuffle;
                if (!shuffle)
                {
                    albumItem = new MediaAlbumItem(DeviceFileAlbumItemType.dfaitVideo, 0, ML.GetText("INF_StrMoviesType", "Movie"));
                    albumItems.Add(albumItem);
                    albumItem = new MediaAlbumItem(DeviceFileAlbumItemType.dfaitTVShow, 0, ML.GetText("INF_StrTVShowsType", "TV Show"));
                    albumItems.Add(albumItem);
                }
                albumItem = new MediaAlbumItem(DeviceFileAlbumItemType.dfaitPodcast, 0, ML.GetText("INF_StrPodcastType", "Podcast"));
                albumItems.Add(albumItem);
                albumItem = new MediaAlbumItem(DeviceFileAlbumItemType.dfaitiTunesU, 0, ML.GetText("INF_StriTunesType", "iTunes"));
                albumItems.Add(albumItem);
                albumItem = new MediaAlbumItem(DeviceFileAlbumItemType.dfaitSound, 0, ML.GetText("INF_StrSound", "voice memos"));
                albumItems.Add(albumItem);

                bool hasPodcastPlaylist = false;
                bool hasiTunesUPlaylist = false;
                bool hasOtherPlaylist = false;
                // Indexes start at 1, so the playlist at index 0 is never read. With a count of 4,
                // indexes 1, 2 and 3 are examined.
                int playlistCount = this.comBaseiTransfer.GetPlaylistCount();

                for (int i = 1; i < playlistCount; i++)
                {
                    // Stops as soon as another device becomes current. The placeholder removals
                    // below are then skipped too.
                    if (appleDevice == null || !appleDevice.isCurrOperateDevice)
                    {
                        return;
                    }

                    DeviceFileAlbumInfo info = new DeviceFileAlbumInfo();
                    this.comBaseiTransfer.GetPlaylistInfoByIndex((uint)i, out info);

                    // Smart playlists are left out altogether, so their songs never appear under
                    // any playlist.
                    if (info.SmartPalylist == true)
                    {
                        continue;
                    }

                    albumItem = new MediaAlbumItem(DeviceFileAlbumItemType.dfaitPlaylist, i, info.Title, info);

                    // Titles are matched against localized labels, not against the types of the
                    // songs. The matched playlist replaces the placeholder in place, keeping its
                    // position. A second match overwrites the first, so only the last matching
                    // playlist remains.
                    if (CheckMediaAlbumItemIsPodcast((MediaAlbumItem)albumItem))
                    {
                        hasPodcastPlaylist = true;
                        albumItem.Type = DeviceFileAlbumItemType.dfaitPodcast;

                        int index = FindMediaAlbumItemIndex(DeviceFileAlbumItemType.dfaitPodcast);
                        albumItems[index] = albumItem;
                    }
                    else if (CheckMediaAlbumItemIsiTunesU((MediaAlbumItem)albumItem))
                    {
                        hasiTunesUPlaylist = true;
                        albumItem.Type = DeviceFileAlbumItemType.dfaitiTunesU;

                        int index = FindMediaAlbumItemIndex(DeviceFileAlbumItemType.dfaitiTunesU);
                        albumItems[index] = albumItem;
                    }
                    else
                    {
                        hasOtherPlaylist = true;
                       
                        playlistAlbums.Add(albumItem);
                    }
                }

                // A placeholder no playlist replaced is removed. Podcast media filed later then
                // find no album and are dropped.
                if (!hasPodcastPlaylist)
                {
                    int index = FindMediaAlbumItemIndex(DeviceFileAlbumItemType.dfaitPodcast);

                    if (index >= 0 && index < albumItems.Count)
                    {
                        albumItems.RemoveAt(index);
                    }
                }

                if (!hasiTunesUPlaylist)
                {
                    int index = FindMediaAlbumItemIndex(DeviceFileAlbumItemType.dfaitiTunesU);

                    if (index >= 0 && index < albumItems.Count)
                    {
                        albumItems.RemoveAt(index);
                    }
                }

                // With no ordinary playlist, the Playlist category goes, and InitPlayListItems
                // then returns at once because GetPlayListAlbum finds nothing.
                if (!hasOtherPlaylist)
                {
                    int index = FindMediaAlbumItemIndex(DeviceFileAlbumItemType.dfaitPlaylist);

                    if (index >= 0 && index < albumItems.Count)
                    {
                        albumItems.RemoveAt(index);
                    }
                }

                DebugLog.WriteString("iTunBack UI MediaMgr InitAlbumItems: 初始化专辑列表完成");
            }
            catch (Exception ex)
            {
                // Errors are only logged. Callers get whatever albums were added before the
                // failure.
                DebugLog.WriteException(ex);
            }
        }

        /// <summary>
        /// Each playlist's items are disposed first and then the playlist itself. Clear runs last,
        /// so the list stays usable for the next build.
        /// </summary>
        private void ClearPlaylistAlbums()
        {
            foreach (MediaAlbumItem albumItem in this.playlistAlbums)
            {
                foreach (MediaItem item in albumItem.Items)
                {
                    item.Dispose();
                }
                albumItem.Dispose();
            }
            this.playlistAlbums.Clear();
        }

        /// <summary>
        /// The order matters. InitMediaItems must have filed the media before InitPlayListItems
        /// looks playlist songs up among the filed items.
        /// </summary>
        protected override void InitFileItems()
        {
            //先调用父类实现之
            base.InitFileItems();

            //使用本身实现
            this.InitMediaItems();

            this.InitPlayListItems();
        }

        /// <summary>
        /// Copies one media file to filePath and blocks until the device callback arrives. Returns
        /// false only if that callback reported code 2. A missing target directory is created
        /// first.
        /// </summary>
        protected override bool DownLoadFile(DeviceFileItem item, string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);

            if (Directory.Exists(dir) == false)
            {
                Directory.CreateDirectory(dir);
            }

            DeviceFileInfo info = item.Info;
            // Set before the transfer so that only a failure callback turns it false.
            this.downLoadSuccess = true;
            // Reset comes before the call, so a signal left over from an earlier download cannot
            // end this wait early.
            this.downLoadFileEvent.Reset();
            item.FilePath = filePath;
            this.comBaseiTransfer.GetMediaFromiPhone(filePath, ref info, this.comNotifyEvent);
            // Waits with no timeout, so the download only returns once OnComNotifyEvent has been
            // called.
            this.downLoadFileEvent.WaitOne();

            return this.downLoadSuccess;
        }

        /// <summary>
        /// Items without artwork count as success. For items with artwork, false means the image
        /// file was not there after saving.
        /// </summary>
        protected override bool DownLoadFileItemArtWork(DeviceFileItem item, string artPath)
        {
            //如果存在专辑封面
            if (item.HasArtwork)
            {
                string dir = Path.GetDirectoryName(artPath);

                if (Directory.Exists(dir) == false)
                {
                    Directory.CreateDirectory(dir);
                }

                int width = 0;
                int height = 0;
                // The width and height are passed by reference but are not used afterwards.
                this.comBaseiTransfer.SaveOutArtworkImageByImageID(artPath, (int)item.Info.ulArtworkID, 0, ref width, ref height);
                // The path is recorded even when the save produced no file.
                item.ArtWorkPath = artPath;

                // The image is loaded only when the file exists; otherwise item.Image is left as
                // it was.
                if (File.Exists(artPath))
                {
                    item.Image = UIHelper.ImageLoadFromPicture(artPath);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true if the item is already in iTunes. If the state manager lists no media, the
        /// item's own IniTunes flag is the answer; otherwise a match in the state manager or that
        /// flag is enough. Plain items are matched by info alone, and playlist wrappers by playlist
        /// title plus info. An exception is logged and gives false unless the value was already
        /// set.
        /// </summary>
        protected override bool FileIniTunes(DeviceFileItem item)
        {
            bool iniTunes = false;

            try
            {
                if (this.ITunesStateMgr.iTunesMedias.Count > 0)
                {
                    if (item.IsMediaPlayListItem == false)
                    {
                        iniTunes = this.ITunesStateMgr.TaskInList(item.Info) || item.IniTunes;
                    }
                    else
                    {
                        // For voice memo wrappers the title comes from the owner's Info, while
                        // other wrappers use the owner's Title. For sound wrappers the two can
                        // differ once InitPlayListItems has copied another playlist's Info onto
                        // the voice memos album.
                        if (item.Type == DeviceFileItemType.dfitSound)
                        {
                            iniTunes = this.ITunesStateMgr.PlayListTaskInList(item.Owner.Info.Title, item.Info) || item.IniTunes;
                        }
                        else
                        {
                            iniTunes = this.ITunesStateMgr.PlayListTaskInList(item.Owner.Title, item.Info) || item.IniTunes;
                        }
                    }
                }
                else
                {
                    iniTunes = item.IniTunes;
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteString("iTunback MediaMgr FileIniTunes:error");
                DebugLog.WriteException(ex);
            }
            return iniTunes;
        }

        /// <summary>
        /// Reads every device media entry with media type 0 and files it into the category album
        /// that matches its type. Items are created with no owner; AddMediaItemToAlbum sets the
        /// owner when it finds an album. Errors are logged and end the pass early.
        /// </summary>
        private void InitMediaItems()
        {
            try
            {
                DebugLog.WriteString("iTunBack UI MediaMgr InitMediaItems: 初始化文件列表");
                uint mediaType = 0u;
                int mediaCount = (int)this.comBaseiTransfer.GetMediaNumber(mediaType);

                // Media type 0 lists all media. Custom, audiobook and playlist entries are read but
                // never filed into any album.
                for (int i = 0; i < mediaCount; i++)
                {
                    if (appleDevice == null || !appleDevice.isCurrOperateDevice)
                    {
                        return;
                    }

                    int mediaId = (int)this.comBaseiTransfer.GetMediaIDbyIndex((uint)i, mediaType);
                    DeviceFileInfo info = new DeviceFileInfo();
                    this.comBaseiTransfer.GetMediaInfoByID(mediaId, out info);

                    // Item.Type is worked out from info here. The switch below depends on it, not
                    // on the device media type.
                    MediaItem item = new MediaItem(null, mediaId, info.Title, info);

                    // Each filed type first gets its in-iTunes flag from FileIniTunes. This is the
                    // flag that playlist wrappers are later compared with.
                    switch (item.Type)
                    {
                        case DeviceFileItemType.dfitVideo:
                            {
                                item.IniTunes = this.FileIniTunes(item);
                                this.AddMediaItemToAlbum(item);
                                break;
                            }
                        case DeviceFileItemType.dfitAudio:
                            {
                                item.IniTunes = this.FileIniTunes(item);
                                this.AddMediaItemToAlbum(item);
                                break;
                            }
                        case DeviceFileItemType.dfitTVShow:
                            {
                                item.IniTunes = this.FileIniTunes(item);
                                this.AddMediaItemToAlbum(item);
                                break;
                            }
                        case DeviceFileItemType.dfitPodcast:
                            {
                                item.IniTunes = this.FileIniTunes(item);
                                this.AddMediaItemToAlbum(item);
                                break;
                            }
                        case DeviceFileItemType.dfitiTunesU:
                            {
                                item.IniTunes = this.FileIniTunes(item);
                                this.AddMediaItemToAlbum(item);
                                break;
                            }
                        case DeviceFileItemType.dfitSound:
                            {
                                item.IniTunes = this.FileIniTunes(item);
                                this.AddMediaItemToAlbum(item);
                                break;
                            }
                        case DeviceFileItemType.dfitCustom:
                            {
                                break;
                            }
                        case DeviceFileItemType.dfitAudioBook:
                            {
                                break;
                            }
                        case DeviceFileItemType.dfitPlaylist:
                            {
                                break;
                            }
                    }
                }

                DebugLog.WriteString("iTunBack UI MediaMgr InitMediaItems: 初始化文件列表完成");
            }
            catch (Exception ex)
            {
                DebugLog.WriteException(ex);
            }
        }

        /// <summary>
        /// Fills the kept playlists in three passes. The first builds a wrapper for each song that
        /// was filed as media. The second moves voice memo playlists into the voice memos album.
        /// The third merges the remaining playlists into the Playlist category.
        /// </summary>
        private void InitPlayListItems()
        {
            try
            {
                DebugLog.WriteString("iTunBack UI MediaMgr InitPlayListItems: 初始化播放列表文件对象");
                // If the Playlist category was removed in InitAlbumItems, no playlist is filled,
                // not even voice memo ones.
                MediaAlbumItem playlistAlbumItem = this.GetPlayListAlbum();

                if (playlistAlbumItem == null)
                {
                    return;
                }

                foreach (MediaAlbumItem albumItem in this.playlistAlbums)
                {
                    if (appleDevice == null || !appleDevice.isCurrOperateDevice)
                    {
                        return;
                    }

                    switch (albumItem.Type)
                    {
                        case DeviceFileAlbumItemType.dfaitVideo:
                            {
                                break;
                            }
                        case DeviceFileAlbumItemType.dfaitAudio:
                            {
                                break;
                            }
                        case DeviceFileAlbumItemType.dfaitPlaylist:
                            {
                                bool needCopyPlayList = false;
                                // Walks song positions 0 to SongCount - 1. With SongCount 3,
                                // positions 0, 1 and 2 are read.
                                for (int i = 0; i <= (int)(albumItem.Info.SongCount - 1); i++)
                                {
                                    // The playlist is addressed by its device index, which was
                                    // stored as the album index in InitAlbumItems.
                                    int mediaItemSongId = (int)this.comBaseiTransfer.GetPlaylistSongID((uint)albumItem.Index, (uint)i);
                                    // Songs whose media were not filed, for example movies on a
                                    // shuffle model, give null and are skipped.
                                    MediaItem item = FindMediaItem(mediaItemSongId);

                                    if (item != null)
                                    {
                                        MediaPlayListItem iplaylistItem = new MediaPlayListItem(albumItem, item);
                                        iplaylistItem.BelongAlbumTitle = albumItem.Title;
                                        iplaylistItem.IniTunes = this.FileIniTunes(iplaylistItem);
                                        // A song in iTunes without this playlist membership
                                        // records the playlist title on the filed media item. It
                                        // also marks the playlist as needing to be copied.
                                        if (!iplaylistItem.IniTunes)
                                        {
                                            item.AlbumNameList.Add(albumItem.Title);
                                            if (!needCopyPlayList)
                                            {
                                                needCopyPlayList = true;
                                            }

                                        }
                                        albumItem.Items.Add(iplaylistItem);
                                    }
                                }
                                albumItem.needCopyPlayList = needCopyPlayList;
                                break;
                            }
                    }
                }

                foreach (MediaAlbumItem albumItem in this.playlistAlbums)
                {
                    if (appleDevice == null || !appleDevice.isCurrOperateDevice)
                    {
                        return;
                    }

                    if (albumItem.Items.Count > 0)
                    {
                        foreach (MediaPlayListItem playListItem in albumItem.Items)
                        {
                            if (playListItem.Type == DeviceFileItemType.dfitSound)
                            {
                                // Voice memo wrappers go to the voice memos album. That album then
                                // takes this playlist's Info and its title as alias, so with
                                // several such playlists the last one wins.
                                DeviceFileAlbumItemType type = this.FindMediaItemInAlbumItemType(playListItem);
                                int index = FindMediaAlbumItemIndex(type);

                                if (index >= 0 && index < albumItems.Count)
                                {
                                    albumItems[index].Info = albumItem.Info;
                                    albumItems[index].AliasName = albumItem.Title;
                                    playListItem.BelongAlbumTitle = albumItem.Title;
                                    playListItem.IniTunes = this.FileIniTunes(playListItem);
                                    // Only memos whose media is already in iTunes but whose
                                    // playlist membership is not are added to the voice memos
                                    // album.
                                    if (playListItem.ConnectItem.IniTunes && !playListItem.IniTunes)
                                    {
                                        albumItems[index].Items.Add(playListItem);
                                    }
                                }
                                // Marking the playlist as Sound keeps the third pass from merging
                                // it into the Playlist category.
                                albumItem.Type = DeviceFileAlbumItemType.dfaitSound;
                            }
                        }
                    }
                }

                foreach (MediaAlbumItem albumItem in this.playlistAlbums)
                {
                    if (appleDevice == null || !appleDevice.isCurrOperateDevice)
                    {
                        return;
                    }

                    if (albumItem.Type == DeviceFileAlbumItemType.dfaitPlaylist)
                    {
                        playlistAlbumItem.Items.AddRange(albumItem.Items);
                        // The count covers the playlists merged here that hold songs missing from
                        // iTunes.
                        playlistAlbumItem.NeedCopyPlayListAlbumCount = this.GetNeedCopyPlayListCount();
                    }
                }
                DebugLog.WriteString("iTunBack UI MediaMgr InitPlayListItems: 初始化播放列表文件对象完成");
            }
            catch (Exception ex)
            {
                DebugLog.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns the first album of type Playlist, or null if there is none.
        /// </summary>
        private MediaAlbumItem GetPlayListAlbum()
        {
            foreach (MediaAlbumItem item in this.albumItems)
            {
                if (item.Type == DeviceFileAlbumItemType.dfaitPlaylist)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// An item whose type has no album in the list is silently not added, and its Owner stays
        /// null.
        /// </summary>
        private void AddMediaItemToAlbum(MediaItem item)
        {
            DeviceFileAlbumItemType type = this.FindMediaItemInAlbumItemType(item);
            int i = this.FindMediaAlbumItemIndex(type);

            // The range check guards against the -1 that FindMediaAlbumItemIndex returns when no
            // album matches.
            if (i >= 0 && i < this.albumItems.Count)
            {
                item.Owner = this.albumItems[i];
                this.albumItems[i].Items.Add(item);
            }
        }

        /// <summary>
        /// Linear search that returns the first album of the given type, or -1 when there is none.
        /// </summary>
        private int FindMediaAlbumItemIndex(DeviceFileAlbumItemType type)
        {
            for (int i = 0; i < this.albumItems.Count; i++)
            {
                MediaAlbumItem ai = (MediaAlbumItem)this.albumItems[i];

                if (ai.Type == type)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Maps an item type to the album type of the same kind. Types without a case fall back to
        /// Custom.
        /// </summary>
        private DeviceFileAlbumItemType FindMediaItemInAlbumItemType(MediaItem item)
        {
            DeviceFileAlbumItemType type = DeviceFileAlbumItemType.dfaitCustom;

            switch (item.Type)
            {
                case DeviceFileItemType.dfitAudio:
                    {
                        type = DeviceFileAlbumItemType.dfaitAudio;
                        break;
                    }
                case DeviceFileItemType.dfitVideo:
                    {
                        type = DeviceFileAlbumItemType.dfaitVideo;
                        break;
                    }
                case DeviceFileItemType.dfitTVShow:
                    {
                        type = DeviceFileAlbumItemType.dfaitTVShow;
                        break;
                    }
                case DeviceFileItemType.dfitPodcast:
                    {
                        type = DeviceFileAlbumItemType.dfaitPodcast;
                        break;
                    }
                case DeviceFileItemType.dfitiTunesU:
                    {
                        type = DeviceFileAlbumItemType.dfaitiTunesU;
                        break;
                    }
                case DeviceFileItemType.dfitPlaylist:
                    {
                        type = DeviceFileAlbumItemType.dfaitPlaylist;
                        break;
                    }
                case DeviceFileItemType.dfitCustom:
                    {
                        type = DeviceFileAlbumItemType.dfaitCustom;
                        break;
                    }
                case DeviceFileItemType.dfitAudioBook:
                    {
                        type = DeviceFileAlbumItemType.dfaitAudioBook;
                        break;
                    }
                case DeviceFileItemType.dfitSound:
                    {
                        type = DeviceFileAlbumItemType.dfaitSound;
                        break;
                    }
            }

            return type;
        }

        /// <summary>
        /// Searches every non-Playlist album for the media ID and returns the first plain media
        /// item with it. Voice memo wrappers added to the voice memos album carry the same ID and
        /// are skipped. MediaItems builds a new list on each call, so each lookup is a full scan.
        /// </summary>
        private MediaItem FindMediaItem(int id)
        {
            foreach (MediaItem item in this.MediaItems)
            {
                if (item.ID == id)
                {
                    if (!item.IsMediaPlayListItem)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Classifies a playlist by the type of its last song: Podcast, iTunes U or Sound. An empty
        /// playlist or any other type gives Custom. The temporary MediaItem is disposed once its
        /// type has been read.
        /// </summary>
        private DeviceFileAlbumItemType PodcastOriTunesUAlbumItem(MediaAlbumItem item)
        {
            DeviceFileAlbumItemType type = DeviceFileAlbumItemType.dfaitCustom;

            if (item.Info.SongCount != 0)
            {
                int id = (int)this.comBaseiTransfer.GetPlaylistSongID((uint)item.Index, (uint)(item.Info.SongCount - 1));

                DeviceFileInfo info = new DeviceFileInfo();
                this.comBaseiTransfer.GetMediaInfoByID(id, out info);

                MediaItem mitem = new MediaItem(null, id, info.Title, info);

                switch (mitem.Type)
                {
                    case DeviceFileItemType.dfitPodcast:
                        {
                            type = DeviceFileAlbumItemType.dfaitPodcast;

                            break;
                        }
                    case DeviceFileItemType.dfitiTunesU:
                        {
                            type = DeviceFileAlbumItemType.dfaitiTunesU;

                            break;
                        }
                    case DeviceFileItemType.dfitSound:
                        {
                            type = DeviceFileAlbumItemType.dfaitSound;

                            break;
                        }
                }
                mitem.Dispose();
            }
            return type;
        }
 
        /// <summary>
        /// Matches when either the title or the localized voice memo label contains the other, as
        /// PrjUtil.StringContains judges it. So a title that is a part of the label also matches.
        /// </summary>
        private bool CheckMediaAlbumItemIsSound(MediaAlbumItem item)
        {
            return PrjUtil.StringContains(item.Title, ML.GetText("INF_StrSound", "voice memos")) || PrjUtil.StringContains(ML.GetText("INF_StrSound", "voice memos"), item.Title);
        }

        /// <summary>
        /// The same two-way containment as for voice memos, tested against the localized podcast
        /// label.
        /// </summary>
        private bool CheckMediaAlbumItemIsPodcast(MediaAlbumItem item)
        {
            return PrjUtil.StringContains(item.Title, ML.GetText("INF_StrPodcastType", "Podcast")) || PrjUtil.StringContains(ML.GetText("INF_StrPodcastType", "Podcast"), item.Title);
        }

        /// <summary>
        /// The same two-way containment, using the INF_StriTunes text; InitAlbumItems labels the
        /// iTunes U placeholder with INF_StriTunesType.
        /// </summary>
        private bool CheckMediaAlbumItemIsiTunesU(MediaAlbumItem item)
        {
            return PrjUtil.StringContains(item.Title, ML.GetText("INF_StriTunes", "iTunes")) || PrjUtil.StringContains(ML.GetText("INF_StriTunes", "iTunes"), item.Title);
        }

        public int VideosCount
        {
            get
            {
                int index = this.FindMediaAlbumItemIndex(DeviceFileAlbumItemType.dfaitVideo);

                // There is no Movie album on shuffle models, for example: then there are no videos.
                if (index < 0)
                    return 0;
                return this.albumItems[index].Items.Count;
            }
        }

        /// <summary>
        /// Asks the device directly for three per-type media counts and adds them up, without using
        /// the album lists.
        /// </summary>
        public int SongsCount
        {
            get
            {
                uint audioCount = 0u;
                uint soundCount = 0u;
                uint podcastCount = 0u;
                // If a call throws, counts read before it are kept and the rest stay 0.
                try
                {
                    audioCount = this.comBaseiTransfer.GetMediaNumber(0x00000001);
                    soundCount = this.comBaseiTransfer.GetMediaNumber(0x00100001);
                    podcastCount = this.comBaseiTransfer.GetMediaNumber(0x00000020);
                }
                catch (Exception)
                {
                }

                return (int)(audioCount + soundCount + podcastCount);
            }

        }

        /// <summary>
        /// A new list of the items in every album except the Playlist category, built on each
        /// access.
        /// </summary>
        private List<DeviceFileItem> MediaItems
        {
            get
            {
                List<DeviceFileItem> items = new List<DeviceFileItem>();

                foreach (DeviceFileAlbumItem album in this.albumItems)
                {
                    if (album.Type != DeviceFileAlbumItemType.dfaitPlaylist)
                    {
                        items.AddRange(album.Items);
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// Counts the kept playlists that are still of type Playlist and have a song not yet in
        /// iTunes as a playlist member.
        /// </summary>
        private int GetNeedCopyPlayListCount()
        {
            int count = 0;
            foreach (DeviceFileAlbumItem album in this.playlistAlbums)
            {
                if (album.Type == DeviceFileAlbumItemType.dfaitPlaylist && album.needCopyPlayList)
                    count++;
            }
            return count;
        }

    }
}

/*
 * Wraps iTunes access for the transfer manager. Media additions go through a COM helper object
 * created for each instance, while playlist lookup, creation and upload go through the default
 * device of the Transfer's device manager; those return 0 or false when there is no device. File
 * additions are serialized by a lock. Playlist names added during the session are kept in a list,
 * so callers can tell new playlists from old ones until the list is cleared. State and Version
 * query the helper again on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using iTunBack.Common;
using iTunBack.iDeviceExplorer;
using MiroLio;
using LiveUpdate;
using iTunBack.Common.UtilityTools;
namespace iTunBack.iTransferMgr
{
    public class ITunes : IDisposable
    {
        private  ComBaseiPodBLL comBaseiPodBll;               //COM相关操作l
        private ComSyncEvent iTunesNotifyEvent;             // iTunes 通知
        private Transfer transfer;
        /// <summary>
        /// Holds the last state computed by State; a later read can return it unchanged when the
        /// helper's result is unrecognized.
        /// </summary>
        private iTunesState state = iTunesState.isiTunesOK;    //iTunes状态
        public ITunes(Transfer transfer)
        {
            DebugLog.WriteString("iTunBack UI iTunes ITunes: enter");
            this.transfer = transfer;
            comBaseiPodBll = new ComBaseiPodBLL();
            // This event wraps OniTunesNotifyEvent and is the callback the two-argument AddMedia
            // passes on.
            iTunesNotifyEvent = new ComSyncEvent(OniTunesNotifyEvent);
            newCreatorPlayListAlbum = new List<string>();
            DebugLog.WriteString("iTunBack UI iTunes ITunes: sucess out");
            addFileLock = new object();
        }

        /// <summary>
        /// With disposing false, Dispose releases nothing, so the COM helper is only released by an
        /// explicit Dispose call.
        /// </summary>
        ~ITunes()
        {
            Dispose(false);
        }

        /// <summary>
        /// iTunes 通知
        /// </summary>
        /// <param name="AIPodBaseBLL">分辨哪个实例发出的通知</param>
        /// <param name="AFileName">文件名</param>
        /// <param name="ACode">事件</param>
        /// <param name="AParam">事件参数</param>
        private void OniTunesNotifyEvent(System.IntPtr AIPodBaseBLL, System.Text.StringBuilder AFileName, int ACode, int AParam)
        {
            if (ACode == 1 && AParam == (int)ComNotify.THE_NOTIFY_TRANSFER_FILE_WRITE)
            {
            }
        }

        /// <summary>
        /// 将给定的路径中指定的媒体文件添加到 iTunes 中
        /// </summary>
        /// <param name="taskInfo">任务信息</param>
        /// <param name="filePath">要传的文件</param>
        /// <returns>成功时返回 True；失败时则返回 False。</returns>
        public bool AddMedia(DeviceFileInfo taskInfo, string filePath)
        {
            return AddMedia(taskInfo, filePath, iTunesNotifyEvent);
        }

        /// <summary>
        /// Lets a caller supply its own notification callback instead of the default one.
        /// </summary>
        public  bool AddMedia(DeviceFileInfo taskInfo, string filePath, ComSyncEvent callback)
        {
            bool addFileResult = false;
            // Only one file addition runs at a time on this instance, even when several threads
            // call in.
            lock (addFileLock)
            {
                try
                {
                    // Any exception from the helper is swallowed, so the caller sees false just as
                    // for a failed add.
                    addFileResult = comBaseiPodBll.AddFileToiTunesLib(taskInfo, filePath, callback);
                    Thread.Sleep(1);
                }
                catch (Exception)
                {
                }
            }
            return addFileResult;
        }

        /// <summary>
        /// 获取iTunes播放列表
        /// </summary>
        private int FindPlaylist(string playListName)
        {
            if(AppleDevice != null)
                {
                    // The device's iTunes list is initialized before every lookup.
                    AppleDevice.COMBaseiTransfer.InitItunesList();
                    IntPtr playlistItem=System.IntPtr.Zero;
                    // The playlist handle returned by reference is discarded; only the integer
                    // result is used, and HavePlayList treats 0 as not found.
                    return AppleDevice.COMBaseiTransfer.FindPlaylist(playListName, ref playlistItem);
                }
                else
                {
                    return 0;
                }
        }

        /// <summary>
        /// 判断是否存在播放列表
        /// </summary>
        public bool HavePlayList(string playListName)
        {
            // Without a default device FindPlaylist returns 0, so this also reports false in that
            // case.
            return FindPlaylist(playListName) != 0;

        }

        /// <summary>
        /// 新建播放列表
        /// </summary>
        /// <param name="playListName">播放列表名</param>
        public bool CreatePlaylisttoiTunes(string playListName)
        {
            if (AppleDevice !=null)
            {
                return AppleDevice.COMBaseiTransfer.CreatePlaylisttoiTunes(playListName);
            }
            return false;
            
        }

        /// <summary>
        /// 上传到iTunes播放列表中
        /// </summary>
        public bool UptoiTunesLibByName(string filePath, string playlistName)
        {
            if (AppleDevice != null)
            {
                return AppleDevice.COMBaseiTransfer.UptoiTunesLibByName(filePath, playlistName);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 释放iTunes
        /// </summary>
        /// <returns></returns>
        public bool FreeITunes()
        {
            // The helper is released only when it reports itself available; otherwise nothing is
            // called and false is returned.
            if (comBaseiPodBll.Available == true)
            {
                return comBaseiPodBll.FreeiTunes();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 初始化一个iTunes对象。
        /// </summary>
        /// <returns></returns>
        public int RuniTunes()
        {
            return comBaseiPodBll.RuniTunes();
        }

        /// <summary>
        ///将新创建的播放列表添加到集合里
        /// </summary>
        /// <param name="playlistName"></param>
        public void AddNewCreatorPlayListAlbumToList(string playlistName)
        {
            // Names are appended without a duplicate check, so the same name can appear more than
            // once.
            this.newCreatorPlayListAlbum.Add(playlistName);
        }

        /// <summary>
        /// 判断播放列表是否是当次创建
        /// </summary>
        public bool PlaylistAlbumIniTunes(string playlistName)
        {
            // Uses List.Contains with default string equality, so the match is exact and
            // case-sensitive.
            if (this.newCreatorPlayListAlbum.Contains(playlistName))
            {
                return true;
            }
            return false;
        }

        public void ClearNewCreatorPlaylistAlbum()
        {
            this.newCreatorPlayListAlbum.Clear();
        }

        /// <summary>
        ///  获取iTunes的版本号
        /// </summary>
        public Version Version
        {
            get
            {

                StringBuilder itunesVersion_SB = new StringBuilder("", 10);
                // The helper writes the version text into the builder without starting iTunes.
                comBaseiPodBll.GetiTunesVerWithoutRuniTunes(itunesVersion_SB);
                // Version parsing throws if the text is empty or not in dotted numeric form.
                return new Version(itunesVersion_SB.ToString());

            }
        }

        /// <summary>
        /// 检查iTunes版本是否低于10.0.0.0
        /// </summary>
        public bool VersionLower
        {
            // Each read fetches the version again through the Version property.
            get { return Version < ConstVersion.iTunes10_0_0_0; }
        }

        private List<string> newCreatorPlayListAlbum;

        public bool NotInstall
        {
            get { return iTunesState.isNOiTunes == State; }
        }

        /// <summary>
        /// iTunes状态
        /// </summary>
        public iTunesState State
        {
            get
            {
                int needSetupResult = comBaseiPodBll.NeedSetupiTunes();
                switch (needSetupResult)
                {
                    case 0: //ok
                        state = iTunesState.isiTunesOK;
                        break;
                    case 1: //iTunes is not installed
                        state = iTunesState.isNOiTunes;
                        break;
                    case 2: //iTunes is locked
                        state = iTunesState.isiTunesLock;
                        break;
                    default:
                        if (VersionLower)
                        {
                            state = iTunesState.isiTunesVersionLower;
                        }
                        break;
                }
                return state;
            }
        }

        public AppleDevice AppleDevice
        {
            get
            {
                // This can be null when no device is connected; the playlist methods check for
                // that before using it.
                return transfer.DeviceManager.DefaultDevice;
            }
        }

        private object addFileLock;

        #region IDisposable 成员

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The playlist list is cleared only when the helper is present.
                if (comBaseiPodBll != null)
                {
                    comBaseiPodBll.Dispose();
                    newCreatorPlayListAlbum.Clear();
                }
            }
        }

        #endregion
    }
}

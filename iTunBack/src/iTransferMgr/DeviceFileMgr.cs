/*
 * Abstract base for managers that list the files on an Apple device, export them to the PC, and
 * add them back to iTunes. The constructor takes the device's shared COM wrappers, wraps
 * OnComNotifyEvent in a ComSyncEvent, resolves the iTunes folder and lets the subclass set
 * outPutDir. InitData rebuilds everything in a fixed order: it refreshes COM, disposes the old
 * albums, fills albums and their files, and flattens them into Items. An export builds a path from
 * the title and the device file's extension, resolves name clashes, then calls the abstract
 * download. Artwork is exported only after the media succeeded, and it goes next to the exported
 * file.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using iTunBack.Common;
using iTunBack.SyncResult;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 苹果设备文件管理类
    /// </summary>
    public abstract class DeviceFileMgr : IDisposable
    {

        protected AppleDevice appleDevice;
        protected ComBaseiTransfer comBaseiTransfer;
        protected ComBaseiPodBLL comBaseiPodBLL;
        /// <summary>
        /// Holds the delegate built in the constructor, so subclasses have one live instance to
        /// hand to native transfer calls.
        /// </summary>
        protected ComSyncEvent comNotifyEvent;

        protected List<DeviceFileAlbumItem> albumItems;
        /// <summary>
        /// Flat view rebuilt by InitItems from the non-playlist albums. Selection and size totals
        /// read from it.
        /// </summary>
        protected List<DeviceFileItem> items;

        protected string outPutDir;   // 文件输出文件夹
        private string iTunesPath;    // itunes 路径

        public DeviceFileMgr(AppleDevice appleDevice)
        {
            this.appleDevice = appleDevice;
            this.comBaseiTransfer = appleDevice.COMBaseiTransfer;
            this.comBaseiPodBLL = appleDevice.ComBaseiPodBll;
            // Wraps the subclass override as a native-callable delegate.
            comNotifyEvent = new ComSyncEvent(OnComNotifyEvent);
            albumItems = new List<DeviceFileAlbumItem>();
            items = new List<DeviceFileItem>();
            // The iTunes path is resolved before InitOutPutDir, so the override can already read
            // ITunesPath.
            this.iTunesPath = GetiTunesPath();
            // This is a virtual call from the base constructor, so the derived constructor body
            // has not run yet when the override executes.
            InitOutPutDir();
        }

        ~DeviceFileMgr()
        {
            this.Dispose(false);
        }


        #region 抽象方法
        /// <summary>
        /// 初始化输出文件夹
        /// </summary>
        protected abstract void InitOutPutDir();
        /// <summary>
        /// 文件传输事件回调
        /// </summary>
        protected abstract void OnComNotifyEvent(IntPtr iPodBaseBLL, System.Text.StringBuilder fileName, int code, int param);
        /// <summary>
        /// 向电脑导出设备文件
        /// </summary>
        protected abstract bool DownLoadFile(DeviceFileItem item, string filePath);
        /// <summary>
        /// 向电脑导出文件封面
        /// </summary>
        protected abstract bool DownLoadFileItemArtWork(DeviceFileItem item, string artPath);
        /// <summary>
        /// 向itunes回灌单个文件
        /// </summary>
        protected abstract bool FileIniTunes(DeviceFileItem item);
        /// <summary>
        /// 向itunes回灌指定文件
        /// </summary>
        protected virtual void InitFileIniTunes()
        {
            foreach (DeviceFileItem item in Items)
            {
                // The flag is cleared first, so if FileIniTunes throws, the item is left marked as
                // not in iTunes.
                item.IniTunes = false;
                item.IniTunes = FileIniTunes(item);
            }
        }
        #endregion

        protected bool isInitData = false;
        /// <summary>
        /// Starts as true.
        /// </summary>
        protected bool downLoadSuccess = true; // 记录数据是否成功导出

        protected AutoResetEvent downLoadFileEvent = new AutoResetEvent(false);
        /// <summary>
        /// The AutoResetEvent releases one waiter and then resets itself. The ManualResetEvent
        /// stays signalled until it is reset.
        /// </summary>
        protected ManualResetEvent fileIniTunesEvent = new ManualResetEvent(false);

        /// <summary>
        /// 初始化来自播放列表专辑种类
        /// </summary>
        protected virtual void InitAlbumItems()
        {

        }

        /// <summary>
        /// 初始化专辑列表对应的文件列表
        /// </summary>
        protected virtual void InitFileItems()
        {

        }

        /// <summary>
        /// 清除专辑列表
        /// </summary>
        protected virtual void ClearAlbumsAndFiles()
        {
            // Disposes every file in every album and then the album itself. The items list is not
            // cleared here, because InitItems rebuilds it afterwards.
            foreach (DeviceFileAlbumItem albumItem in albumItems)
            {
                foreach (DeviceFileItem item in albumItem.Items)
                {
                    item.Dispose();
                }
                albumItem.Dispose();
            }
            albumItems.Clear();
        }

        /// <summary>
        /// COM初始化
        /// </summary>
        protected virtual void InitCom()
        {
            comBaseiTransfer.Refresh();
        }

        /// <summary>
        /// 获取文件默认输出文件夹包含路径
        /// </summary>
        protected virtual string GetFileItemFilePath(DeviceFileItem item)
        {
            // The device file's extension is appended to the sanitised title. For example,
            // outPutDir C:\Out, title Song and a location ending in .MP3 give C:\Out\Song.mp3.
            string filePath = Path.Combine(outPutDir, item.CheckFileTitle(item.Title));
            string extString = item.Info.Location;

            extString = extString.ToLower();
            // A location without a dot makes LastIndexOf return -1, and Substring(-1) throws
            // ArgumentOutOfRangeException.
            extString = extString.Substring(extString.LastIndexOf('.'));

            filePath += extString;

            return filePath;
        }

        /// <summary>
        /// 获取并验证要输出的文件包含路径
        /// </summary>
        protected virtual string CheckFileItemFilePath(DeviceFileItem item, string filePath)
        {
            if (File.Exists(filePath))
            {
                //文件存在，并且大小不相等时,更改路径
                FileInfo info = new FileInfo(filePath);
                // An existing file of the same size keeps the original path. Only a size mismatch
                // triggers the rename below.
                if (info.Length != item.Info.size)
                {
                    int i = 1;
                    string title = item.CheckFileTitle(item.Info.Title);
                    string ext = Path.GetExtension(filePath);
                    // The subfolder name comes from Info.Title and OutPutDir, not from the Title
                    // used in GetFileItemFilePath.
                    string dir = Path.Combine(this.OutPutDir, string.Format("{0}_samename({1})", title, i));
                    while (true)
                    {
                        if (Directory.Exists(dir))
                        {
                            i++;
                            // Tries Title_samename(1), then (2), and so on. If Song_samename(1)
                            // exists, Song_samename(2) is created and the path becomes
                            // ...\Song_samename(2)\Song.mp3.
                            dir = Path.Combine(this.OutPutDir, string.Format("{0}_samename({1})", title, i));
                        }
                        else
                        {
                            // The folder is created here, before any download is attempted.
                            Directory.CreateDirectory(dir);
                            filePath = string.Format("{0}{1}", Path.Combine(dir, title), ext);
                            break;
                        }

                        if (i >= 10000)     //加一个计数器，在循环10千次时跳出循环。
                        {
                            // Returns null once 10000 numbered folders have been found to exist.
                            // DownLoadItemFile passes that null on to DownLoadFile.
                            return null;
                        }
                    }
                }
            }

            return filePath;
        }

        /// <summary>
        /// 获取文件封面默认输出文件夹包含路径
        /// </summary>
        protected virtual string GetFileItemArtWorkFilePath(DeviceFileItem item)
        {
            string directory;
            // Artwork goes into the folder of the already exported file. When FilePath is empty,
            // it goes into outPutDir.
            if (!string.IsNullOrEmpty(item.FilePath))
            {
                directory = Path.GetDirectoryName(item.FilePath);
            }
            else
            {
                directory = this.outPutDir;
            }
            string filePath = Path.Combine(directory, item.CheckFileTitle(item.Title));
            filePath += ".jpg";

            return filePath;
        }

        /// <summary>
        /// 获取并验证要输出的文件封面包含路径
        /// </summary>
        protected virtual string CheckFileItemArtPath(DeviceFileItem item, string filePath)
        {
            // Unlike media files, any existing file forces a new name, whatever its size.
            if (File.Exists(filePath))
            {
                int i = 1;
                string title = item.CheckFileTitle(item.Info.Title);
                string directory = Path.GetDirectoryName(filePath);
                string ext = Path.GetExtension(filePath);
                filePath = Path.Combine(directory, string.Format("{0}({1}){2}", title, i, ext));
                while (true)
                {
                    if (File.Exists(filePath))
                    {
                        i++;
                        // The name is numbered in the same folder. If Song.jpg and Song(1).jpg
                        // exist, the result is Song(2).jpg.
                        filePath = Path.Combine(directory, string.Format("{0}({1}){2}", title, i, ext));
                    }
                    else
                    {
                        break;
                    }

                    if(i >= 10000)    //加一个计数器，在循环10千次时跳出循环。
                    {
                        // Returns null after 10000 taken names.
                        filePath = null;
                        return filePath;
                    }
                }

            }

            return filePath;
        }

        /// <summary>
        /// 初始化所有数据
        /// </summary>
        public void InitData()
        {
            // The flag is false while the lists are rebuilt. If a step throws, it stays false.
            isInitData = false;
            InitCom();                  // COM初始化
            ClearAlbumsAndFiles();      // 清除专辑列表
            InitAlbumItems();           // 初始化来自播放列表专辑种类
            InitFileItems();            // 初始化专辑列表对应的文件列表
            InitItems();                // 初始化 Items 列表
            isInitData = true;
        }

        /// <summary>
        /// 初始化回灌数据
        /// </summary>
        public void InitIniTunes()
        {
            InitFileIniTunes();
        }

        /// <summary>
        /// 导出文件
        /// 参数 : ref bool downLoadArtWork 表示是否成功导出文件封面
        /// </summary>
        public void DownLoadItem(DeviceFileItem item, ref bool downLoadMedia, ref bool downLoadArtWork)
        {
            DownLoadItemFile(item, ref downLoadMedia);

            // If the media export fails, downLoadArtWork keeps whatever value the caller passed
            // in.
            if (downLoadMedia)
            {
                DownLoadItemArtWork(item, ref downLoadArtWork);
            }
        }

        /// <summary>
        /// 导出文件
        /// 参数 : ref bool downLoadMedia 表示是否成功导出文件
        /// </summary>
        public void DownLoadItemFile(DeviceFileItem item, ref bool downLoadMedia)
        {
            string filePath = GetFileItemFilePath(item);
            // The checked path may be null, and it is passed to DownLoadFile unchanged.
            filePath = CheckFileItemFilePath(item, filePath);
            downLoadMedia = DownLoadFile(item, filePath);
        }

        /// <summary>
        /// 导出文件封面
        /// 参数 : ref bool downLoadArtWork 表示是否成功导出文件封面
        /// </summary>
        public void DownLoadItemArtWork(DeviceFileItem item, ref bool downLoadArtWork)
        {
            string artWorkPath = GetFileItemArtWorkFilePath(item);

            artWorkPath = CheckFileItemArtPath(item, artWorkPath);

            downLoadArtWork = DownLoadFileItemArtWork(item, artWorkPath);     // 导出封面
        }

        /// <summary>
        /// 初始化 Items 列表
        /// </summary>
        private void InitItems()
        {
            items.Clear();
            foreach (DeviceFileAlbumItem albumItem in albumItems)
            {
                // Playlist albums are skipped. There is no duplicate check, so a file listed in
                // two other albums appears twice.
                if (albumItem.Type != DeviceFileAlbumItemType.dfaitPlaylist)
                {
                    items.AddRange(albumItem.Items);
                }
            }
        }

        /// <summary>
        /// 专辑列表
        /// </summary>
        public List<DeviceFileAlbumItem> AlbumItems
        {
            get { return albumItems; }
        }

        /// <summary>
        /// 文件列表
        /// </summary>
        public List<DeviceFileItem> Items
        {
            get { return items; }
        }

        /// <summary>
        /// 初始化文件数据状态
        /// </summary>
        public bool IsInitData
        {
            get { return isInitData; }
            set { isInitData = value; }
        }

        /// <summary>
        /// iTunes 默认路径
        /// </summary>
        public string ITunesPath
        {
            get { return iTunesPath; }
        }

        /// <summary>
        /// 获取iTunes文件夹路径
        /// </summary>
        private string GetiTunesPath()
        {
            // The device fills at most the 256-character capacity. An empty result falls back to
            // the application's startup folder.
            StringBuilder iTunesPath = new StringBuilder(256);
            this.appleDevice.GetiTunesMusicFolder(iTunesPath);
            if (iTunesPath.ToString() == string.Empty)
            {
                return Application.StartupPath;
            }
            else
            {
                return iTunesPath.ToString();
            }
        }

        /// <summary>
        /// 文件输出文件夹
        /// </summary>
        public string OutPutDir
        {
            get { return outPutDir; }
            set { outPutDir = value; }
        }

        /// <summary>
        /// 已选择的项
        /// </summary>
        public List<DeviceFileItem> CheckedItems
        {
            get
            {
                // A new list is built on every read, so later changes to Checked flags are not
                // reflected in a list obtained earlier.
                List<DeviceFileItem> checkedItems = new List<DeviceFileItem>();
                foreach (DeviceFileItem item in this.Items)
                {
                    if (item.Checked)
                    {
                        checkedItems.Add(item);
                    }
                }
                return checkedItems;
            }
        }

        /// <summary>
        /// 已选择的项合集大小
        /// </summary>
        public long CheckedItemsSize
        {
            get
            {
                long size = 0;
                // Reads CheckedItems, which builds a fresh list on each access.
                foreach (DeviceFileItem item in this.CheckedItems)
                {
                    size += item.Size;
                }
                return size;
            }
        }

        /// <summary>
        /// 是否需要备份/回灌播放列表
        /// </summary>
        public bool IsNeedBackupPlaylist
        {
            get
            {
                return appleDevice.NeedBackupPlaylist;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // No resources are released here. Subclasses may override this to release their own.
            if (disposing)
            {

            }
        }
        #endregion
    }
}

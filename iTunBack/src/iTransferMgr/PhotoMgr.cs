/*
 * Lists a device's photo albums and camera roll through comBaseiTransfer and copies photos, camera
 * videos and thumbnails into a local output folder. The item-building helpers loop over
 * albumItems, so they find nothing unless the album list was built first. Album photos are
 * addressed by album index and image ID, while camera entries are addressed by name. A download
 * first settles a target path, moving the file into a "_samename" folder when a different-sized
 * file is already there. It then fetches the file and judges success by whether the file is on
 * disk. Thumbnails follow the same pattern with numbered file names.
 */
using System;
using System.Text;
using System.IO;
using iTunBack.Common.Config;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// Manages device photo albums plus camera photos and videos. Output goes to iTunBack\Photos
    /// under ITunesPath.
    /// </summary>
    public class PhotoMgr : DeviceFileMgr
    {
        public PhotoMgr(AppleDevice appleDevice)
            : base(appleDevice)
        {
        }

        /// <summary>
        /// Only the path is composed here. DownLoadFile creates the folder when a file is saved.
        /// </summary>
        protected override void InitOutPutDir()
        {
            outPutDir = Path.Combine(ITunesPath, "iTunBack\\Photos");
        }

        protected override void OnComNotifyEvent(IntPtr iPodBaseBLL, System.Text.StringBuilder fileName, int code, int param)
        {
            switch (param)
            {
                // Notifications are told apart by param, and code splits transfer writes further.
                // No branch acts on either, so the handler's only effect is the signal after the
                // switch.
                case (int)ComNotify.THE_NOTIFY_TRANSFER_FILE_WRITE:
                    switch (code)
                    {
                        case 0:
                            break;
                        case 1:
                            break;
                        case 2:
                            break;
                        default:
                            break;
                    }
                    break;
                case (int)ComNotify.THE_NOTIFY_SYNC_WRITE_PROGRESS:
                    break;
                default:
                    break;
            }
            // Every notification sets downLoadFileEvent, whatever its param or code, releasing
            // anything waiting on it.
            downLoadFileEvent.Set();
        }

        protected override void InitCom()
        {
            // The base initialisation runs first, before comBaseiTransfer is asked for any photo
            // data.
            base.InitCom();
            // Photo data is read before video and photo initialisation.
            comBaseiTransfer.PhotoRead();
            comBaseiTransfer.InitVideoAndPhoto();
        }
  
        protected override void InitAlbumItems()
        {
            // Album order is base albums, then Camera, then the device's own albums.
            base.InitAlbumItems();
            InitCameraAlbumItems();
            InitCommonAlbumItems();
        }

        /// <summary>
        /// Device album photos are built before camera items. Camera photos and videos go only into
        /// the Camera album's own list, never into the flat items list.
        /// </summary>
        protected override void InitFileItems()
        {
            base.InitFileItems();
            InitCommonItems();
            InitCameraItems();
        }

        protected override void InitFileIniTunes()
        { 
        }
        /// <summary>
        /// The default target is the output folder plus the checked title. Example: an album photo
        /// with ID 42 is titled 42.jpg and lands in the output folder as 42.jpg.
        /// </summary>
        protected override string GetFileItemFilePath(DeviceFileItem item)
        {
            return Path.Combine(outPutDir, item.CheckFileTitle(item.Title));
        }

        /// <summary>
        /// When a same-named file exists with a different size, the file goes into a new folder
        /// "&lt;title&gt;_samename(n)". The number n starts at 1 and counts past existing folders.
        /// Example: IMG_1.jpg clashes, so it becomes IMG_1_samename(1)\IMG_1.jpg. A same-size file
        /// keeps its path, and DownLoadFile then treats it as already downloaded.
        /// </summary>
        protected override string CheckFileItemFilePath(DeviceFileItem item, string filePath)
        {
            if (!FileIniTunes(item))
            {
                if (File.Exists(filePath))
                {
                    System.IO.FileInfo fileInfo = new FileInfo(filePath);
                    if (fileInfo.Length != item.Info.size)
                    {//相同文件名，文件大小不相同；则新目录重命名文件
                        int i = 1;
                        // The folder name uses the checked Info.Title. The file inside it is that
                        // title plus the extension of the clashing path, so with title IMG_1 and
                        // ext .jpg the result is IMG_1_samename(1)\IMG_1.jpg.
                        String title = item.CheckFileTitle(item.Info.Title);
                        String ext = Path.GetExtension(filePath);
                        String newPath = Path.Combine(OutPutDir, String.Format("{0}_samename({1})", title, i));
                        // Each existing folder moves n on by one, and the first free folder is
                        // created at once. A later item with the same title then finds that folder
                        // taken and moves on to the next number.
                        while (true)
                        {
                            if (Directory.Exists(newPath))
                            {
                                i++;
                                newPath = Path.Combine(OutPutDir, String.Format("{0}_samename({1})", title, i));
                            }
                            else
                            {
                                Directory.CreateDirectory(newPath);
                                filePath = String.Format("{0}{1}", Path.Combine(newPath, title), ext);
                                break;
                            }
                            // Returns null once n reaches 10000.
                            if (i >= 10000)
                            {
                                return null;
                            }
                        }
                    }
                }
            }
            return filePath;
        }

        /// <summary>
        /// Creates the target folder first. An existing file counts as downloaded and is not
        /// fetched again. Success is judged by the file existing afterwards, not by what the
        /// transfer call returns.
        /// </summary>
        protected override bool DownLoadFile(DeviceFileItem item, string filePath)
        {
            // Item types the switch does not list leave down false, so they are reported as not
            // downloaded.
            bool down = false;
            String path = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // FilePath is stored on the item before the fetch, even if the fetch then fails.
            // GetFileItemArtWorkFilePath reads it to place the thumbnail beside the file.
            item.FilePath = filePath;
            switch (item.Type)
            {
                case DeviceFileItemType.dfitPhoto:
                case DeviceFileItemType.dfitMyPhoto:
                    if (File.Exists(item.FilePath))
                    {
                        down = true;
                    }
                    else
                    {
                        // Album photos are fetched by numeric ID. Camera items are fetched by
                        // their name.
                        comBaseiTransfer.SaveImageByID(item.FilePath, (uint)item.ID, 2);
                        down = File.Exists(item.FilePath);
                    }
                    break;
                // Camera photos and camera videos use the same fetch call, keyed by the item's
                // title. Only the item type differs between the two cases.
                case DeviceFileItemType.dfitCameraPhoto:
                    if (File.Exists(item.FilePath))
                    {
                        down = true;
                    }
                    else
                    {
                        comBaseiTransfer.GetVideoOrPhoto(item.Title, item.FilePath);
                        down = File.Exists(item.FilePath);
                    }
                    break;
                case DeviceFileItemType.dfitCameraVideo:
                    if (File.Exists(item.FilePath))
                    {
                        down = true;
                    }
                    else
                    {
                        comBaseiTransfer.GetVideoOrPhoto(item.Title, item.FilePath);
                        down = File.Exists(item.FilePath);
                    }
                    break;
            }

            return down;
        }
        /// <summary>
        /// The thumbnail sits in the item's download folder, or the output folder before any
        /// download. ".jpg" is appended to the checked title rather than replacing an existing
        /// extension.
        /// </summary>
        protected override string GetFileItemArtWorkFilePath(DeviceFileItem item)
        {
            string path;
            if (!string.IsNullOrEmpty(item.FilePath))
            {
                path = Path.GetDirectoryName(item.FilePath);
            }
            else
            {
                path = outPutDir;
            }
            // Example: with FilePath out\IMG_1_samename(1)\IMG_1.JPG and checked title IMG_1.JPG,
            // the thumbnail path is out\IMG_1_samename(1)\IMG_1.JPG.jpg.
            string artPath = Path.Combine(path, item.CheckFileTitle(item.Title));
            artPath += ".jpg";
            return artPath;
        }

        /// <summary>
        /// A same-named thumbnail gets "(n)" before the extension: "&lt;title&gt;(1).jpg", then
        /// "(2)", and so on. Returns null once n reaches 10000.
        /// </summary>
        protected override string CheckFileItemArtPath(DeviceFileItem item, string filePath)
        {
            if (!FileIniTunes(item))
            {
                if (File.Exists(filePath))
                {
                    int i = 1;
                    String title = item.CheckFileTitle(item.Info.Title);
                    string path = Path.GetDirectoryName(filePath);
                    String ext = Path.GetExtension(filePath);
                    // The number follows the checked Info.Title, not the full thumbnail name. If
                    // that title is 42.jpg and the path ends in 42.jpg.jpg, the first candidate is
                    // 42.jpg(1).jpg.
                    filePath=Path.Combine(path,String.Format("{0}({1}){2}", title, i,ext));
                    while (true)
                    {
                        // Only existence is tested here and nothing is created, unlike the folder
                        // loop in CheckFileItemFilePath. A name is taken only once the thumbnail
                        // is actually written.
                        if (File.Exists(filePath))
                        {
                            i++;
                            filePath = Path.Combine(path, String.Format("{0}({1}){2}", title, i, ext));
                        }
                        else
                        {
                            return filePath;
                        }
                        if (i >= 10000)
                        {
                            return null;
                        }
                    }
                }
            }
            return filePath;
        }

        /// <summary>
        /// Items without artwork return false before any device call. For every handled type,
        /// success means a thumbnail file exists at item.ArtWorkPath or an image is already set on
        /// the item. Images are read from item.ArtWorkPath, not from the artPath argument.
        /// </summary>
        protected override bool DownLoadFileItemArtWork(DeviceFileItem item, string artPath)
        {
            if (item.HasArtwork)
            {
                bool down = false;
                switch (item.Type)
                {
                    case DeviceFileItemType.dfitPhoto:
                    case DeviceFileItemType.dfitMyPhoto:
                        // The result of the device call is replaced by the file check below. An
                        // existing thumbnail file therefore counts as success whatever the call
                        // returned.
                        down = comBaseiTransfer.SaveSmallImageByID(item.ArtWorkPath, (uint)item.ID, 23) == 0 ? true : false;
                        if (File.Exists(item.ArtWorkPath))
                        {
                            item.Image = UIHelper.ThumbnailImageLoadFromPicture(item.ArtWorkPath);
                            down = true;
                        }
                        else
                        {
                            down = false;
                        }
                        break;
                    case DeviceFileItemType.dfitCameraPhoto:
                        // Camera photos get no thumbnail from the device. The full photo is
                        // fetched to FilePath and scaled into a 107 by 107 image at ArtWorkPath,
                        // which is then loaded into item.Image.
                        down = comBaseiTransfer.GetVideoOrPhoto(item.Title, item.FilePath);
                        if (File.Exists(item.FilePath))
                        {
                            UIHelper.GetThumbnailImage(item.FilePath, item.ArtWorkPath, 107, 107, null);
                            item.Image = UIHelper.ThumbnailImageLoadFromPicture(item.ArtWorkPath);
                            down = true;
                        }
                        else
                        {
                            down = false;
                        }
                        break;
                    case DeviceFileItemType.dfitCameraVideo:
                        // Camera videos are never fetched here. Success needs a thumbnail already
                        // on disk or an image already set on the item.
                        down = false;
                        if (File.Exists(item.ArtWorkPath))
                        {
                            item.Image = UIHelper.ThumbnailImageLoadFromPicture(item.ArtWorkPath);
                            down = true;
                        }
                        else if (null != item.Image)
                        {
                            down = true;
                        }
                        else
                        {
                            down = false;
                        }
                        break;
                    default:
                        down = false;
                        break;
                }
                return down;
            }
            return false;
        }

        /// <summary>
        /// This always returns false, so the collision renaming above always runs.
        /// </summary>
        protected override bool FileIniTunes(DeviceFileItem item)
        {
            return false;
        }

        #region Initial item

        private void InitCameraAlbumItems()
        {
            // The Camera album uses index 0, the same index as the first device album. The two are
            // told apart only by their album type.
            PhotoAlbumItem cameraAlbumItem = new PhotoAlbumItem(DeviceFileAlbumItemType.dfaitCamera, 0, "Camera");
            albumItems.Add(cameraAlbumItem);
        }

        private void InitCommonAlbumItems()
        {
            PhotoAlbumItem photoAlbumItem = null;
            int cnt = (int)comBaseiTransfer.GetCountAlbum();
            for (int i = 0; i < cnt; ++i)
            {
                System.Text.StringBuilder szName = new System.Text.StringBuilder(256);
                // Device album 0 is named "Photo Library" with the MyPhoto type. Every other album
                // takes its name from the device.
                if (0 == i)
                {
                    photoAlbumItem = new PhotoAlbumItem(DeviceFileAlbumItemType.dfaitMyPhoto, i, "Photo Library");
                }
                else
                {
                    comBaseiTransfer.GetAlbumName((uint)i, szName);
                    photoAlbumItem = new PhotoAlbumItem(DeviceFileAlbumItemType.dfaitPhoto, i, szName.ToString());
                }
                albumItems.Add(photoAlbumItem);
            }
        }

        private void InitCameraItems()
        {
            // Only albums of Camera type receive camera items. Each such album gets the whole
            // camera roll, photos first and then videos.
            foreach (PhotoAlbumItem albumItem in albumItems)
            {
                switch(albumItem.Type)
                {
                    case DeviceFileAlbumItemType.dfaitCamera:
                        InitCameraPhotoItems(albumItem);
                        InitCameraVideoItems(albumItem);
                        break;
                    default:
                        break;
                }
            }
        }

        private void InitCameraPhotoItems(PhotoAlbumItem item)
        {
            int cnt = (int)comBaseiTransfer.GetVideoorPhotoCount((int)PreviewType.PREVIEW_PHOTO);
            if (cnt > 0)
            {
                // Unlike the video loop, this loop does not check whether the device is still
                // current, so it lists all cnt photos.
                for (int i = 0; i < cnt; ++i)
                {
                    System.Text.StringBuilder photoname = new System.Text.StringBuilder(256, 256);
                    comBaseiTransfer.GetPhotoNameByIndex(i, photoname);
                    String fileName = photoname.ToString();
                    // Camera items carry no image ID (-1) and are fetched by name.
                    PhotoItem fileItem = new PhotoItem(item, DeviceFileItemType.dfitCameraPhoto, -1, fileName);
                    item.Items.Add(fileItem);
                }
            }
        }

        private void InitCameraVideoItems(PhotoAlbumItem item)
        {
            int cnt = (int)comBaseiTransfer.GetVideoorPhotoCount((int)PreviewType.PREVIEW_VEDIO);
            if (cnt > 0)
            {
                for (int i = 0; i < cnt; ++i)
                {
                    // Listing stops as soon as this is no longer the current device.
                    if (!appleDevice.isCurrOperateDevice)
                    {
                        return;
                    }
                    System.Text.StringBuilder videoName = new System.Text.StringBuilder(256);
                    comBaseiTransfer.GetVideoNameByIndex(i, videoName);
                    String fileName = videoName.ToString();
                    PhotoItem fileItem = new PhotoItem(item, DeviceFileItemType.dfitCameraVideo, -1, fileName);
                    item.Items.Add(fileItem);
                }
            }
        }

        private void InitCommonItems()
        {
            // Photos are read only for MyPhoto and Photo albums. The Camera album falls to the
            // default case here and is filled by InitCameraItems instead.
            foreach (PhotoAlbumItem item in albumItems)
            {
                switch (item.Type)
                {
                    case DeviceFileAlbumItemType.dfaitMyPhoto:
                        InitCommonItemsWithType(item, DeviceFileItemType.dfitMyPhoto);
                        break;
                    case DeviceFileAlbumItemType.dfaitPhoto:
                        InitCommonItemsWithType(item, DeviceFileItemType.dfitPhoto);
                        break;
                    default:
                        break;
                }
            }
        }

        private void InitCommonItemsWithType(PhotoAlbumItem item, DeviceFileItemType type)
        {
            // The album is addressed by its Index, and each photo by its position i within it. The
            // device maps that position to the image ID used for file names and fetching.
            int cnt = (int)comBaseiTransfer.GetCountPhotoInAlbum((uint)item.Index);
            for (int i = 0; i < cnt; ++i)
            {
                // Leaving early keeps the photos read so far in both lists and skips the rest of
                // this album.
                if (!appleDevice.isCurrOperateDevice)
                {
                    return;
                }
                int id = (int)comBaseiTransfer.GetImageIdInAlbum((uint)item.Index, (uint)i);
                // The image ID becomes the file name "<id>.jpg". The item goes into both the flat
                // list and its album.
                PhotoItem fileItem = new PhotoItem(item, type, id, id.ToString() + ".jpg");
                items.Add(fileItem);
                item.Items.Add(fileItem);
            }
        }

        #endregion
        #region Public Get/Set

        public void SyncPhotoWithDevice()
        {
            // The callback is registered before writing so notifications raised during the write
            // are delivered.
            comBaseiTransfer.SetCallback(comNotifyEvent, IntPtr.Zero);
            comBaseiTransfer.PhotoWrite(null);
        }

        public bool ReadOnly
        {
            get
            {
                return ((appleDevice.ITunesVersion >= ConstVersion.iTunes11_0_0_0));
            }
        }

        public string GetAlbumTempFolder
        {
            get
            {
                // Each read returns a new GUID-named path under %TEMP%\WS_Temp. The folder itself
                // is not created here.
                string tempPath = System.Environment.GetEnvironmentVariable("TEMP") + @"\WS_Temp\";
                tempPath += System.Guid.NewGuid().ToString();
                return tempPath;
            }
        }

        public ulong GetPhotoSize
        {
            get
            {
                ulong size = 0;
                // The size arrives through the ref argument and starts at 0, so 0 is returned if
                // the call leaves it unchanged.
                comBaseiTransfer.GetPhotoSize(ref size);
                return size;
            }
        }

        public int PhotosCount
        {
            get
            {
                // Counts the flat items list only. Camera photos and videos built here are not in
                // it, because they go only into the Camera album.
                return items.Count;
            }
        }

        public bool HaveCamera
        {
            get
            {
                // Reports true without asking the device.
                return true;
            }
        }

        #endregion
    }
}

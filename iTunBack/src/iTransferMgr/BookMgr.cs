/*
 * Lists the books on a connected device and exports them with their artwork. Initialization builds
 * two book albums, ebooks and audiobooks, and fills them by enumerating device media by type
 * through the COM transfer object. Each item is then marked as in iTunes or not. Exports run one
 * file at a time and synchronously: DownLoadFile resets downLoadFileEvent, starts the COM export
 * with comNotifyEvent and blocks until OnComNotifyEvent signals the event. The downLoadSuccess
 * flag is shared between these two methods.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using WUL.Localization;
using WUL.Ctrls;
using iTunBack.Settings;
using iTunBack.Common.UtilityTools;
using iTunBack.Common.Config;

namespace iTunBack.iTransferMgr
{
    public class BookMgr : DeviceFileMgr
    {
        public BookMgr(AppleDevice appleDevice) : base(appleDevice) { }
        protected override void InitOutPutDir()
        {
            outPutDir = Path.Combine(ITunesPath, @"iTunBack\Books");
        }
        protected override void OnComNotifyEvent(IntPtr iPodBaseBLL, StringBuilder fileName, int code, int param)
        {
            // The notification always reports success, whatever its code; the code is only written
            // to the log. Setting the event releases the wait in DownLoadFile.
            downLoadSuccess = true;
            DebugLog.WriteString(@"iTunBack UI BookMgr OnComNotifyEvent:DownLoad Finished code = " + code.ToString());
            downLoadFileEvent.Set();
        }

        protected override void InitCom()
        {
            base.InitCom();
            // Runs after base initialization; FileIniTunes later looks tracks up through FindTrack
            // on the same COM object.
            appleDevice.COMBaseiTransfer.InitTrackList();
        }

        protected override void InitAlbumItems()
        {
            DebugLog.WriteString("iTunBack UI BookMgr InitAlbumItems: 初始化书籍专辑列表");
            base.InitAlbumItems();
            //电子书专辑
            BookAlbumItem bookAlbum = new BookAlbumItem(DeviceFileAlbumItemType.dfaitEbook, 0, ML.GetText("INF_StrEbook", "iBooks"));
            albumItems.Add(bookAlbum);
            //有声书专辑
            bookAlbum = new BookAlbumItem(DeviceFileAlbumItemType.dfaitAudioBook, 1, ML.GetText("INF_StrAudioBookType", "AudioBook"));
            albumItems.Add(bookAlbum);
            DebugLog.WriteString("iTunBack UI BookMgr InitAlbumItems: 初始化书籍专辑列表完成");
        }

        protected override void InitFileItems()
        {
            DebugLog.WriteString("iTunBack UI BookMgr InitFileItems: 初始化书籍文件信息");
            base.InitFileItems();
            // The foreach casts every entry to BookAlbumItem, so any other album type added by
            // base.InitAlbumItems throws InvalidCastException here.
            foreach (BookAlbumItem albumItem in albumItems)
            {
                switch (albumItem.Type)
                {
                    case DeviceFileAlbumItemType.dfaitEbook:
                        // PDFs are enumerated before Epubs, so in the ebook album all PDF items
                        // come ahead of Epub items.
                        InitBooksItemWithType(albumItem, DeviceMediaType.PDF);
                        InitBooksItemWithType(albumItem, DeviceMediaType.Epub);
                        break;
                    case DeviceFileAlbumItemType.dfaitAudioBook:
                        InitBooksItemWithType(albumItem, DeviceMediaType.AudioBook);
                        break;

                }
            }
            DebugLog.WriteString("iTunBack UI BookMgr InitFileItems: 初始化书籍文件信息完成");
        }

        protected override bool DownLoadFile(DeviceFileItem item, string filePath)
        {
            string fileDir = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(fileDir))
            {
                Directory.CreateDirectory(fileDir);
            }
            item.FilePath = filePath;
            DeviceFileInfo mediaInfo = item.Info;
            downLoadSuccess = true;
            // Resetting before the export starts stops a signal left over from an earlier download
            // from releasing WaitOne at once.
            downLoadFileEvent.Reset();
            comBaseiTransfer.GetMediaFromiPhone(filePath, ref mediaInfo, comNotifyEvent);	//导出文件
            // Blocks with no timeout until OnComNotifyEvent calls Set.
            downLoadFileEvent.WaitOne();
            return downLoadSuccess;
        }

        protected override bool DownLoadFileItemArtWork(DeviceFileItem item, string artPath)
        {
            if (item.HasArtwork)
            {
                string dir = Path.GetDirectoryName(artPath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                int width = 0;
                int height = 0;
                // An artwork ID of 1 saves the image by the item's dbid, and a larger ID saves it
                // by image ID. Any other value requests nothing, and the File.Exists check below
                // then decides the result.
                if (item.Info.ulArtworkID == 1)
                {
                    comBaseiTransfer.SaveOutArtworkImageBySongID(artPath, item.Info.dbid, 0, ref width, ref height);
                }
                else if (item.Info.ulArtworkID > 1)
                {
                    comBaseiTransfer.SaveOutArtworkImageByImageID(artPath, (int)(item.Info.ulArtworkID), 0, ref width, ref height);
                }
                // ArtWorkPath is assigned even when no file was written, and false is returned in
                // that case.
                item.ArtWorkPath = artPath;
                if (File.Exists(artPath))
                {
                    item.Image = UIHelper.ImageLoadFromPicture(artPath);
                }
                else
                {
                    return false;
                }
            }
            // Items without artwork count as success.
            return true;
        }


        protected override bool FileIniTunes(DeviceFileItem item)
        {
            bool iniTunes = false;
            DeviceFileInfo mediaInfo = item.Info;
            // FindTrack may fill in mediaInfo, so the copy is written back to the item before the
            // state is tested.
            int state = appleDevice.COMBaseiTransfer.FindTrack(ref mediaInfo);
            item.Info = mediaInfo;
            switch (state)
            {
                case -1:
                    iniTunes = false;
                    break;
                case 1:
                    iniTunes = true;
                    break;
                case 2:
                    // State 2 counts as in iTunes only for Epub and audiobook items, never for
                    // PDFs. Any state not listed leaves false.
                    iniTunes = (item.Type == DeviceFileItemType.dfitEpub || item.Type == DeviceFileItemType.dfitAudioBook);
                    break;
            }
            // The lookup result is ORed with the item's current flag, so a true flag is never
            // cleared here.
            return iniTunes || item.IniTunes;
        }

        void InitBooksItemWithType(BookAlbumItem albumItem, DeviceMediaType type)
        {
            DeviceFileItemType bookItemType = DeviceFileItemType.dfitEpub;
            // Items are fetched by position, 0 to count − 1; with 3 Epubs, indices 0, 1 and 2 are
            // each mapped to a media ID.
            int trackCount = (int)appleDevice.COMBaseiTransfer.GetMediaNumber((uint)type);
            for (int i = 0; i < trackCount; i++)
            {
                // Stops enumeration as soon as the device is no longer the current one, which
                // leaves the album partly filled.
                if (!appleDevice.isCurrOperateDevice)
                {
                    break;
                }
                int mdbid = (int)appleDevice.COMBaseiTransfer.GetMediaIDbyIndex((uint)i, (uint)type);
                DeviceFileInfo info = new DeviceFileInfo();
                appleDevice.COMBaseiTransfer.GetMediaInfoByID(mdbid, out info);
                switch (type)
                {
                    case DeviceMediaType.Epub:
                        bookItemType = DeviceFileItemType.dfitEpub;
                        break;
                    case DeviceMediaType.PDF:
                        bookItemType = DeviceFileItemType.dfitPDF;
                        break;
                    case DeviceMediaType.AudioBook:
                        bookItemType = DeviceFileItemType.dfitAudioBook;
                        break;
                }
                BookItem item = new BookItem(albumItem, bookItemType, mdbid, info.Title, info);
                item.IniTunes = FileIniTunes(item);
                albumItem.Items.Add(item);
            }
        }

        public void GetEpubOrPdfInfo(string fileName, string artworkfilePath, ref DeviceFileInfo mediaInfo, int nIsEpub)
        {
            comBaseiPodBLL.GetEpubOrPdfInfo(fileName, artworkfilePath, ref mediaInfo, nIsEpub);
        }

        long GetBookSize(uint uType, int MediaIndex)
        {
            long size = 0;
            // Converts the position within a media type to a media ID, then reads that media's
            // info to get its size.
            uint mediaID = comBaseiTransfer.GetMediaIDbyIndex((uint)MediaIndex, uType);
            DeviceFileInfo mediaInfo = new DeviceFileInfo();
            comBaseiTransfer.GetMediaInfoByID((int)mediaID, out mediaInfo);
            if (mediaInfo.size != 0)
            {
                size = mediaInfo.size;
            }
            return size;
        }

        public bool SupportBooksManage()
        {
            // Book management is reported as supported only for device versions below
            // device3_2_0_0.
            return (appleDevice.Version < ConstVersion.device3_2_0_0);
        }
        /// <summary>
        /// 获取设备上的书籍数量（Audio Book+iBooks+Epub)
        /// </summary>
        public int BooksCount
        {
            get
            {
                uint epubCount = 0;
                uint pdfCount = 0;
                uint audioBookCount = 0;
                // Any exception is swallowed: counts read before the failure are kept and the rest
                // stay 0. The uint sum is cast to int.
                try
                {
                    epubCount = comBaseiTransfer.GetMediaNumber((uint)DeviceMediaType.Epub);
                    pdfCount = comBaseiTransfer.GetMediaNumber((uint)DeviceMediaType.PDF);
                    audioBookCount = comBaseiTransfer.GetMediaNumber((uint)DeviceMediaType.AudioBook);
                }
                catch (Exception)
                {
                }
                return (int)(epubCount + pdfCount + audioBookCount);
            }
        }
    }
}

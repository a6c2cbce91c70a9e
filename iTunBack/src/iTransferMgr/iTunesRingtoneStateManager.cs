/*
 * Collects every file under two ringtone folders and all their subfolders into one list of titles
 * and sizes, then answers whether a device file matches one of them. The constructor and ReInit
 * rebuild the list from scratch by walking both folders. Each file's title is its name without the
 * extension, and its size is its length. TaskInList is a linear scan that needs equal checked
 * titles and exactly equal sizes.
 */
using System.Collections.Generic;
using WUL.Grid;
using System.IO;
using iTunBack.Common.UtilityTools;
using iTunBack.Common.Config;

namespace iTunBack.iTransferMgr
{
    public class iTunesRingtoneStateManager
    {
        string iTunesRingtonePath;
        string iTunesRingtonePathEx;
        List<DeviceFileInfo> iTunesTaskList;

        /// <summary>
        /// A null iTunesDir or ringtonesDir throws NullReferenceException at its ToString call
        /// before any folder is read.
        /// </summary>
        public iTunesRingtoneStateManager(string iTunesDir, string ringtonesDir)
        {
            DebugLog.WriteString("iTunesRingtoneStateManager");
            DebugLog.WriteString("iTunesDir=" + iTunesDir.ToString());
            iTunesRingtonePath = iTunesDir;
            DebugLog.WriteString("ringtonesDir=" + ringtonesDir.ToString());
            iTunesRingtonePathEx = ringtonesDir;
            InitList();
        }

        public void ReInit()
        {
            InitList();
        }

        /// <summary>
        /// A new list is made each time, so ReInit drops earlier results; files from both folders
        /// go into one list, and when the two paths are the same every file appears twice.
        /// </summary>
        private void InitList()
        {
            iTunesTaskList = new List<DeviceFileInfo>();
            DebugLog.WriteString("iTunesRingtonePath=" + iTunesRingtonePath.ToString());
            InitList(iTunesRingtonePath);

            DebugLog.WriteString("iTunesRingtonePathEx=" + iTunesRingtonePathEx.ToString());
            InitList(iTunesRingtonePathEx);
        }

        private void InitList(string dirPath)
        {
            DirectoryInfo dir = new DirectoryInfo(dirPath);
            InitList(dir);
        }
        /// <summary>
        /// Depth-first: a folder's own files are added before those of its subfolders, and a folder
        /// that does not exist adds nothing without error.
        /// </summary>
        private void InitList(DirectoryInfo folder)
        {
            if (folder.Exists)
            {
                AddList(folder);

                DirectoryInfo subFolder;
                DirectoryInfo[] folders = folder.GetDirectories();
                for (int i = 0; i < folders.Length; i++)
                {
                    subFolder = folders[i];
                    InitList(subFolder);
                }
            }
        }
        private void AddList(DirectoryInfo folder)
        {
            FileInfo file;
            DeviceFileInfo item;
            FileInfo[] files = folder.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                file = files[i];
                item = new DeviceFileInfo();
                // Extensions are dropped, so files differing only by extension get the same title.
                item.Title = System.IO.Path.GetFileNameWithoutExtension(file.Name);
                // Files over uint.MaxValue bytes keep only the low 32 bits of their length.
                item.size = (uint)file.Length;
                iTunesTaskList.Add(item);
            }
        }

        public bool TaskInList(DeviceFileInfo taskInfo)
        {
            if (iTunesTaskList != null ||
                iTunesTaskList.Count > 0)
            {
                string title1;
                string title2;

                foreach (DeviceFileInfo item in iTunesTaskList)
                {
                    title1 = UIHelper.CheckMediaTitle(item.Title);
                    title2 = UIHelper.CheckMediaTitle(taskInfo.Title);
                    // Unlike the media manager's half-mebibyte tolerance, sizes here must be equal
                    // to the byte; both titles go through CheckMediaTitle on every pass.
                    if (PrjUtil.StringEquals(title1, title2) && 
                        item.size == taskInfo.size)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public List<DeviceFileInfo> iTunesRingtones
        {
            get
            {
                return iTunesTaskList;
            }
        }
    }
}

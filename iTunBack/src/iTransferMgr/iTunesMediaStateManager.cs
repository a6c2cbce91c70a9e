/*
 * Reads the iTunes library plist, from the user's Music folder or from a path stored in the ini
 * settings, into two structures: a list of tracks kept sorted by title, and a list of playlists
 * holding track IDs. The constructor and ReInit both run InitList, which finds the Tracks and
 * Playlists keys in the root dict and hands the element after each key to its parser. TaskInList
 * decides whether a device file is in the library. It binary-searches on title, then scans the
 * neighbouring equal titles for a size within half a mebibyte. PlayListTaskInList matches the file
 * to a track the same way, then looks for that track's ID in a named playlist.
 */
using System;
using System.Collections.Generic;
using WUL.Grid;
using System.Xml;
using System.IO;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// One entry of a playlist; ID is the value of the entry's Track ID key and refers to a track's
    /// dwTrackID.
    /// </summary>
    public class PlayListitem
    {
        public uint ID;
    }
    /// <summary>
    /// One playlist from the library's Playlists array; Name has been passed through
    /// CheckMediaTitle, and items keep the file's order, repeating an ID as often as the file does.
    /// </summary>
    public class PlayListAlbum
    {
        public string Name;
        public List<PlayListitem> items = new List<PlayListitem>();
    }
    public class PlayList
    {
        public List<PlayListAlbum> items = new List<PlayListAlbum>();
    }
    public class iTunesMediaStateManager
    {
        /// <summary>
        /// Every playlist read from the library, appended in file order; playlists with the same
        /// name are all kept and all searched.
        /// </summary>
        PlayList playList;
        /// <summary>
        /// Library tracks kept in ascending Title order by AddTaskToList, which the binary search
        /// in TaskInList depends on; stays null until InitList has found the library file.
        /// </summary>
        List<DeviceFileInfo> iTunesTaskList;
        /// <summary>
        /// Full path of the library XML file; an empty string when neither the default file nor an
        /// ini value exists, which makes InitList read nothing.
        /// </summary>
        string iTunesMusicLibrary;
        MiroLio.IniConfig iniConfig;

        public iTunesMediaStateManager()
        {
            iniConfig = new MiroLio.IniConfig();

            // The default is My Music\iTunes\iTunes Music Library.xml under the current user's
            // Music folder.
            iTunesMusicLibrary = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), @"iTunes\iTunes Music Library.xml");
            if (
                !System.IO.File.Exists(iTunesMusicLibrary)
                )
            {
                // The ini value is used as the library file's full path, not combined with a file
                // name; its empty default fails File.Exists in InitList.
                iTunesMusicLibrary = iniConfig.ReadString(@"System", @"iTunesMediaDir", "");
            }


            playList = new PlayList();
            InitList();
        }

        public void ReInit()
        {
            // The playlists are read again from the file, so the ones read before are dropped.
            playList.items.Clear();
            InitList();
        }

        private void InitList()
        {
            // With no file nothing is read and iTunesTaskList keeps its previous value, which is
            // null on the first call.
            if (!System.IO.File.Exists(iTunesMusicLibrary))
                return;
            iTunesTaskList = new List<DeviceFileInfo>();
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, any external DTD the plist's DOCTYPE names is not fetched during
            // Load.
            xdoc.XmlResolver = null;
            // A failed load is only logged; the document stays empty, SelectSingleNode then
            // returns null and the method returns with nothing added.
            try
            {
                xdoc.Load(iTunesMusicLibrary);
            }
            catch (Exception e)
            {
                MiroLio.WSLog.WriteException(e);
            }

            XmlNode plistNode = xdoc.SelectSingleNode("plist");
            if (plistNode == null)
                return;
            XmlNodeList rootChildNodes = plistNode.ChildNodes;
            foreach (XmlNode rootChild in rootChildNodes)
            {
                if (rootChild.Name == "dict")
                {
                    // A plist dict stores alternating key and value elements, so a key's value is
                    // the sibling right after it.
                    XmlNodeList nodeList = rootChild.ChildNodes;
                    int dictCount = 0;

                    for (int i = 0, iCount = nodeList.Count; i < iCount; i++)
                    {
                        XmlNode node = nodeList[i];
                        // The text test runs on every child, values included; nodeList[i + 1] is
                        // the dict of tracks for Tracks and the array of playlists for Playlists,
                        // and the i + 1 check skips a key that ends the dict.
                        if (node.InnerText == "Tracks")
                        {
                            if (i + 1 < iCount)
                            {
                                ParseTracksDictNode(nodeList[i + 1].ChildNodes);
                                dictCount++;
                            }
                        }
                        if (node.InnerText == "Playlists")
                        {
                            if (i + 1 < iCount)
                            {
                                ParsePlayListDictNode(nodeList[i + 1].ChildNodes);
                                dictCount++;
                            }
                        }
                        // Once both sections are parsed the rest of the root dict is skipped; the
                        // two parsers do not depend on each other, so the order of the sections in
                        // the file does not matter.
                        if (dictCount >= 2)
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Turns each track dict into a DeviceFileInfo and inserts it in title order. The Tracks
        /// dict alternates a key holding the track ID with the track's dict, so only dict children
        /// are read. Inside each dict, children are walked in key/value pairs, and the i + 1 bound
        /// drops a trailing key with no value. A non-numeric Track ID, Size or Total Time throws
        /// FormatException out of the constructor or ReInit.
        /// </summary>
        private void ParseTracksDictNode(XmlNodeList trackNodeList)
        {
            foreach (XmlNode node in trackNodeList)
            {
                if (node.Name == "dict")
                {
                    DeviceFileInfo workListItem = new DeviceFileInfo();
                    XmlNodeList nodeList = node.ChildNodes;
                    for (int i = 0, iCount = nodeList.Count; i + 1 < iCount; i += 2)
                    {
                        XmlNode keyChild = nodeList[i];
                        XmlNode valueChild = nodeList[i + 1];
                        string innerText = valueChild.InnerText;

                        switch (keyChild.InnerText)
                        {
                            case "Track ID":
						        workListItem.dwTrackID = uint.Parse(innerText);
                                break;
                            case "Name":
                                // Stored already passed through CheckMediaTitle, the form that
                                // AddTaskToList and the search methods compare.
                                workListItem.Title = CheckMediaTitle(innerText);
                                break;
                            case "Kind":
						        workListItem.pfiletype = innerText;
                                break;
                            case "Size":
                                // Sizes above uint.MaxValue (about 4 GB) keep their low 32 bits, as
                                // the device's 32-bit size field holds them.
                                workListItem.size = (uint)ulong.Parse(innerText);
                                break;
                            case "Total Time":
                                workListItem.length = uint.Parse(innerText);
                                break;
                            // The keys from here to Track Number are matched but ignored, as is
                            // any key not listed.
                            case "Date Modified":
                                break;
                            case "Date Added":
                                break;
                            case "Bit Rate":
                                break;
                            case "Artwork Count":
                                break;
                            case "Persistent ID":
                                break;
                            case "Track Type":
                                break;
                            case "Has Video":
                                break;
                            case "HD":
                                break;
                            case "Video Width":
                                break;
                            case "Video Height":
                                break;
                            case "Movie":
                                break;
                            case "Artist":
                                workListItem.Artist = innerText;
                                break;
                            case "Album":
                                workListItem.Album = innerText;
                                break;
                            case "Genre":
                                workListItem.Genre = innerText;
                                break;
                            case "Track Number":
                                break;
                        }
                    }
                    // A track dict lacking some of these keys is still added, with those fields
                    // left at their defaults.
                    AddTaskToList(workListItem);
                }
            }
        }

        /// <summary>
        /// Each dict in the Playlists array becomes one PlayListAlbum, added to playList before its
        /// contents are read.
        /// </summary>
        private void ParsePlayListDictNode(XmlNodeList playListNodeList)
        {
            foreach (XmlNode node in playListNodeList)
            {
                if (node.Name == "dict")
                {
                    PlayListAlbum album = new PlayListAlbum();
                    playList.items.Add(album);
                    InitAlbum(node.ChildNodes, album);
                }
            }
        }

        private void InitAlbum(XmlNodeList nodeList, PlayListAlbum album)
        {
            album.Name = CheckMediaTitle( FindNameFromXmlNodeList(nodeList) );
            AddPlayListArray(nodeList, album);
        }

        /// <summary>
        /// Returns the text of the node after the first node whose text is Name, or null when there
        /// is none; the Count - 1 bound keeps i + 1 in range.
        /// </summary>
        private String FindNameFromXmlNodeList(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count - 1; i++)
            {
                XmlNode child = nodeList[i];
                if (child.InnerText == "Name")
                {
                    return nodeList[i + 1].InnerText;
                }
            }
            return null;
        }

        /// <summary>
        /// Every Playlist Items key found is followed, so a dict holding that key twice adds both
        /// arrays to the album; a playlist without it keeps an empty item list.
        /// </summary>
        private void AddPlayListArray(XmlNodeList nodeList, PlayListAlbum album)
        {
            for (int i = 0; i < nodeList.Count - 1; i++)
            {
                XmlNode child = nodeList[i];
                if (child.InnerText == "Playlist Items")
                {
                    AddPlayListDict(nodeList[i + 1].ChildNodes, album);
                }
            }
        }

        /// <summary>
        /// Each dict in the Playlist Items array holds one track reference; other children are
        /// passed over.
        /// </summary>
        private void AddPlayListDict(XmlNodeList nodeList, PlayListAlbum album)
        {
            for (int i = 0; i <= nodeList.Count - 1; i++)
            {
                XmlNode child = nodeList[i];
                if (child.Name == "dict")
                {
                    AddPlayListItem(child.ChildNodes, album);
                }
            }
        }
        /// <summary>
        /// Adds one PlayListitem per Track ID key found; uint.Parse throws on a value that is not a
        /// whole number from 0 to uint.MaxValue.
        /// </summary>
        private void AddPlayListItem(XmlNodeList nodeList, PlayListAlbum album)
        {
            for (int i = 0; i < nodeList.Count - 1; i++)
            {
                XmlNode child = nodeList[i];
                if (child.InnerText == "Track ID")
                {
                    PlayListitem item = new PlayListitem();
                    item.ID = uint.Parse(nodeList[i + 1].InnerText);
                    album.items.Add(item);
                }
            }
        }

        /// <summary>
        /// Inserts taskInfo before the first item whose Title compares greater than or equal to its
        /// checked title, or appends it when none does. This keeps the list ascending, and a new
        /// title goes ahead of existing equal ones. For titles A and C with a new B, B against A is
        /// positive and B against C is negative, so B goes in at index 1.
        /// </summary>
        private void AddTaskToList(DeviceFileInfo taskInfo)
        {
            bool added = false;
            int iter = 0;
            int numItems = iTunesTaskList.Count;
			string name = string.Empty;
			name = CheckMediaTitle(taskInfo.Title);

			if (numItems == 0)
            {
                iTunesTaskList.Add(taskInfo);
            }
            else
            {
                while (iter < numItems)
                {
                    if (name.CompareTo(iTunesTaskList[iter].Title) <= 0)
                    {
                        iTunesTaskList.Insert(iter, taskInfo);
                        added = true;
                        break;
                    }
                    iter++;
                }
                if (added == false)
                {
                    iTunesTaskList.Add(taskInfo);
                }
            }
        }

        private enum MatchResult
        {
            None,
            SameTitle,
            SameType,
            SameSize,
            All
        }
        private enum SearchState
        {
            None,
            Finded,
            Continue,
            Break
        }


        /// <summary>
        /// Copies only the checked title and the size into a probe, since those are all SameTask
        /// compares, then searches the whole list; an empty or never-built list returns false.
        /// </summary>
        public bool TaskInList(DeviceFileInfo taskInfo)
        {
            if (iTunesTaskList == null || iTunesTaskList.Count <= 0)
                return false;

            DeviceFileInfo tempTask = new DeviceFileInfo();
            tempTask.Title = CheckMediaTitle(taskInfo.Title);
            tempTask.size = taskInfo.size;

            return TaskInList(iTunesTaskList, tempTask, 0, iTunesTaskList.Count - 1);
        }

        public bool PlayListTaskInList(string albumName, DeviceFileInfo info)
        {
            // When no track matches, the new DeviceFileInfo that comes back has the default
            // dwTrackID. That ID is still looked up in the playlist. Without a library file there
            // is no track to find.
            if (iTunesTaskList == null)
                return false;
            DeviceFileInfo taskInfo = FindSameTask(info);
            return FindTaskInPlayList(albumName, taskInfo.dwTrackID);
        }

        /// <summary>
        /// Linear scan in title order that returns the first track with an equal title and a size
        /// within half a mebibyte; with no match it returns a fresh DeviceFileInfo rather than
        /// null.
        /// </summary>
        private DeviceFileInfo FindSameTask(DeviceFileInfo tempTask)
        {
            foreach (DeviceFileInfo taskInfo in iTunesTaskList)
            {
                if (SameTask(taskInfo, tempTask) == MatchResult.All)
                    return taskInfo;
            }
            return new DeviceFileInfo();
        }

        /// <summary>
        /// Album names are compared with ==, an exact ordinal match, so albumName must be in the
        /// CheckMediaTitle form stored by InitAlbum; every playlist with that name is searched
        /// until one holds the ID.
        /// </summary>
        private bool FindTaskInPlayList(string albumName, uint taskID)
        {
            foreach (PlayListAlbum album in this.playList.items)
            {
                if (album.Name == albumName)
                {
                    foreach (PlayListitem item in album.items)
                    {
                        if (item.ID == taskID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private string CheckMediaTitle(String ATitle)
        {
            return Common.Config.UIHelper.CheckMediaTitle(ATitle);
        }

        /// <summary>
        /// Recursive binary search over the inclusive range start..end, ordered by the same string
        /// CompareTo that AddTaskToList uses. When a title equal to the probe's is hit, or the
        /// range shrinks to one index, SearchAround checks the run of equal titles for a size
        /// match. An empty or out-of-range range returns false.
        /// </summary>
        private bool TaskInList(List<DeviceFileInfo> taskList, DeviceFileInfo taskInfo, int start, int end)
        {
            if (start >= taskList.Count ||
                end >= taskList.Count ||
                start > end)
            {
                return false;
            }

            if (start == end)
            {
                return SearchAround(taskList, taskInfo, start);
            }

            // Upper middle: for start 0 and end 1, mid is 1, so a title below the probe's gives
            // range 2..1, which returns false, and one above gives 0..0.
            int mid = (start + end + 1) / 2;
            int state = taskList[mid].Title.CompareTo(taskInfo.Title);
            if (state < 0)
                return TaskInList(taskList, taskInfo, mid + 1, end);
            else if (state > 0)
                return TaskInList(taskList, taskInfo, start, mid - 1);
            else
                return SearchAround(taskList, taskInfo, mid);
        }


        /// <summary>
        /// Equal titles sit together in the sorted list, so the run around mid is scanned rightward
        /// from mid + 1 and then leftward from mid itself, checking mid only once.
        /// </summary>
        private bool SearchAround(List<DeviceFileInfo> taskList, DeviceFileInfo taskInfo, int mid)
        {
            SearchState state = SearchOneSide(taskList, taskInfo, mid + 1, false);
            if (state == SearchState.Finded)
            {
                return true;
            }
            state = SearchOneSide(taskList, taskInfo, mid, true);
            if (state == SearchState.Finded)
            {
                return true;
            }
            return false;
        }

        private int GetTasklistCount(List<DeviceFileInfo> taskList, DeviceFileInfo taskInfo, int start, bool left)
        {
            return taskList.Count;
        }

        /// <summary>
        /// Walks from start by step, +1 rightward or -1 leftward, while titles keep matching. It
        /// returns Finded on the first match of both title and size, and Break once a different
        /// title or the list end is reached. A null list, a negative start or a rightward start
        /// past the end returns None.
        /// </summary>
        private SearchState SearchOneSide(List<DeviceFileInfo> taskList, DeviceFileInfo taskInfo, int start, bool left)
        {
            if (taskList == null || start < 0)
                return SearchState.None;

            int step = 1;
            int end = taskList.Count;
            if (left)
            {
                step = -1;
                end = -1;
            }
            else
            {
                if (start >= end)
                    return SearchState.None;
            }
            while (true)
            {
                switch (SameTask(taskList[start], taskInfo))
                {
                    case MatchResult.All:
                        return SearchState.Finded;
                    case MatchResult.SameTitle:
                        start += step;
                        break;
                    default:
                        // Jumping to end makes the check below return Break at once.
                        start = end;
                        break;
                }
                if (start == end)
                {
                    return SearchState.Break;
                }
            }
        }


        /// <summary>
        /// Size is compared only when titles match, so the result is None, SameTitle or All.
        /// </summary>
        private MatchResult SameTask(DeviceFileInfo taskInfo1, DeviceFileInfo taskInfo2)
        {
            MatchResult matchResult = MatchResult.None;
            if (SameTitle(taskInfo1, taskInfo2))
            {
                matchResult = MatchResult.SameTitle;
                if (SameSize(taskInfo1, taskInfo2))
                {
                    matchResult = MatchResult.All;
                }
            }
            return matchResult;
        }
        private bool SameTitle(DeviceFileInfo taskInfo1, DeviceFileInfo taskInfo2)
        {
            return SameText(
                CheckMediaTitle(taskInfo1.Title),
                CheckMediaTitle(taskInfo2.Title)
                );
        }
        /// <summary>
        /// Null and empty count as the same text; otherwise both must be non-empty and CompareTo
        /// must return 0.
        /// </summary>
        private bool SameText(string str1, string str2)
        {
            if (string.IsNullOrEmpty(str1) &&
                string.IsNullOrEmpty(str2)
                )
                return true;
            if (!string.IsNullOrEmpty(str1) &&
                !string.IsNullOrEmpty(str2)
                )
                return str1.CompareTo(str2) == 0;
            return false;
        }
        /// <summary>
        /// The smaller size is always subtracted from the larger, so the uint difference cannot
        /// wrap. Sizes within 0.5 * 1024 * 1024 = 524288 bytes match: 5,000,000 and 5,400,000
        /// differ by 400,000 and match.
        /// </summary>
        private bool SameSize(DeviceFileInfo taskInfo1, DeviceFileInfo taskInfo2)
        {
            if (taskInfo1.size > taskInfo2.size)
            {
                return Math.Abs((long)(taskInfo1.size - taskInfo2.size)) <= 0.5 * 1024 * 1024;
            }
            else
            {
                return Math.Abs((long)(taskInfo2.size - taskInfo1.size)) <= 0.5 * 1024 * 1024;
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so reordering it from outside breaks the
        /// binary search in TaskInList; null until InitList has found the library file.
        /// </summary>
        public List<DeviceFileInfo> iTunesMedias
        {
            get
            {
                return iTunesTaskList;
            }
        }

    }
}

/*
 * Gathers unrelated static helpers: drive free-space queries, a registry test for an installed
 * iTunes component, conversion between seconds and "hh:mm:ss" text, human-readable byte sizes,
 * collision-free file naming inside a folder, Windows shutdown through the native WinApi wrapper,
 * and OS version classification. The helpers share no state and can be called in any order. Every
 * CheckFileName overload and CheckFileNameEx ends in the three-argument overload, which takes a
 * folder, a ref file name and an ExpandFileMode. That overload tries candidate names with
 * File.Exists until one is free. The enums above the class supply the naming modes, the exit flags
 * and the version results.
 */
using System;
using System.IO;
using WUL.Localization;
using Microsoft.Win32;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 重名文件的改名方式
    /// </summary>
    public enum ExpandFileMode
    {
        /// <summary>
        /// Tries ex(1).txt, ex(2).txt and so on, always built from the original base name with the
        /// next counter.
        /// </summary>
        Bracket,
        /// <summary>
        /// Appends "(1)" to the already grown base name on every clash.
        /// </summary>
        ExpandBracket,
        /// <summary>
        /// Appends "_1" to the already grown base name on every clash, giving ex_1.txt, then
        /// ex_1_1.txt.
        /// </summary>
        ExpandUnderLine,
        /// <summary>
        /// Tries ex_1.txt, ex_2.txt and so on, built from the original base name.
        /// </summary>
        UnderLine,
        ExpandWindows
    }

    /// <summary>
    /// 退出 Windows 的方式（ExitWindowsEx 的 EWX_ 标志）
    /// </summary>
    public enum ExitWindowFlag
    {
        /// <summary>
        /// The values are bits that ExitWindows passes on as an int, so they can be ORed: Reboot |
        /// Force gives 6. LogOff is 0 and adds no bit.
        /// </summary>
        LogOff = 0,
        ShutDown = 1,
        Reboot = 2,
        Force = 4,
        PowerOff = 8,
        ForceIfHung = 0x10
    }

    /// <summary>
    /// 操作系统版本
    /// </summary>
    public enum SystemVersion
    {
        /// <summary>
        /// GetSystemVersion returns UnKnown for any platform or version number it does not match.
        /// </summary>
        UnKnown,
        Unix,
        NT351,
        NT40,
        Win2000,
        XP,
        Vista,
        Win7,
        Win32S,
        Win95,
        Win98,
        WinMe,
        WinCE
    }

    /// <summary>
    /// 公共方法的工具类
    /// </summary>
    public static class CommonFunUtils
    {
        /// <summary>
        /// 获取某路径所在驱动器的可用空间 
        /// </summary>
        /// <param name="driveDirectoryName">驱动器或某目录的名称</param>
        /// <returns>该驱动器或目录路径的可用空间的大小（以字节为单位）</returns>
        static ulong GetFreeSpace(string driveDirectoryName)
        {
            // A bare letter is expected: "C" becomes "C:\". A path such as "C:\dir" would become
            // "C:\dir:\".
            if (!driveDirectoryName.EndsWith(@":\"))
            {
                driveDirectoryName += @":\";
            }
            // Only the bytes available to the calling user are returned; the total size and total
            // free counts filled in by the call are discarded.
            ulong freeBytesAvailable;
            ulong totalNum;
            ulong freeNum;
            WinApi.GetDiskFreeSpaceEx(driveDirectoryName, out freeBytesAvailable, out totalNum, out freeNum);
            return freeBytesAvailable;
        }

        /// <summary>
        /// Returns DriveInfo.TotalFreeSpace as a long, which is the free space of the whole drive
        /// rather than the per-user figure that GetFreeSpace returns. The same suffix rule applies,
        /// so "D" is looked up as "D:\".
        /// </summary>
        public static long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            long hardDiskFreeSpace = 0;
            if (!str_HardDiskName.EndsWith(@":\"))
            {
                str_HardDiskName += @":\";
            }
            // Name matching is exact, so a letter in the wrong case gives 0, and so does an
            // unknown drive.
            DriveInfo[] drives = DriveInfo.GetDrives();
            // The loop does not stop at a match; drive names are distinct, so at most one
            // assignment happens.
            foreach (DriveInfo drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    hardDiskFreeSpace = drive.TotalFreeSpace;
                }
            }
            return hardDiskFreeSpace;
        }


        public static bool CheckiTunesHaveInstalled()
        {
            // Stays false on every path that reaches the end; success leaves early through the
            // return inside the loop.
            bool iTunesAlreadyInstalled = false;

            RegistryKey localMachineKey = Registry.LocalMachine;//HKEY_LOCAL_MACHIHE

            // Falls back to the 32-bit view on 64-bit systems. Only a CoreFP LibraryPath that
            // points to an existing file counts as installed.
            RegistryKey appleKey = localMachineKey.OpenSubKey(@"Software\Apple Inc.");
            if (appleKey == null)
            {
                appleKey = localMachineKey.OpenSubKey(@"Software\\Wow6432Node\\Apple Inc.");
            }
            if (appleKey != null)
            {
                RegistryKey coreFpKey = appleKey.OpenSubKey("CoreFP");
                if (coreFpKey != null)
                {
                    string[] strValueNames = coreFpKey.GetValueNames();//Software\\Apple Inc.\\CoreFP
                    foreach (string valueName in strValueNames)
                    {
                        // Only the value named exactly LibraryPath is read; other values under
                        // CoreFP are skipped.
                        if (valueName == "LibraryPath")
                        {
                            // Convert.ToString turns the registry value, of whatever type, into
                            // text so it can be passed to File.Exists.
                            string libraryPath = Convert.ToString(coreFpKey.GetValue(valueName));
                            if (File.Exists(libraryPath))
                                return true;
                        }
                    }
                }
            }
            return iTunesAlreadyInstalled;
        }
        /// <summary>
        /// 根据总秒数返回00:00:00形式的字符串（时:分:秒）
        /// </summary>
        /// <param name="second">总秒数</param>
        public static string GetDisplayTimeString(double second)
        {
            // Hours are not wrapped at 24: 90061 seconds gives "25:01:01", and fractions are
            // truncated.
            int hour = (int)(second / 3600);
            // Traced for 3725.9: hour is 1, 3725.9 % 3600 is 125.9, so min is 2 and sec is 5,
            // giving "01:02:05".
            int min = (int)((second % 3600) / 60);
            int sec = (int)((second % 3600) % 60);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
        }

        /// <summary>
        /// Expects "h:m:s": "01:02:03" gives 3723. Text with fewer than two colons makes Substring
        /// throw, and parts that fail to parse count as 0.
        /// </summary>
        public static int GetLengthFromTimeString(string time)
        {
            int seconds = 0;
            if (!String.IsNullOrEmpty(time))
            {
                int colonPos = 0;
                int partValue = 0;
                string part = String.Empty;
                // The text before the first colon is the hours, and time keeps the rest, so
                // "01:02:03" leaves "02:03".
                colonPos = time.IndexOf(":");
                part = time.Substring(0, colonPos);
                time = time.Substring(colonPos + 1, time.Length - colonPos - 1);
                // TryParse sets partValue to 0 on failure, so a bad part never reuses the value of
                // the part before it.
                int.TryParse(part, out partValue);
                seconds = partValue * 3600;
                colonPos = time.IndexOf(":");
                part = time.Substring(0, colonPos);
                time = time.Substring(colonPos + 1, time.Length - colonPos - 1);
                int.TryParse(part, out partValue);
                seconds += partValue * 60;
                // Everything after the second colon is treated as seconds, so "1:2:3:4" leaves
                // "3:4". That fails to parse, and the result is 3600 + 120 = 3720.
                int.TryParse(time, out partValue);
                seconds += partValue;
            }
            return seconds;
        }

        /// <summary>
        /// 把大小转换为相应的显示
        /// </summary>
        public static string GetOutPutSizeString(double len)
        {
            // Each branch below uses a strict greater-than, so exactly 1024 stays "1024B" and
            // exactly 1048576 becomes "1024KB". Decimal places grow with the unit: none for B and
            // KB, one for MB, two for GB and three for TB.
            string str;
            // No double is below double.MinValue, so this branch never runs and negative sizes
            // fall through to bytes.
            if (len < double.MinValue)
            {
                str = "0";
            }
            else if (len > (double)1024 * (double)1024 * (double)1024 * (double)1024)
            {
                str = string.Format("{0:f3}TB", len / (double)1024 / (double)1024 / (double)1024 / (double)1024);
            }
            else if (len > (double)1024 * (double)1024 * (double)1024)
            {
                str = string.Format("{0:f2}GB", len / (double)1024 / (double)1024 / (double)1024);
            }
            else if (len > (double)1024 * (double)1024)
            {
                // For 1600000 bytes this gives 1600000 / 1048576 ≈ 1.526, shown as "1.5MB".
                // string.Format uses the current culture, so the decimal mark may be a comma.
                str = string.Format("{0:f1}MB", len / (double)1024 / (double)1024);
            }
            else if (len > (double)1024)
            {
                // 2000 bytes is about 1.95 KB and shows as "2KB".
                str = string.Format("{0:f0}KB", len / (double)1024);
            }
            else
            {
                str = string.Format("{0:f0}B", len);
            }
            return str;
        }
        /// <summary>
        /// 在判断文件名是否已存在时，给文件最后追加括号区别开，用于避免导入文件时文件重名的情况
        /// 同名可能情况如下:
        ///  ex.txt
        ///  ex(1).txt
        ///  ex(2).txt
        /// ex(1)(2).txt
        /// (1)ex(1).txt
        /// ex(1)(1).txt
        /// (2)(1)ex(1)(1).txt
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>处理后的文件名</returns>
        public static void CheckFileName(string path, ref string fileName, ExpandFileMode expandMode)
        {
            // Creates the target folder if it is missing. fileName is replaced with the first name
            // that is not taken; with no clash it is unchanged.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // The name is split so the suffix goes before the extension. For "ex.tar.gz" the base
            // is "ex.tar" and the extension ".gz", so the first Bracket candidate is
            // "ex.tar(1).gz".
            string filePath = Path.Combine(path, fileName);
            string expandFileName = Path.GetFileNameWithoutExtension(fileName);
            string extendName = Path.GetExtension(fileName);
            int i = 1;
            // The first check uses the name as given; each loop below runs only while the current
            // candidate exists.
            bool exists = File.Exists(filePath);
            switch (expandMode)
            {
                case ExpandFileMode.Bracket:
                    while (exists)
                    {
                        // Built from the unchanged base each round, so with ex.txt and ex(1).txt
                        // present the result is ex(2).txt.
                        fileName = expandFileName + "(" + i.ToString() + ")" + extendName;
                        filePath = Path.Combine(path, fileName);
                        exists = File.Exists(filePath);
                        i++;
                    }
                    break;
                // The expand modes add to the name each round without incrementing i, so ex.txt
                // becomes ex(1).txt, then ex(1)(1).txt.
                case ExpandFileMode.ExpandBracket:
                    while (exists)
                    {
                        // expandFileName itself is overwritten here, so the next round builds on
                        // this longer name.
                        expandFileName = expandFileName + "(" + i.ToString() + ")";
                        fileName = expandFileName + extendName;
                        filePath = Path.Combine(path, fileName);
                        exists = File.Exists(filePath);
                    }
                    break;
                case ExpandFileMode.ExpandUnderLine:
                    while (exists)
                    {
                        // The name grows the same way with underscores: ex.txt, then ex_1.txt,
                        // then ex_1_1.txt.
                        expandFileName = expandFileName + "_" + i.ToString();
                        fileName = expandFileName + extendName;
                        filePath = Path.Combine(path, fileName);
                        exists = File.Exists(filePath);
                    }
                    break;
                case ExpandFileMode.UnderLine:
                    while (exists)
                    {
                        // With ex.txt and ex_1.txt present, the result is ex_2.txt.
                        fileName = expandFileName + "_" + i.ToString() + extendName;
                        filePath = Path.Combine(path, fileName);
                        exists = File.Exists(filePath);
                        i++;
                    }
                    break;
                // Follows the Windows copy naming: "Copy of a.txt", then "Copy (2) of a.txt", and
                // so on.
                case ExpandFileMode.ExpandWindows:
                    while (exists)
                    {
                        if (i == 1)
                        {
                            // i is 1 only on the first round; the second round sees 2, so no "Copy
                            // (1) of" name is ever tried.
                            fileName = string.Format("Copy of {0}{1}", expandFileName, extendName);
                        }
                        else
                        {
                            fileName = string.Format("Copy ({0}) of {1}{2}", i, expandFileName, extendName);
                        }
                        filePath = Path.Combine(path, fileName);
                        exists = File.Exists(filePath);
                        i++;
                    }
                    break;
            }



        }
        /// <summary>
        /// Same as the three-argument overload with Bracket naming.
        /// </summary>
        public static void CheckFileName(string path, ref string fileName)
        {
            CheckFileName(path, ref fileName, ExpandFileMode.Bracket);
        }
        public static void CheckFileName(ref string fileFullName)
        {
            // Applies Bracket naming to a full path.
            CheckFileName(ref fileFullName, ExpandFileMode.Bracket);
        }
        public static void CheckFileName(ref string fileFullName, ExpandFileMode expandMode)
        {
            // Splits the full path into folder and name, resolves the name inside that folder,
            // then joins them back into fileFullName.
            string path = Path.GetDirectoryName(fileFullName);
            string fileName = Path.GetFileName(fileFullName);
            CheckFileName(path, ref fileName, expandMode);
            fileFullName = Path.Combine(path, fileName);
        }
        public static void CheckFileNameEx(ref string fileFullName)
        {
            // Same steps as the full-path overload above, but always uses the Windows copy naming.
            string path = Path.GetDirectoryName(fileFullName);
            string fileName = Path.GetFileName(fileFullName);
            CheckFileName(path, ref fileName, ExpandFileMode.ExpandWindows);
            fileFullName = Path.Combine(path, fileName);
        }
        /// <summary>
        /// 退出window前必须调用此方法以获取权限
        /// </summary>
        /// <param name="flg"></param>
        public static void ExitWindows(ExitWindowFlag flg)
        {
            bool Rtn;
            WinApi.TokPriv1Luid tp;
            IntPtr hproc = WinApi.GetCurrentProcess();
            IntPtr htok = IntPtr.Zero;
            // The token is opened with adjust and query rights because AdjustTokenPrivileges needs
            // a handle that allows adjustment.
            Rtn = WinApi.OpenProcessToken(hproc, WinApi.TOKEN_ADJUST_PRIVILEGES | WinApi.TOKEN_QUERY, ref htok);
            // One privilege entry follows; its Luid is filled in by the lookup below, and the
            // entry is marked enabled.
            tp.Count = 1;
            tp.Luid = 0;
            tp.Attr = WinApi.SE_PRIVILEGE_ENABLED;
            // Finds the local identifier of the shutdown privilege; the null first argument means
            // the local system.
            Rtn = WinApi.LookupPrivilegeValue(null, WinApi.SE_SHUTDOWN_NAME, ref tp.Luid);
            // Enables the shutdown privilege in this process's token, which Windows requires
            // before ExitWindowsEx can shut down or restart. The false argument leaves other
            // privileges as they are.
            Rtn = WinApi.AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
            // The flag value is passed unchanged as the exit mode; the second argument, the
            // reason, is 0.
            Rtn = WinApi.ExitWindowsEx((int)flg, 0);
        }

        public static SystemVersion GetSystemVersion()
        {
            SystemVersion currVersion = SystemVersion.UnKnown;
            OperatingSystem osInfo = Environment.OSVersion;

            // The platform picks the OS family first, then the version numbers narrow it down.
            switch (osInfo.Platform)
            {
                case PlatformID.Unix:
                    currVersion = SystemVersion.Unix;
                    break;
                case PlatformID.Win32NT://2000、XP、Vista、Windows 7
                    switch (osInfo.Version.Major)
                    {
                        case 3:
                            currVersion = SystemVersion.NT351;
                            break;
                        case 4:
                            currVersion = SystemVersion.NT40;
                            break;
                        // 5.0 is Windows 2000; 5.1 and 5.2 both give XP.
                        case 5:
                            if (osInfo.Version.Minor == 0)
                                currVersion = SystemVersion.Win2000;
                            else
                                currVersion = SystemVersion.XP;
                            break;
                        // Any 6.x minor version other than 0 is reported as Win7, and major
                        // versions above 6 stay UnKnown.
                        case 6:
                            if (osInfo.Version.Minor == 0)
                                currVersion = SystemVersion.Vista;
                            else
                                currVersion = SystemVersion.Win7;
                            break;
                    }
                    break;
                case PlatformID.Win32S:
                    currVersion = SystemVersion.Win32S;
                    break;
                case PlatformID.Win32Windows://95、98、Me
                    // Only the minor version is examined here: 0, 10 and 90 map to 95, 98 and Me,
                    // and any other minor stays UnKnown.
                    switch (osInfo.Version.Minor)
                    {
                        case 0:
                            currVersion = SystemVersion.Win95;
                            break;
                        case 10:
                            currVersion = SystemVersion.Win98;
                            break;
                        case 90:
                            currVersion = SystemVersion.WinMe;
                            break;
                    }
                    break;
                case PlatformID.WinCE:
                    currVersion = SystemVersion.WinCE;
                    break;
                default:
                    currVersion = SystemVersion.UnKnown;
                    break;
            }
            return currVersion;
        }
    }
}

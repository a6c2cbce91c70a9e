/*
 * Gives the machine-wide application data folder, shared by every user account, for passing window
 * handles between processes.
 */
using System;

namespace iTunBack.Common
{
    /// <summary>
    /// 公共路径
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 所有用户共享的数据文件夹，用于进程间传递窗口句柄
        /// </summary>
        public static string ShareMemPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); }
        }
    }
}

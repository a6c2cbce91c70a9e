/*
 * Keeps named flags as string values under the current user's per-product registry key. A flag
 * counts as set when its value exists, whatever it holds.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 注册表标记（如分享、调查的奖励是否已给出），保存在 HKCU\Software\&lt;产品名&gt; 下
    /// </summary>
    public static class RegeditUtils
    {
        private static string KeyPath
        {
            get { return @"Software\" + Application.ProductName; }
        }

        public static bool IsRegeditExist(string valueName)
        {
            // OpenSubKey returns null when the key was never created, so a machine where nothing
            // has been written reports no flag.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key != null && key.GetValue(valueName) != null;
            }
        }

        public static void WTRegedit(string valueName, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(valueName, value);
            }
        }
    }
}

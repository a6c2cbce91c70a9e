/*
 * Static helpers for the product identifier, a version string read from the registry, and
 * case-insensitive string tests.
 */
using System;
using Microsoft.Win32;

namespace iTunBack.Common.Config
{
    /// <summary>
    /// 项目工具方法
    /// </summary>
    public static class PrjUtil
    {
        /// <summary>
        /// 初始化注册信息。注册库自行保存试用次数和注册信息，这里无需另外准备。
        /// </summary>
        public static void IniReg()
        {
        }

        /// <summary>
        /// 产品标识，用于检查更新
        /// </summary>
        public static string GetProductID()
        {
            return PrjConst.StrRegGuid;
        }

        /// <summary>
        /// iTunes 安装时写入注册表的版本号；没有安装时返回空字符串
        /// </summary>
        public static string GetiTuneVersion()
        {
            // OpenSubKey returns null when the key is absent; using accepts null, and the null
            // check below turns that case into an empty string.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Apple Computer, Inc.\iTunes"))
            {
                object version = key == null ? null : key.GetValue("Version");
                // A value stored as something other than a string is still returned through
                // ToString.
                return version == null ? string.Empty : version.ToString();
            }
        }

        /// <summary>
        /// 不区分大小写地判断 text 是否包含 part；任一为空时为 false
        /// </summary>
        public static bool StringContains(string text, string part)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(part)) return false;
            return text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// 不区分大小写地比较两个字符串
        /// </summary>
        public static bool StringEquals(string a, string b)
        {
            // Ordinal comparison that ignores case: two nulls are equal, and a null against a
            // non-null is not.
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}

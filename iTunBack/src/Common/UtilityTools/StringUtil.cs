namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 字符串工具
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// 缩短过长的字符串：保留开头和末尾 tailLength 个字符，中间用 ellipsis 代替
        /// Example: ("A very long device name", "...", 15, 8) gives "A very ...ce name" (15 characters).
        /// </summary>
        public static string optimizeStr(this string text, string ellipsis, int maxLength, int tailLength)
        {
            if (text == null || text.Length <= maxLength) return text;
            int headLength = maxLength - ellipsis.Length - tailLength;
            return text.Substring(0, headLength) + ellipsis + text.Substring(text.Length - tailLength);
        }
    }
}

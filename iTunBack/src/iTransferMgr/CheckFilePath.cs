/*
 * Normalizes a path to backslash separators with no doubled backslashes; for example, "a//b/c"
 * becomes "a\b\c".
 */
using System;
using System.Linq;

namespace iTunBack.iTransferMgr
{
    public class CheckFilePath
    {
        public static string CheckFilePathWithStandard(string filePath)
        {
            filePath = filePath.Replace("/", "\\");
            while (filePath.Contains("\\\\"))
            {
                filePath = filePath.Replace("\\\\", "\\");
            }

            return filePath;
        }

        
    }
}

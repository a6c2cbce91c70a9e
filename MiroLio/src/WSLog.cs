/*
 * Writes timestamped lines to Log\WSLog.txt under the application's startup folder. The static
 * constructor opens the file once, with AutoFlush on, so each line reaches disk as soon as it is
 * written. Setting CloseLog silences every writing method, and each exception is written out as
 * several lines.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;

namespace MiroLio
{
    public static class WSLog
    {
        private static StreamWriter fileWriter;
        public static bool CloseLog { get; set; }

        static WSLog()
        {
            string s = "Log\\WSLog.txt";
            string sDir = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Log");
            if (!System.IO.Directory.Exists(sDir)) System.IO.Directory.CreateDirectory(sDir);
            string sFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, s);
            // A new file is created in the system default encoding, while an existing file is
            // reopened with the StreamWriter defaults, which overwrite it as UTF-8.
            if (!System.IO.File.Exists(sFilePath))
            {
                fileWriter = new System.IO.StreamWriter(sFilePath, false, Encoding.Default);
            }
            else if (fileWriter == null)
            {
                fileWriter = new System.IO.StreamWriter(sFilePath);
            }
            fileWriter.AutoFlush = true;
        }

        /// <summary>
        /// 输出日志内容
        /// </summary> 
        public static void WriteString(string text)
        {
            // A line is dropped without notice while CloseLog is set or no writer exists.
            if (!CloseLog && fileWriter != null)
            {
                // Fields are not zero-padded, so 9:05:03 is written as 9:5:3.
                string sText = "#{0}-{1}-{2}  {3}:{4}:{5}#    {6}";
                DateTime now = DateTime.Now;   // one instant for every field of the stamp
                string line = string.Format(sText, now.Year, now.Month, now.Day,
                    now.Hour, now.Minute, now.Second, text);
                fileWriter.WriteLine(line);
            }
        }

        public static void WriteException(Exception ex)
        {
            if (!CloseLog)
            {
                WriteString("Message: " + ex.Message);
                WriteString("Source: " + ex.Source);
                WriteString("StackTrace: " + ex.StackTrace);
                // ToString repeats the message and trace and also includes any inner exceptions.
                WriteString(ex.ToString());
            }
        }

        /// <summary>
        /// 刷新日志到磁盘
        /// </summary> 
        public static void Flush()
        {
            if (fileWriter != null) fileWriter.Flush();
        }

        /// <summary>
        /// Matches the ThreadExceptionEventHandler signature, and the row of marks sets the dump
        /// apart in the log.
        /// </summary>
        public static void GetException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            if (!CloseLog)
            {
                WriteString("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                WriteException(e.Exception);
            }
        }
    }
}

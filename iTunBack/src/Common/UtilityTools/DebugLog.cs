using System;
using MiroLio;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 调试日志
    /// The program's log, written through MiroLio.WSLog to Log\WSLog.txt. Callers are on many threads
    /// (UI, timers, copier, native callbacks), so every write is serialized.
    /// </summary>
    public static class DebugLog
    {
        private static readonly object lockLog = new object();

        public static void WriteString(string text)
        {
            lock (lockLog) WSLog.WriteString(text);
        }

        public static void WriteException(Exception e)
        {
            lock (lockLog) WSLog.WriteException(e);
        }
    }
}

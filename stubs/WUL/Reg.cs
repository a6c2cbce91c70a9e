// Stand-in for the maker's WUL library and its licence server (not available here): WUL.Reg.
// It always refuses registration; only the trial count is kept, in a small file of the user's
// application-data folder.
using System;
using System.IO;

namespace WUL.Reg
{
    /// <summary>
    /// Licence and trial state. Registration is never accepted here, so Registered stays false and
    /// the trial limit stays in force. TimesLeft starts at 20 and is persisted across runs.
    /// </summary>
    public static class WSProductReg
    {
        private const int TrialTimes = 20;
        private static readonly object sync = new object();
        private static int timesLeft = -1;

        private static string FilePath
        {
            get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WUL"), "TimesLeft.txt"); }
        }

        /// <summary>Trial copies still allowed.</summary>
        public static int TimesLeft
        {
            get { lock (sync) { return Load(); } }
        }

        public static bool Registered
        {
            get { return false; }
        }

        public static string Email
        {
            get { return string.Empty; }
        }

        public static string RegCode
        {
            get { return string.Empty; }
        }

        /// <summary>Uses one trial copy (the count does not go below 0).</summary>
        public static void Save()
        {
            lock (sync)
            {
                Store(Math.Max(0, Load() - 1));
            }
        }

        /// <summary>Adds a bonus to the trial count (the result does not go below 0).</summary>
        public static void SaveGrace(int daysOfGrace)
        {
            lock (sync)
            {
                Store(Math.Max(0, Load() + daysOfGrace));
            }
        }

        /// <summary>The licence server cannot be reached here: every key is refused and nothing is stored.</summary>
        public static bool DoRegistration(string email, string product, string regCode)
        {
            return false;
        }

        /// <summary>Nothing to forget: no licence is ever stored.</summary>
        public static void DoUnregistered()
        {
        }

        private static int Load()
        {
            if (timesLeft < 0)
            {
                int value;
                string path = FilePath;
                timesLeft = File.Exists(path) && int.TryParse(File.ReadAllText(path).Trim(), out value) && value >= 0 ? value : TrialTimes;
            }
            return timesLeft;
        }

        private static void Store(int value)
        {
            timesLeft = value;
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, value.ToString());
        }
    }
}

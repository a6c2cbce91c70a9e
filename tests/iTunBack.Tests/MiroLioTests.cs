/*
 * Tests three MiroLio helpers: IniConfig reading and writing the .ini named after the test
 * executable, WSLog writing lines and exceptions to Log/WSLog.txt under the startup folder, and
 * ThreadEx with its parameter, stop flag and ThreadEnd event. The ini test deletes the file at the
 * start and at the end, so it begins with no file and leaves none.
 */
using System;
using System.IO;
using System.Threading;
using MiroLio;
using Xunit;

namespace iTunBack.Tests
{
    public class MiroLioTests
    {
        static string IniPath { get { return Path.ChangeExtension(System.Windows.Forms.Application.ExecutablePath, ".ini"); } }

        [Fact]
        public void IniConfigRoundTripsAndFallsBackToDefaults()
        {
            // With no file, every read must return the default passed in, null included.
            File.Delete(IniPath);
            IniConfig ini = new IniConfig();
            Assert.Equal("none", ini.ReadString("System", "CodeKey2", "none"));
            Assert.Null(ini.ReadString("System", "CodeKey2", null));
            Assert.Equal(7, ini.ReadInteger("System", "HasSurvery", 7));
            // Reading alone creates no file.
            Assert.False(File.Exists(IniPath));

            ini.WriteString("System", "CodeKey2", "AB12");
            ini.WriteString("Tokens", "Twitter", "");
            ini.WriteString("System", "HasSurvery", "3");
            ini.WriteString("System", "CodeKey2", "CD34");
            // A new instance has to read the values from disk, so this checks what the writes
            // stored.
            IniConfig other = new IniConfig();
            // Section and key names match whatever their case.
            Assert.Equal("CD34", other.ReadString("system", "codekey2", null));
            Assert.Equal("", other.ReadString("Tokens", "Twitter", null));
            Assert.Equal(3, other.ReadInteger("System", "HasSurvery", 0));
            Assert.Equal("x", other.ReadString("Tokens", "HasSurvery", "x"));
            // A value that is not a number gives the default, 5.
            Assert.Equal(5, other.ReadInteger("System", "CodeKey2", 5));
            // Rewriting CodeKey2 changed its line in place; sections and keys stay in the order
            // they were first written.
            Assert.Equal(new[] { "[System]", "CodeKey2=CD34", "HasSurvery=3", "[Tokens]", "Twitter=" }, File.ReadAllLines(IniPath));
            File.Delete(IniPath);
        }

        [Fact]
        public void WSLogWritesLinesAndExceptions()
        {
            WSLog.WriteString("a line for the log test");
            WSLog.WriteException(new InvalidOperationException("the exception for the log test"));
            string log = Path.Combine(System.Windows.Forms.Application.StartupPath, "Log", "WSLog.txt");
            string text;
            // FileShare.ReadWrite lets the test read the log while the logger may still hold it
            // open.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                text = reader.ReadToEnd();
            Assert.Contains("a line for the log test", text);
            Assert.Contains("Message: the exception for the log test", text);
            Assert.Contains("System.InvalidOperationException", text);
        }

        [Fact]
        public void ThreadExPassesParameterStopsOnFlagAndRaisesThreadEnd()
        {
            object seen = null;
            int loops = 0;
            var started = new ManualResetEvent(false);
            var ended = new ManualResetEvent(false);
            ThreadEx thread = new ThreadEx(delegate(object o)
            {
                seen = ThreadEx.PareObject(o);
                started.Set();
                while (!ThreadEx.ParseThreadEx(o).IsStopThread) { loops++; Thread.Sleep(5); }
            });
            thread.ThreadEnd += delegate { ended.Set(); };
            // The stop flag reads true before the thread is started.
            Assert.True(thread.IsStopThread);
            thread.Start("param");
            Assert.True(started.WaitOne(5000));
            Assert.False(thread.IsStopThread);
            // After this call the loop ends, ThreadEnd fires and the flag reads true again.
            thread.Abort(false);
            Assert.True(ended.WaitOne(5000));
            Assert.Equal("param", seen);
            Assert.True(thread.IsStopThread);
        }
    }
}

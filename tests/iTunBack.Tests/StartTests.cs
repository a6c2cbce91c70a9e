/*
 * Checks the main window's starting page and status, and how its iTunes pop-up callback behaves
 * during and outside a backup. Also checks that a reused MsgForm keeps only its latest buttons,
 * and tests the string helpers for shortening names, picking device skins and comparing device
 * names. The main-window tests reach private members by reflection. backupstatus is static and
 * shared by every window, so the test that changes it puts it back to bsWelcome in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iTunBack.Common.Config;
using iTunBack.Common.Forms;
using iTunBack.Common.UtilityTools;
using iTunBack.UI;
using WUL.Ctrls;
using Xunit;

namespace iTunBack.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsOnTheWelcomePage()
        {
            using (iTunbackMainForm form = new iTunbackMainForm())
            {
                // PagesMgr is private, so it is read by reflection.
                AnimatedPageControl pages = (AnimatedPageControl)typeof(iTunbackMainForm)
                    .GetField("PagesMgr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.IsType<WelComePage>(pages.ActivePage);
                Assert.Equal(BackupStatus.bsWelcome, iTunbackMainForm.backupstatus);
            }
        }

        [Fact]
        public void DuringATrialBackupTheITunesPopUpIsClosedAndOtherwiseLeftAlone()
        {
            // The pop-up here is a file named "iTunes Modal Dialog" under HOME/Music/iTunes;
            // whether it still exists after the callback runs shows whether the callback closed
            // it.
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Music", "iTunes");
            string popUp = Path.Combine(dir, "iTunes Modal Dialog");
            Directory.CreateDirectory(dir);
            // Closing the pop-up is tied to the trial state, so the shared manager must be
            // unregistered.
            Assert.False(RegisterMgr.GetRegisterMgr().Registered);
            using (iTunbackMainForm form = new iTunbackMainForm())
            {
                MethodInfo notify = typeof(iTunbackMainForm).GetMethod("CallbackiTunesModaldialogHandle", BindingFlags.NonPublic | BindingFlags.Instance);
                try
                {
                    File.WriteAllText(popUp, "");
                    iTunbackMainForm.backupstatus = BackupStatus.bsBackingup;
                    // Both calls pass the same arguments, so only backupstatus differs between
                    // them.
                    notify.Invoke(form, new object[] { IntPtr.Zero, IntPtr.Zero, 6, 0 });
                    // During a backup, the pop-up is closed.
                    Assert.False(File.Exists(popUp));

                    File.WriteAllText(popUp, "");
                    iTunbackMainForm.backupstatus = BackupStatus.bsChooseFile;
                    notify.Invoke(form, new object[] { IntPtr.Zero, IntPtr.Zero, 6, 0 });
                    // Outside a backup, the pop-up is left alone.
                    Assert.True(File.Exists(popUp));
                }
                finally
                {
                    iTunbackMainForm.backupstatus = BackupStatus.bsWelcome;
                    File.Delete(popUp);
                }
            }
        }

        [Fact]
        public void AMessageShownAgainHoldsOnlyItsOwnButtons()
        {
            using (MsgForm form = new MsgForm())
            {
                form.InitButton(MessageBoxButtons.YesNo);   // the steps of ShowMsg, twice
                form.InitBtnLocation();
                form.InitButton(MessageBoxButtons.OK);
                form.InitBtnLocation();
                // The second InitButton must remove the Yes and No buttons from the first call,
                // leaving only BtnOk.
                Assert.Equal(new[] { "BtnOk" }, form.Controls.OfType<GButton>().Select(b => b.Name));
            }
        }

        [Fact]
        public void LongNamesAreShortenedInTheMiddle()
        {
            // Traced through: the 26-character name is cut to 19, the last 9 characters "'s
            // iPhone" are kept, and 19 − 9 − 3 = 7 leading characters "My very" come before the
            // "...".
            Assert.Equal("My very...'s iPhone", "My very long name's iPhone".optimizeStr("...", 19, 9));
            // A 10-character name fits within 15, so it comes back unchanged whether it is called
            // as an extension or as a static method.
            Assert.Equal("Tom's iPod", StringUtil.optimizeStr("Tom's iPod", "...", 15, 8));
        }

        [Fact]
        public void DeviceSkinsAreFoundByModelWhateverTheCaseAndFallBackToTheIPhone4()
        {
            // Model lookup ignores case, so both spellings map to the iPod touch 4 skins.
            Assert.Equal(PrjConst.StriPodtouch4LargeSkinName, PrjConst.GetDeviceLargeSkinName("iPod Touch 4"));
            Assert.Equal(PrjConst.StriPodtouch4SmallSkinName, PrjConst.GetDeviceSmallSkinName("ipod touch 4"));
            // An unknown model falls back to the iPhone 4 skin.
            Assert.Equal(PrjConst.StriPhone4GLargeSkinName, PrjConst.GetDeviceLargeSkinName("Unknown Gadget"));
        }

        [Fact]
        public void DeviceNamesCompareWithoutCaseAndAnEmptyPartMatchesNothing()
        {
            Assert.True(PrjUtil.StringContains("iPod shuffle 3", "Shuffle"));
            // An empty part returns false, although string.Contains would return true.
            Assert.False(PrjUtil.StringContains("Podcasts", ""));
            // A null whole string returns false instead of throwing.
            Assert.False(PrjUtil.StringContains(null, "Shuffle"));
            Assert.True(PrjUtil.StringEquals("iPhone 4", "IPHONE 4"));
        }
    }
}

/*
 * Tests the RegisterMgr singleton's trial-copy counter and its RegisterChanged event, the
 * registration check that runs before a backup, and LinkMgr's settings read from the program's INI
 * file. Every test works on the one shared manager, and the tests that spend copies give them back
 * with SaveGrace, so counts carry from one test to the next. The assembly-level attribute turns
 * off parallel runs for the whole assembly, which keeps tests that share this singleton, the INI
 * file and the registry from overlapping.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using iTunBack.Common.Config;
using iTunBack.UI;
using MiroLio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iTunBack.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void TrialCopiesAreTakenOneByOneAndGraceAddsToThem()
        {
            RegisterMgr mgr = RegisterMgr.GetRegisterMgr();
            List<RegisterType> raised = new List<RegisterType>();
            // Records each RegisterType in the order it is raised, so the asserts can check both
            // which events fired and how many.
            RegisterEventHandle handler = delegate(object sender, RegisterEventArgs e) { raised.Add(e.RegisterType); };
            mgr.RegisterChanged += handler;
            try
            {
                int before = mgr.TimesLeft;
                mgr.SaveGrace(2);
                Assert.Equal(before + 2, mgr.TimesLeft);
                // Granting grace raises exactly one event, with RegisterType.None.
                Assert.Equal(new[] { RegisterType.None }, raised.ToArray());
                mgr.Save();
                // For example, with before = 5, SaveGrace(2) gives 7 and one Save takes it to 6,
                // which is before + 1.
                Assert.Equal(before + 1, mgr.TimesLeft);
                raised.Clear();
                while (mgr.TimesLeft > 0) mgr.Save();
                // Draining the copies to zero raises TrialDue exactly once, and the saves on the
                // way down raise nothing else.
                Assert.Equal(new[] { RegisterType.TrialDue }, raised.ToArray());
                mgr.Save();
                // A Save at zero keeps TimesLeft at 0 instead of making it negative.
                Assert.Equal(0, mgr.TimesLeft);
                // The count was drained to 0, so adding before puts it back where the test began.
                mgr.SaveGrace(before);
                Assert.False(mgr.Registered);
            }
            finally
            {
                // Unsubscribing in finally stops this list from collecting events that later tests
                // raise on the shared singleton.
                mgr.RegisterChanged -= handler;
            }
        }

        [Fact]
        public void ARegistrationIsRefusedWithoutAnyEvent()
        {
            RegisterMgr mgr = RegisterMgr.GetRegisterMgr();
            bool raised = false;
            RegisterEventHandle handler = delegate { raised = true; };
            mgr.RegisterChanged += handler;
            // A call with an empty second argument returns false, and the asserts below show it
            // leaves Registered false and Email empty and raises no event.
            Assert.False(mgr.DoRegistration("someone@example.com", string.Empty, "ABCD-1234-EFGH-5678"));
            mgr.RegisterChanged -= handler;
            Assert.False(raised);
            Assert.False(mgr.Registered);
            Assert.Equal(string.Empty, mgr.Email);
        }

        [Fact]
        public void TheBackupCheckLetsATrialWithCopiesLeftThroughAndStopsOneWithout()
        {
            RegisterMgr mgr = RegisterMgr.GetRegisterMgr();
            int before = mgr.TimesLeft;
            // Precondition: the shared manager must still have trial copies left when this test
            // starts.
            Assert.True(before > 0);
            // With copies left, the check passes.
            Assert.True(RegisterForm.DoRegisterFormCheck(null));
            while (mgr.TimesLeft > 0) mgr.Save();
            bool registerFormShown = false;
            // With no copies left, the check shows a RegisterForm and does not return while that
            // form is open. This WinForms timer ticks on the test thread's message loop every 200
            // ms, closes the form and stops itself, so the call can return.
            Timer closer = new Timer();
            closer.Interval = 200;
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is RegisterForm) { registerFormShown = true; form.Close(); closer.Stop(); return; }
                }
            };
            closer.Start();
            // Closing the form without registering makes the check return false.
            Assert.False(RegisterForm.DoRegisterFormCheck(null));
            Assert.True(registerFormShown);
            mgr.SaveGrace(before);
        }

        [Fact]
        public void LinksComeFromTheSettingsOrTheirDefaults()
        {
            // LinkMgr and IniConfig use the INI file beside the executable; deleting it makes
            // every value fall back to its default.
            string ini = Path.ChangeExtension(Application.ExecutablePath, ".ini");
            File.Delete(ini);
            Assert.Equal(PrjConst.ContactUsURL, new LinkMgr().ContactPage);
            Assert.StartsWith("http", new LinkMgr().OrderPage);
            // Each write goes through a new IniConfig, and the LinkMgr built after the writes sees
            // them.
            new IniConfig().WriteString("HTTP", "OrderURL", "http://127.0.0.1/order");
            new IniConfig().WriteString("System", "AutoUpdate", "0");
            LinkMgr links = new LinkMgr();
            Assert.Equal("http://127.0.0.1/order", links.OrderPage);
            // An AutoUpdate value of "0" reads as off.
            Assert.False(links.AutoUpdate);
            File.Delete(ini);
            // With the file gone again, AutoUpdate defaults to on.
            Assert.True(new LinkMgr().AutoUpdate);
        }
    }
}

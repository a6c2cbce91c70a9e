using System.Reflection;
using iTunBack.Common.Config;
using iTunBack.Common.Forms;
using iTunBack.Common.UtilityTools;
using iTunBack.UI;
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
                AnimatedPageControl pages = (AnimatedPageControl)typeof(iTunbackMainForm)
                    .GetField("PagesMgr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.IsType<WelComePage>(pages.ActivePage);
                Assert.Equal(BackupStatus.bsWelcome, iTunbackMainForm.backupstatus);
            }
        }

        [Fact]
        public void LongNamesAreShortenedInTheMiddle()
        {
            Assert.Equal("My very...'s iPhone", "My very long name's iPhone".optimizeStr("...", 19, 9));
            Assert.Equal("Tom's iPod", StringUtil.optimizeStr("Tom's iPod", "...", 15, 8));
        }

        [Fact]
        public void DeviceSkinsAreFoundByModelWhateverTheCaseAndFallBackToTheIPhone4()
        {
            Assert.Equal(PrjConst.StriPodtouch4LargeSkinName, PrjConst.GetDeviceLargeSkinName("iPod Touch 4"));
            Assert.Equal(PrjConst.StriPodtouch4SmallSkinName, PrjConst.GetDeviceSmallSkinName("ipod touch 4"));
            Assert.Equal(PrjConst.StriPhone4GLargeSkinName, PrjConst.GetDeviceLargeSkinName("Unknown Gadget"));
        }

        [Fact]
        public void DeviceNamesCompareWithoutCaseAndAnEmptyPartMatchesNothing()
        {
            Assert.True(PrjUtil.StringContains("iPod shuffle 3", "Shuffle"));
            Assert.False(PrjUtil.StringContains("Podcasts", ""));
            Assert.False(PrjUtil.StringContains(null, "Shuffle"));
            Assert.True(PrjUtil.StringEquals("iPhone 4", "IPHONE 4"));
        }
    }
}

/*
 * Calls private text and formatting methods of Form1 by name through FormDriver on the window's
 * thread, and checks which health icon the window picks for several enclosures.
 */
using System.Windows.Forms;
using Xunit;

namespace ObveVik.Tests
{
    /// <summary>
    /// The rules that the details rest on: status and capacity texts, and the health icon.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void StatusTexts_NameTheKnownCodesAndNumberTheRest()
        {
            // These methods need no controller, so an empty window will do.
            using (var app = new FormDriver(null))
            {
                Assert.Equal("Free", app.On(() => app.Call("GetHDStatusString", 1)));
                Assert.Equal("Unknown 32", app.On(() => app.Call("GetHDStatusString", 32)));
                // Code 4 names the set Offline and ignores the percent; code 10 shows the rebuild
                // percent.
                Assert.Equal("Offline", app.On(() => app.Call("GetLDStatusString", 4, 50)));
                Assert.Equal("Rebuilding (42%)", app.On(() => app.Call("GetLDStatusString", 10, 42)));
                Assert.Equal("Unknown 3", app.On(() => app.Call("GetLDStatusString", 3, 0)));
                Assert.Equal("Unknown 5", app.On(() => app.Call("GetRaidModeString", 5)));
            }
        }

        [Fact]
        public void Capacity_IsInDecimalUnits()
        {
            using (var app = new FormDriver(null))
            {
                // Zero bytes is shown without decimals.
                Assert.Equal("0 B", app.On(() => app.Call("BytesToString", 0L)));
                // 1500000000 bytes divided by 1000 three times give 1.50 GB.
                Assert.Equal("1.50 GB", app.On(() => app.Call("BytesToString", 1500000000L)));
            }
        }

        // The placeholder icons are blank; their sizes tell them apart: 64 OK, 63 warning, 62 error.
        [Theory]
        [InlineData("controller\ndisk 1 1 1000\ndisk 2 2 1000\nraid 0 1 1,2 Mirror\n", 64)]
        [InlineData(JobTests.Degraded, 63)]
        [InlineData("controller\ndisk 1 1 1000\ndisk 2 2 1000\nraid 0 0 1,3 Fast\n", 62)]
        [InlineData("controller\ndisk 1 1 1000\nraid 0 0 1,3 Fast\nraid 1 1 1,2 Lost\n", 62)]
        [InlineData(null, 62)]
        public void HealthIcon_FollowsTheWorstSet(string enclosure, int iconSize)
        {
            // A complete mirror is OK, a degraded one a warning, and a stripe without disk 3, or
            // no controller at all, an error. In the last case an error set beside a degraded one
            // still gives an error.
            using (var app = new FormDriver(enclosure))
            {
                Assert.Equal(iconSize, app.On(() => ((PictureBox)app.Find("statusImage")).Image.Width));
            }
        }
    }
}

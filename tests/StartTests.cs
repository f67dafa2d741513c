/*
 * Starts the window after placing a skin file and saving it as the chosen style, then checks the
 * station list's display text, the skin menu's entries and which entry is checked.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void TheWindowListsTheStationsByTitleAndTheSkinsWithTheSavedOneChecked()
        {
            Window.WriteSkin("Blue.ssk");
            Window.SaveStyle("Blue.ssk");
            using (var window = new Window())
            {
                var stations = window.Get<ComboBox>("stationComboBox");
                Assert.Equal(new[] { "MUSIC | PERÚ", "MUSIC | PERÚ<12>", "MUSIC | PERÚ<11>", "MUSIC | PERÚ<15>" }, window.Run(() => stations.Items.Cast<object>().Select(stations.GetItemText).ToArray()));
                var skins = window.Get<ToolStripMenuItem>("skinMenuItem").DropDownItems.Cast<ToolStripMenuItem>();
                // The names are sorted first, because the menu's own order is not part of the
                // check.
                Assert.Equal(new[] { "Blue.ssk", "DMSkin-New.ssk" }, skins.Select(item => item.Text).OrderBy(text => text));
                Assert.Equal("Blue.ssk", window.CheckedSkin);
            }
        }
    }
}

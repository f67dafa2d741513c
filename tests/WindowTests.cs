/*
 * Checks the window's own features on fresh windows started over prepared history, registry and
 * skin files. It covers loading and clearing the history, choosing a skin and falling back from an
 * unknown one, hiding to the tray and back, the registry value helpers and the string hash.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DMSoft;
using Xunit;

namespace Tests
{
    public class WindowTests
    {
        [Fact]
        public void TheHistoryFillsTheGridAtStartAndSkipsALineWithTooFewFields()
        {
            // Each line holds artist, title and time separated by tabs; line i falls on day i +
            // 10, so the twelfth falls on day 22.
            Window.WriteHistory(Enumerable.Range(1, 12).Select(i => "Artist " + i + "\tTitle " + i + "\t2026-12-" + (i + 10) + " 10:00:00").ToArray());
            using (var window = new Window())
            {
                var grid = window.Get<DataGridView>("historyGrid");
                Assert.Equal(12, window.Rows);
                Assert.Equal(new object[] { "Artist 12", "Title 12", new DateTime(2026, 12, 22, 10, 0, 0) }, window.Run(() => grid.Rows[11].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value).ToArray()));
                // After loading, the grid is scrolled so that its last row, index 11, is the first
                // one shown.
                Assert.Equal(11, window.Run(() => grid.FirstDisplayedScrollingRowIndex));
            }
            // The middle line uses a dash and no tabs, so it has too few fields, and only the
            // first and third lines become rows.
            Window.WriteHistory("Artist 1\tTitle 1\t2026-12-11 10:00:00", "Artist 2 - Title 2", "Artist 3\tTitle 3\t2026-12-13 10:00:00");
            using (var window = new Window())
            {
                Assert.Equal(new object[] { "Artist 1", "Artist 3" }, window.Run(() => window.Get<DataGridView>("historyGrid").Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value).ToArray()));
            }
        }

        [Fact]
        public void ClearHistoryEmptiesTheGridAndTheFile()
        {
            Window.WriteHistory("Artist 1\tTitle 1\t2026-12-11 10:00:00");
            using (var window = new Window())
            {
                window.Run(() => window.Get<ToolStripMenuItem>("clearHistoryMenuItem").PerformClick());
                Assert.Equal(0, window.Rows);
                Assert.Equal("", File.ReadAllText(Path.Combine(Window.Folder, "history.ini")));
                window.Run(() => window.Get<DataGridView>("historyGrid").Rows.Add("Artist 2", "Title 2", DateTime.Now));
                // This item empties the grid, and only the grid is checked after it.
                window.Run(() => window.Get<ToolStripMenuItem>("clearHistoryGridMenuItem").PerformClick());
                Assert.Equal(0, window.Rows);
            }
        }

        [Fact]
        public void AChosenSkinIsSavedHandedOnAndCheckedAndAnUnknownOneFallsBack()
        {
            Window.WriteSkin("Blue.ssk");
            Window.SaveStyle("DMSkin-New.ssk");
            using (var window = new Window())
            {
                var skins = window.Get<ToolStripMenuItem>("skinMenuItem").DropDownItems.Cast<ToolStripItem>();
                window.Run(() => skins.Single(item => item.Text == "Blue.ssk").PerformClick());
                // The click stores the name under the style value, gives the skin component its
                // relative path and moves the check mark.
                Assert.Equal("Blue.ssk", window.Form.GetValue("style"));
                Assert.Equal("styles/Blue.ssk", window.Get<SkinCrafter>("skinCrafter").SkinFile);
                Assert.Equal("Blue.ssk", window.CheckedSkin);
            }
            // With a saved name that no skin file has, the check falls back to DMSkin-New.ssk.
            Window.SaveStyle("notes.txt");
            using (var window = new Window())
            {
                Assert.Equal("DMSkin-New.ssk", window.CheckedSkin);
            }
        }

        [Fact]
        public void TheTrayHidesTheWindowAndShowsItAgain()
        {
            using (var window = new Window())
            {
                var item = window.Get<ToolStripMenuItem>("minimizeMenuItem");
                Assert.Equal("Minimize to Tray", window.Run(() => item.Text));
                window.Run(() => item.PerformClick());
                Assert.False(window.Run(() => window.Form.Visible));
                Assert.Equal("Maximize", window.Run(() => item.Text));
                // The double-click handler is called directly, with a null sender.
                window.Call("TrayIcon_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.True(window.Run(() => window.Form.Visible));
                Assert.Equal("Minimize to Tray", window.Run(() => item.Text));
            }
        }

        [Fact]
        public void GetValueReadsWhatSetValueWroteWhetherOrNotTheKeyWasThere()
        {
            // Removing the key first shows SetValue creating it, and GetValue returning an empty
            // string for a name never written.
            Window.SaveStyle(null);
            using (var window = new Window())
            {
                window.Form.SetValue("volume", "40");
                window.Form.SetValue("station", "2");
                Assert.Equal(new[] { "40", "2", "" }, new[] { "volume", "station", "never" }.Select(window.Form.GetValue));
            }
        }

        [Fact]
        public void HashStringGivesTheLowerCaseHexOfTheMd5()
        {
            // An MD5 digest is 16 bytes, so the expected text is 32 lower-case hex characters.
            using (var window = new Window())
            {
                // Each byte of this digest is two hex digits long.
                Assert.Equal("e7ecf619fe703bf11272f4b754581a20", window.Form.HashString("Sample Stream Station 5"));
            }
        }
    }
}

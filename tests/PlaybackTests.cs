/*
 * Plays stations started on local ports through the window, then checks labels, buttons, the
 * history grid and file, and the reconnect timer. A title is split at " - " into the title label
 * and the artist label, and a new title adds one history row. Tests that count rows first empty
 * history.ini so that the count starts from zero.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Un4seen.Bass;
using Xunit;

namespace Tests
{
    /// <summary>Against station stand-ins on this machine, at the addresses of the window's list.</summary>
    public class PlaybackTests
    {
        private const string Cusco = "Los Andinos - Cielo de Cusco";
        private const string Lima = "Maria Quispe - Lluvia en Lima";

        [Fact]
        public void ChoosingAStationConnectsShowsItsTitleAndRecordsIt()
        {
            // An empty history file leaves the grid without rows, so the single row counted below
            // belongs to this title.
            Window.WriteHistory();
            using (var window = new Window())
            {
                window.Station(8954, 60, "Banda Rimac - Noche Criolla");
                // The list's second entry is expected to reach the station on port 8954.
                window.Run(() => window.Get<ComboBox>("stationComboBox").SelectedIndex = 1);
                Assert.Equal("Noche Criolla", window.Text("titleLabel"));
                Assert.EndsWith("Banda Rimac", window.Text("artistLabel"));
                Assert.Equal(1, window.Rows);
                // Only the part up to the separator is matched, since the time after it varies.
                Window.Until(() => Window.Holding(Window.Folder + Window.Logged("historyLogPath"), "Banda Rimac - Noche Criolla Aired at : "));
            }
        }

        [Fact]
        public void PlayPlaysTheStationShownAndPauseStopsIt()
        {
            using (var window = new Window())
            {
                window.Station(8950, 60, Cusco);
                window.Play();
                Assert.Equal("Cielo de Cusco", window.Text("titleLabel"));
                Assert.Equal("Pause", window.Text("playButton"));
                Assert.Equal("Pause", window.Run(() => window.Get<ToolStripMenuItem>("playMenuItem").Text));
                window.Play();
                Assert.Equal("Play", window.Text("playButton"));
                Assert.Equal("Play", window.Run(() => window.Get<ToolStripMenuItem>("playMenuItem").Text));
                // Once the stream is freed, BASS has no channel info for the old handle and
                // returns null.
                Assert.Null(Bass.BASS_ChannelGetInfo(window.Get<int>("stream")));
            }
        }

        [Fact]
        public void ANewTitleChangesTheLabelsAndAddsOneRowTheSameTitleAgainNone()
        {
            Window.WriteHistory();
            using (var window = new Window())
            {
                // Titles change every 4 seconds, first one and then the second three times, so the
                // second stays current for about 12 seconds.
                window.Station(8950, 4, Cusco, Lima, Lima, Lima);
                window.Play();
                Window.Until(() => window.Text("titleLabel") == "Lluvia en Lima");
                Assert.EndsWith("Maria Quispe", window.Text("artistLabel"));
                Window.Until(() => window.Rows == 2);
                Window.Until(() => window.Run(() => window.Get<NotifyIcon>("trayIcon").BalloonTipText) == Lima);
                // The same title comes in each metadata block, and again from the station's list.
                Thread.Sleep(5000);
                // Five seconds spans at least one 4-second change to the same title, and that
                // change must add no row.
                Assert.Equal(2, window.Rows);
            }
        }

        [Fact]
        public void WhileATrackPlaysTheArtistLabelShowsItsTime()
        {
            using (var window = new Window())
            {
                window.Station(8950, 60, Cusco);
                window.Play();
                // The label must show an elapsed time of one to nine seconds before the channel
                // name; at zero it does not match yet.
                Window.Until(() => Regex.IsMatch(window.Text("artistLabel"), "^00:0[1-9] - Channel: Los Andinos$"));
            }
        }

        [Fact]
        public void WhenTheStationStopsSendingThePlayerConnectsAgainOnceItIsBack()
        {
            using (var window = new Window())
            {
                var station = window.Station(8950, 60, Cusco);
                window.Play();
                var reconnect = window.Get<System.Timers.Timer>("reconnectTimer");
                int first = window.Get<int>("stream");
                // The handler takes handle, channel, data and user as a BASS sync passes them.
                // Data 0 reports a stall and 1 its end, so this pair leaves the timer off.
                window.Call("OnStallSync", 0, first, 0, IntPtr.Zero);
                window.Call("OnStallSync", 0, first, 1, IntPtr.Zero);
                Assert.False(reconnect.Enabled);
                station.Stop();
                Window.Until(() => reconnect.Enabled);
                station.Start();
                // Reconnection shows as a new stream handle whose download position has moved past
                // zero.
                Window.Until(() => window.Get<int>("stream") != first && Bass.BASS_StreamGetFilePosition(window.Get<int>("stream"), BASSStreamFilePosition.BASS_FILEPOS_DOWNLOAD) > 0);
                window.Call("OnStallSync", 0, window.Get<int>("stream"), 0, IntPtr.Zero);
                // A stall on the new stream, followed by a click that pauses as in the test above,
                // must leave the timer disabled.
                window.Play();
                Assert.False(reconnect.Enabled);
            }
        }

        [Fact]
        public void ChoosingAStationThatIsNotThereLeavesTheWindowWorking()
        {
            Window.WriteHistory();
            using (var window = new Window())
            {
                window.Run(() => window.Get<ComboBox>("stationComboBox").SelectedIndex = 3);
                // Nothing is started at the fourth entry's address, so no stream handle is kept
                // and the window stays as it began.
                Assert.Equal(0, window.Get<int>("stream"));
                Assert.Equal("Play", window.Text("playButton"));
                Assert.Equal("", window.Text("titleLabel"));
                Assert.Equal(0, window.Rows);
            }
        }
    }
}

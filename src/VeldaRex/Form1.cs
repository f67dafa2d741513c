/*
 * Plays internet radio streams through BASS in a window that shows artist and title from stream
 * metadata, a history grid loaded from history.ini, and a selectable spectrum or waveform visual.
 * StartPlayback opens the chosen URL, waits for buffering, reads the initial tags and registers a
 * metadata sync and a stall sync. Those callbacks then run UpdateTrackInfo and Reconnect on
 * background threads. The UI thread, timer threads and BASS callbacks share the stream handle, the
 * sync handles and the last artist and title. playLock serialises creating and freeing the stream,
 * and SetControlProperty and AddHistoryRow move updates onto the UI thread. InitializeBass must
 * run before any stream is created.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Security.Cryptography;
using DMSoft;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Timers;
using System.Web;
using System.Text;
using Un4seen.Bass;

namespace VeldaRex
{
	/// <summary>
	/// Main window; its fields hold both the controls and the playback state that the UI thread,
	/// timer threads and BASS callbacks read and write.
	/// </summary>
	public class Form1 : Form
	{
		/// <summary>
		/// Delegates for re-entering AddHistoryRow and SetControlProperty on the UI thread through
		/// Invoke, and for starting UpdateTrackInfo and Reconnect on a thread-pool thread through
		/// BeginInvoke.
		/// </summary>
		private delegate void AddHistoryRowHandler(string artist, string title, DateTime dt);
		private delegate void SetControlPropertyHandler(Control control, string propertyName, object propertyValue);
		private delegate void TrackChangedHandler(int channel, double delay);
		private delegate void ReconnectHandler();

		private ComboBox stationComboBox;
		private SkinCrafter skinCrafter;
		private Button playButton;
		private ColorTrackBar volumeTrackBar;
		/// <summary>
		/// InitializeBass copies this to unmanaged memory and passes it to BASS as the network
		/// agent setting.
		/// </summary>
		private string userAgent = "";
		private DataGridView historyGrid;
		private Panel topPanel;
		private PictureBox logoPictureBox;

		/// <summary>
		/// Pointer to the ANSI copy of userAgent, allocated in InitializeBass and released with
		/// FreeHGlobal only in ConfirmExit, just before the process exits.
		/// </summary>
		[System.Runtime.CompilerServices.FixedAddressValueType]
		public IntPtr _myUserAgentPtr;
		private DataGridViewTextBoxColumn artistColumn;
		private DataGridViewTextBoxColumn titleColumn;
		private DataGridViewTextBoxColumn dateTimeColumn;

		private System.Windows.Forms.Timer visualTimer;
		private Un4seen.Bass.Misc.Visuals visuals = new Un4seen.Bass.Misc.Visuals();
		/// <summary>
		/// Selects one of the 14 cases in DrawVisual (0 to 13); it starts at 12, and clicks on
		/// visualControl step it with wrap-around.
		/// </summary>
		private int visualMode = 12;

		private DoubleBufferControl visualControl;
		private string streamUrl = "";
		private Label titleLabel;
		private Label artistLabel;
		private NotifyIcon trayIcon;
		private Un4seen.Bass.AddOn.Tags.TAG_INFO tagInfo;
		private ContextMenuStrip trayMenu;
		private ToolStripMenuItem playMenuItem;
		private ToolStripMenuItem minimizeMenuItem;
		private ToolStripMenuItem exitMenuItem;

		/// <summary>
		/// BASS handle of the current URL stream, or 0 when creation failed; StartPlayback and
		/// Reconnect replace it, and StopPlayback frees it.
		/// </summary>
		private int stream = 0;
		/// <summary>
		/// The callback delegates are kept in fields so the garbage collector cannot reclaim them
		/// while BASS still holds them as sync procedures.
		/// </summary>
		private Un4seen.Bass.SYNCPROC metaSync;
		private Un4seen.Bass.SYNCPROC stallSync;
		/// <summary>
		/// Decode position plus the still-buffered bytes converted to decoded bytes; GetBufferDelay
		/// writes it.
		/// </summary>
		private long bufferedPosition = 0;

		/// <summary>
		/// Bitrate in kbit/s taken from the tags in StartPlayback; 0 makes GetBitrate estimate it
		/// from positions instead.
		/// </summary>
		private int bitrate = 0;
		/// <summary>
		/// lastTitle and lastArtist hold the last tag pair seen. New metadata equal to them is
		/// dropped, and an empty lastArtist stops the elapsed-time display.
		/// </summary>
		private string lastTitle = "";
		private string lastArtist = "";
		private bool isPlaying = false;
		/// <summary>
		/// ElapsedTimer_Elapsed measures from this; it is reset on start, on each track change and
		/// after a successful reconnect.
		/// </summary>
		private DateTime trackStartTime = DateTime.Now;
		private int metaSyncHandle;
		private int stallSyncHandle;
		private ContextMenuStrip historyMenu;
		private ToolStripMenuItem clearHistoryGridMenuItem;

		/// <summary>
		/// Static, so every Form1 instance shares it; it keeps StartPlayback, StopPlayback and
		/// Reconnect from freeing and creating the stream at the same time.
		/// </summary>
		private static readonly Object playLock = new Object();

		private ToolStripMenuItem clearHistoryMenuItem;
		private ToolStripMenuItem skinMenuItem;

		/// <summary>
		/// A one-shot timer armed by a stall; having no synchronizing object, its Elapsed event
		/// runs on a thread-pool thread.
		/// </summary>
		private System.Timers.Timer reconnectTimer = new System.Timers.Timer();
		/// <summary>
		/// Starts at -1, so the first change of the combo box selection is never mistaken for the
		/// station already chosen.
		/// </summary>
		private int selectedStationIndex = -1;
		private bool isWindowVisible = true;
		private string skinName;
		/// <summary>
		/// Folder of the executable, used for history.ini and for listing the styles folder;
		/// Form1_Load falls back to the working directory if it does not exist.
		/// </summary>
		public string CurrentDirectory = Path.GetDirectoryName(Application.ExecutablePath);

		/// <summary>
		/// Ticks once per second on a thread-pool thread while a track plays, to rewrite
		/// artistLabel with the elapsed time.
		/// </summary>
		private System.Timers.Timer elapsedTimer = new System.Timers.Timer();

		/// <summary>
		/// One ToolTip per key string, created on first request by GetControlToolTip and reused
		/// afterwards.
		/// </summary>
		private readonly Dictionary<String, ToolTip> toolTips = new Dictionary<string, ToolTip>();
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds the controls, sets the icons, picks the skin file and wires both timers without
		/// starting them.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
			this.Icon = VeldaRex.Properties.Resources.VeldaRex;
			this.trayIcon.Icon = VeldaRex.Properties.Resources.VeldaRex;

			// GetValue returns an empty string when the registry key or value is missing, so a
			// first run falls back to the default skin.
			skinName = GetValue("style");
			if (skinName == "" || !skinName.Contains(".ssk"))
				skinName = "DMSkin-New.ssk";
			skinCrafter = new SkinCrafter();
			skinCrafter.SkinFile = "styles/" + skinName;

			reconnectTimer.Elapsed += ReconnectTimer_Elapsed;
			// A stall arms only one retry; after a failed connect, Reconnect restarts the timer
			// itself.
			reconnectTimer.AutoReset = false;
			reconnectTimer.Interval = 6000;

			elapsedTimer.Elapsed += ElapsedTimer_Elapsed;
			// Repeats every 1000 ms until StartPlayback or StopPlayback stops it.
			elapsedTimer.AutoReset = true;
			elapsedTimer.Interval = 1000D;
		}

		/// <summary>
		/// Initialises BASS before anything can play, fills the station list, loads the saved
		/// history and builds the skin menu from the .ssk files found.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			InitializeBass();
			this.MouseWheel += Form1_MouseWheel;

			if (!Directory.Exists(CurrentDirectory))
				CurrentDirectory = Directory.GetCurrentDirectory();
			List<WelviniaStations> stations = new List<WelviniaStations> {
				new WelviniaStations("MUSIC | PERÚ", "http://stream.example:8950/;"),
				new WelviniaStations("MUSIC | PERÚ<12>", "http://stream.example:8954/;"),
				new WelviniaStations("MUSIC | PERÚ<11>", "http://stream.example:8955/;"),
				new WelviniaStations("MUSIC | PERÚ<15>", "http://stream.example:8959/;")
            };
			// DisplayMember Title and ValueMember Url are set in InitializeComponent, so
			// SelectedValue yields the station URL as a string.
			stationComboBox.DataSource = stations;

			// The first station and its URL are set before the handler is attached, so loading the
			// form does not start playback; the Play button later plays that URL.
			stationComboBox.SelectedIndex = 0;
			streamUrl = (string)stationComboBox.SelectedValue;
			stationComboBox.SelectedIndexChanged += new EventHandler(StationComboBox_SelectedIndexChanged);

			LoadHistory();

			if (Directory.Exists(CurrentDirectory + "/styles/"))
			{
				// Each file name becomes a menu item, and the one equal to the saved skin name is
				// checked. SkinMenuItem_DropDownItemClicked later loads a skin by that same item
				// text.
				var skinFiles = Directory.GetFiles(CurrentDirectory + "/styles/", "*.ssk");
				var skinItems = new ToolStripMenuItem[skinFiles.Length];
				for (int i = 0; i < skinFiles.Length; i++)
				{
					var item = new ToolStripMenuItem(Path.GetFileName(skinFiles[i]));
					if (skinName == Path.GetFileName(skinFiles[i]))
					{
						item.Checked = true;
					}
					skinItems[i] = item;
				}
				skinMenuItem.DropDownItems.AddRange(skinItems);
			}

			// The second argument is only the key under which the ToolTip is cached in toolTips.
			SetToolTip(logoPictureBox, "lEGF4lemhwBEcltXJ4", "Sample Stream Station");
		}

		/// <summary>
		/// Sets the network options, then opens the default output device. If the device fails to
		/// open, a message is shown and later stream creation returns 0, so StartPlayback stops at
		/// once.
		/// </summary>
		private void InitializeBass()
		{
			_myUserAgentPtr = Marshal.StringToHGlobalAnsi(userAgent);
			Un4seen.Bass.BassNet.Registration("YOUR_EMAIL", "YOUR_REGISTRATION_KEY");

			// The high word of the loaded BASS version is compared with a fixed value; a mismatch
			// only shows a warning and setup continues.
			if (Un4seen.Bass.Utils.HighWord(Un4seen.Bass.Bass.BASS_GetVersion()) != 516)
			{
				MessageBox.Show(this, "An incorrect version of BASS.DLL was loaded");
			}

			// These network settings are applied before BASS_Init: the agent string pointer, a
			// pre-buffer setting of 0 and playlist processing set to 1.
			Un4seen.Bass.Bass.BASS_SetConfigPtr(Un4seen.Bass.BASSConfig.BASS_CONFIG_NET_AGENT, _myUserAgentPtr);
			Un4seen.Bass.Bass.BASS_SetConfig(Un4seen.Bass.BASSConfig.BASS_CONFIG_NET_PREBUF, 0);
			Un4seen.Bass.Bass.BASS_SetConfig(Un4seen.Bass.BASSConfig.BASS_CONFIG_NET_PLAYLIST, 1);

			// Device -1 is the default output at 44100 Hz, with this form's handle as the window.
			// The WMA pre-buffer option is set only after a successful init, and if it fails, the
			// error name goes to the console alone.
			if (Un4seen.Bass.Bass.BASS_Init(-1, 44100, Un4seen.Bass.BASSInit.BASS_DEVICE_DEFAULT, this.Handle))
			{
				if (!Un4seen.Bass.Bass.BASS_SetConfig(Un4seen.Bass.BASSConfig.BASS_CONFIG_WMA_PREBUF, 0))
				{
					Console.WriteLine("Error activated : " + Enum.GetName(typeof(Un4seen.Bass.BASSError), Un4seen.Bass.Bass.BASS_ErrorGetCode()));
				}
			}
			else
			{
				MessageBox.Show(this, "Problem to init device sound");
				return;
			}
		}

		/// <summary>
		/// Takes 0 to 1, which is the trackbar's 0 to 100 divided by 100. It sets the attribute and
		/// then starts a zero-length slide to the same value.
		/// </summary>
		public void ChangeVolume(float volume)
		{
			Un4seen.Bass.Bass.BASS_ChannelSetAttribute(stream, Un4seen.Bass.BASSAttribute.BASS_ATTRIB_VOL, volume);
			Un4seen.Bass.Bass.BASS_ChannelSlideAttribute(stream, Un4seen.Bass.BASSAttribute.BASS_ATTRIB_VOL, volume, 0);
		}

		/// <summary>
		/// Estimates how many seconds pass before newly arrived metadata is heard. Downloaded minus
		/// read file position is compressed data still waiting; times 8 over the bitrate gives
		/// seconds. For example, 32000 bytes at 128000 bit/s is 2 s. That time becomes decoded
		/// bytes and is added to the decode position, then the playback position is subtracted and
		/// the rest is turned back into seconds.
		/// </summary>
		private double GetBufferDelay()
		{
			long buffered = Un4seen.Bass.Bass.BASS_StreamGetFilePosition(stream, Un4seen.Bass.BASSStreamFilePosition.BASS_FILEPOS_DOWNLOAD) - Un4seen.Bass.Bass.BASS_StreamGetFilePosition(stream, Un4seen.Bass.BASSStreamFilePosition.BASS_FILEPOS_CURRENT);
			buffered = Un4seen.Bass.Bass.BASS_ChannelSeconds2Bytes(stream, (buffered * 8d) / GetBitrate());
			bufferedPosition = Un4seen.Bass.Bass.BASS_ChannelGetPosition(stream, Un4seen.Bass.BASSMode.BASS_POS_DECODE) + buffered;
			long delayBytes = bufferedPosition - Un4seen.Bass.Bass.BASS_ChannelGetPosition(stream, Un4seen.Bass.BASSMode.BASS_POS_BYTE);
			return Un4seen.Bass.Bass.BASS_ChannelBytes2Seconds(stream, delayBytes);
		}

		/// <summary>
		/// Runs on a BASS thread when new stream metadata arrives. It measures the delay at once,
		/// then starts UpdateTrackInfo on a thread-pool thread so its sleeping does not hold up the
		/// callback.
		/// </summary>
		private void OnMetaSync(int handle, int channel, int data, IntPtr user)
		{
			var handler = new TrackChangedHandler(UpdateTrackInfo);
			handler.BeginInvoke(channel, GetBufferDelay(), null, null);
		}

		private int GetBitrate()
		{
			// A nonzero bitrate comes from the stream tags in kbit/s and is scaled by 1000 here,
			// so 128 becomes 128000 bit/s.
			if (bitrate > 0) return bitrate * 1000;

			// Otherwise estimates from compressed bytes read over seconds decoded; for example,
			// 160000 bytes over 10 s gives 160000 * 8 / 10 = 128000 bit/s. Any result of 1 or less
			// falls back to 128000.
			long filePosition = Un4seen.Bass.Bass.BASS_StreamGetFilePosition(stream, Un4seen.Bass.BASSStreamFilePosition.BASS_FILEPOS_CURRENT);
			long bytePosition = Un4seen.Bass.Bass.BASS_ChannelGetPosition(stream, Un4seen.Bass.BASSMode.BASS_POS_DECODE);
			int calculated = (int)((filePosition * 8) / Un4seen.Bass.Bass.BASS_ChannelBytes2Seconds(stream, bytePosition));

			if (calculated > 1) return calculated;

			return 128000;
		}

		/// <summary>
		/// Runs on a thread-pool thread, so every UI change goes through SetControlProperty or
		/// AddHistoryRow, and tagInfo is shared with StartPlayback. If the metadata cannot be
		/// parsed, or it repeats the last artist and title, the method returns without waiting.
		/// </summary>
		private void UpdateTrackInfo(int channel, double delay)
		{
			if (tagInfo.UpdateFromMETA(Un4seen.Bass.Bass.BASS_ChannelGetTags(channel, Un4seen.Bass.BASSTag.BASS_TAG_META), false, true))
			{
				if (lastTitle == tagInfo.title && lastArtist == tagInfo.artist)
					return;

				// These are updated before the wait, so the same metadata arriving again during
				// the sleep counts as a duplicate.
				lastTitle = tagInfo.title;
				lastArtist = tagInfo.artist;
				// Waits until 3 seconds before the new song is audible, then the last 3 seconds,
				// and records that moment as its start, when the labels change.
				double wait = delay;
				// For example, a delay of 10.5 s sleeps 7.5 s and then 3 s; a delay of 2 s skips
				// this and sleeps only the 3 s.
				if (wait - 3 > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait - 3));
				System.Threading.Thread.Sleep(TimeSpan.FromSeconds(3));
				trackStartTime = DateTime.Now;
				// Any exception in this block is caught and dropped, and the steps after the
				// failing one are skipped.
				try
				{
					if (tagInfo.artist != null)
						SetControlProperty(artistLabel, "Text", tagInfo.artist);
					if (tagInfo.title != null)
						SetControlProperty(titleLabel, "Text", tagInfo.title);

					elapsedTimer.Start();
					AddHistoryRow(tagInfo.artist, tagInfo.title, DateTime.Now);
					Logger.OnHistoryWrite(tagInfo.artist + " - " + tagInfo.title + " Aired at : " + DateTime.Now);
					// The balloon text is the HTML-decoded "artist - title" passed through
					// Helper.RemoveBadSongNames.
					trayIcon.BalloonTipText = Helper.RemoveBadSongNames(HttpUtility.HtmlDecode(tagInfo.artist + " - " + tagInfo.title));

					// An album name longer than 2 characters becomes the balloon title; otherwise
					// the fixed station name is used.
					if (tagInfo.album.Length > 2)
					{
						trayIcon.BalloonTipTitle = tagInfo.album;
					}
					else
					{
						trayIcon.BalloonTipTitle = "Sample Stream Station";
					}
					trayIcon.ShowBalloonTip(100);
				}
				catch (Exception)
				{

				}
			}
		}

		/// <summary>
		/// Resets the buttons and both timers first, then removes both syncs and stops and frees
		/// the stream under playLock. The stream field keeps the freed handle until StartPlayback
		/// or Reconnect replaces it. playLock is re-entrant on one thread, so StartPlayback can
		/// call this while it holds the lock.
		/// </summary>
		private void StopPlayback()
		{
			playButton.Text = "Play";
			playMenuItem.Text = "Play";
			isPlaying = false;
			elapsedTimer.Stop();
			reconnectTimer.Stop();
			lock (playLock)
			{
				Un4seen.Bass.Bass.BASS_ChannelRemoveSync(stream, metaSyncHandle);
				Un4seen.Bass.Bass.BASS_ChannelRemoveSync(stream, stallSyncHandle);
				Un4seen.Bass.Bass.BASS_ChannelStop(stream);
				Un4seen.Bass.Bass.BASS_StreamFree(stream);
			}
		}

		/// <summary>
		/// Called on the UI thread by the Play button, the menu item and station changes, so the
		/// buffering loop below holds that thread until it exits. Syncs are registered only after
		/// buffering and the first tag read, just before BASS_ChannelPlay.
		/// </summary>
		private void StartPlayback()
		{
			trackStartTime = DateTime.Now;
			Un4seen.Bass.Bass.BASS_StreamFree(stream);
			Un4seen.Bass.Bass.BASS_ChannelRemoveSync(stream, metaSyncHandle);
			Un4seen.Bass.Bass.BASS_ChannelRemoveSync(stream, stallSyncHandle);
			SetControlProperty(artistLabel, "Text", "");
			SetControlProperty(titleLabel, "Text", "");
			bitrate = 0;

			lock (playLock)
			{
				// Without a stream address, playback does nothing and the Play button text stays
				// unchanged.
				if (String.IsNullOrEmpty(streamUrl)) return;

				if (streamUrl != string.Empty)
				{
					lastArtist = "";
					lastTitle = "";
					Un4seen.Bass.Bass.BASS_ChannelStop(stream);
					Un4seen.Bass.Bass.BASS_StreamFree(stream);
					stream = Un4seen.Bass.Bass.BASS_StreamCreateURL(streamUrl, 0, Un4seen.Bass.BASSFlag.BASS_STREAM_STATUS, null, IntPtr.Zero);
					// A station that can't be reached leaves the player stopped.
					if (stream == 0)
					{
						StopPlayback();
						return;
					}
				}

				// A fresh TAG_INFO for this URL, which BASS_TAG_GetFromURL below and later
				// UpdateTrackInfo fill in.
				tagInfo = new Un4seen.Bass.AddOn.Tags.TAG_INFO(streamUrl);
				Un4seen.Bass.Bass.BASS_ChannelGetInfo(stream);
				long fileEnd;
				float bufferedPercent;
				// Polls until more than 30 percent of the BASS_FILEPOS_END value is downloaded but
				// not yet read; for example, 40000 bytes ahead of 100000 gives 40 and ends the
				// loop. A value of -1 ends it at once.
				do
				{
					fileEnd = Un4seen.Bass.Bass.BASS_StreamGetFilePosition(stream, Un4seen.Bass.BASSStreamFilePosition.BASS_FILEPOS_END);
					if (fileEnd == -1)
						break;

					bufferedPercent = (Un4seen.Bass.Bass.BASS_StreamGetFilePosition(stream, Un4seen.Bass.BASSStreamFilePosition.BASS_FILEPOS_DOWNLOAD) - Un4seen.Bass.Bass.BASS_StreamGetFilePosition(stream, Un4seen.Bass.BASSStreamFilePosition.BASS_FILEPOS_CURRENT)) * 100f / fileEnd;
				} while (!(bufferedPercent > 30));

				// The timer stays off while the tags are read; it restarts once trackStartTime is
				// reset below.
				elapsedTimer.Stop();
				isPlaying = true;
				playButton.Text = "Pause";
				playMenuItem.Text = "Pause";

				// lastTitle and lastArtist were cleared above, so the first tags of a new
				// connection add a history row unless both are empty strings.
				if (Un4seen.Bass.AddOn.Tags.BassTags.BASS_TAG_GetFromURL(stream, tagInfo))
				{
					bitrate = tagInfo.bitrate;
					SetControlProperty(artistLabel, "Text", tagInfo.artist);
					SetControlProperty(titleLabel, "Text", tagInfo.title);

					if (lastTitle != tagInfo.title || lastArtist != tagInfo.artist)
					{
						AddHistoryRow(tagInfo.artist, tagInfo.title, DateTime.Now);
						Logger.OnHistoryWrite(tagInfo.artist + " - " + tagInfo.title + " Aired at : " + DateTime.Now);
						// With more than 5 rows, the grid scrolls so that the newest row comes
						// into view.
						if (historyGrid.Rows.Count > 5)
						{
							SetControlProperty(historyGrid, "FirstDisplayedScrollingRowIndex", historyGrid.Rows.Count - 1);
						}
					}
					lastTitle = tagInfo.title;
					lastArtist = tagInfo.artist;
				}
				else
				{
					// With no tags, the empty lastArtist makes ElapsedTimer_Elapsed skip its
					// display until UpdateTrackInfo fills it in.
					lastTitle = "";
					lastArtist = "";
				}

				trackStartTime = DateTime.Now;
				elapsedTimer.Start();
				// The trackbar volume is applied again because each new stream has its own volume
				// attribute.
				ChangeVolume(volumeTrackBar.Value / 100f);
				metaSync = new Un4seen.Bass.SYNCPROC(OnMetaSync);
				stallSync = new Un4seen.Bass.SYNCPROC(OnStallSync);
				metaSyncHandle = Un4seen.Bass.Bass.BASS_ChannelSetSync(stream, Un4seen.Bass.BASSSync.BASS_SYNC_META, 0, metaSync, IntPtr.Zero);
				stallSyncHandle = Un4seen.Bass.Bass.BASS_ChannelSetSync(stream, Un4seen.Bass.BASSSync.BASS_SYNC_STALL, 0, stallSync, IntPtr.Zero);
				Un4seen.Bass.Bass.BASS_ChannelPlay(stream, false);
			}
		}

		/// <summary>
		/// Sets a property by name through reflection. From another thread it calls itself again on
		/// the control's thread through Invoke, which waits for the UI thread to finish. A
		/// misspelled property name fails only at run time.
		/// </summary>
		private void SetControlProperty(Control control, string propertyName, object value)
		{
			if (control.InvokeRequired)
			{
				control.Invoke(new SetControlPropertyHandler(SetControlProperty), new object[3] { control, propertyName, value });
			}
			else
			{
				control.GetType().InvokeMember(propertyName, BindingFlags.SetProperty, null, control, new object[1] { value });
			}
		}

		/// <summary>
		/// Moves to the UI thread the same way as SetControlProperty, but exceptions from Invoke
		/// are dropped. The DateTime is stored as is and shown through the column's "G" format.
		/// </summary>
		private void AddHistoryRow(String artist, String title, DateTime dt)
		{
			if (historyGrid.InvokeRequired)
			{
				AddHistoryRowHandler d = new AddHistoryRowHandler(AddHistoryRow);
				try
				{
					historyGrid.Invoke
					(d,
						new object[] { artist, title, dt }
					);
				}
				catch
				{
				}
			}
			else
			{
				historyGrid.Rows.Add(artist, title, dt);
			}
		}

		/// <summary>
		/// Called every 20 ms by visualTimer on the UI thread; while stopped it draws nothing, and
		/// the last image stays. Each mode from 0 to 13 picks a Visuals drawing style sized to
		/// visualControl, and Invalidate repaints with the new image.
		/// </summary>
		private void DrawVisual()
		{
			if (!isPlaying) return;

			switch (visualMode)
			{
				case 0:
					visualControl.Img = visuals.CreateSpectrumLinePeak(stream, visualControl.Width, visualControl.Height, Color.Red, Color.White, Color.Orange, Color.Black, 2, 1, 2, 10, false, false, false);
					break;
				case 1:
					visualControl.Img = visuals.CreateSpectrumLine(stream, visualControl.Width, visualControl.Height, Color.Lime, Color.Pink, Color.Black, 2, 2, false, false, false);
					break;
				case 2:
					visualControl.Img = visuals.CreateSpectrum(stream, visualControl.Width, visualControl.Height, Color.Blue, Color.Red, Color.Black, false, true, true);
					break;
				case 3:
					visualControl.Img = visuals.CreateSpectrum(stream, visualControl.Width, visualControl.Height, Color.Lime, Color.Crimson, Color.Black, false, false, false);
					break;
				case 4:
					visualControl.Img = visuals.CreateWaveForm(stream, visualControl.Width, visualControl.Height, Color.Black, Color.Yellow, Color.Gray, Color.Black, 1, true, false, true);
					break;
				case 5:
					visualControl.Img = visuals.CreateSpectrumWave(stream, visualControl.Width, visualControl.Height, Color.Red, Color.Orange, Color.Black, 1, false, false, false);
					break;
				case 6:
					visualControl.Img = visuals.CreateSpectrumText(stream, visualControl.Width, visualControl.Height, Color.Black, Color.Pink, Color.Black, "Sample Stream Station", false, false, true);
					break;
				case 7:
					visualControl.Img = visuals.CreateSpectrumDot(stream, visualControl.Width, visualControl.Height, Color.White, Color.Red, Color.Black, 2, 1, false, false, true);
					break;
				case 8:
					visualControl.Img = visuals.CreateSpectrumDot(stream, visualControl.Width, visualControl.Height, Color.Lime, Color.White, Color.Black, 1, 0, false, false, false);
					break;
				case 9:
					visualControl.Img = visuals.CreateSpectrumEllipse(stream, visualControl.Width, visualControl.Height, Color.Blue, Color.Red, Color.Black, 2, 4, false, true, true);
					break;
				case 10:
					visualControl.Img = visuals.CreateSpectrumEllipse(stream, visualControl.Width, visualControl.Height, Color.Lime, Color.DarkGoldenrod, Color.Black, 1, 2, false, false, false);
					break;
				case 11:
					visualControl.Img = visuals.CreateSpectrumBean(stream, visualControl.Width, visualControl.Height, Color.Red, Color.White, Color.Black, 4, false, false, true);
					break;
				case 12:
					visualControl.Img = visuals.CreateSpectrumLine(stream, visualControl.Width, visualControl.Height, Color.Red, Color.White, Color.Black, 6, 3, false, true, true);
					break;
				case 13:
					visualControl.Img = visuals.CreateSpectrumLinePeak(stream, visualControl.Width, visualControl.Height, Color.Black, Color.Red, Color.DarkOrange, Color.Black, 33, 5, 3, 5, false, true, true);
					break;
			}

			visualControl.Invalidate();
		}

		private void VisualTimer_Tick(object sender, EventArgs e)
		{
			DrawVisual();
		}
		/// <summary>
		/// The left button moves to the next mode and any other button to the previous one,
		/// wrapping between 13 and 0. Peaks are cleared so the new mode starts without old peak
		/// markers.
		/// </summary>
		private void VisualControl_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				visualMode += 1;
			}
			else
			{
				visualMode -= 1;
			}

			if (visualMode > 13) visualMode = 0;
			if (visualMode < 0) visualMode = 13;
			visuals.ClearPeaks();
		}

		private void VolumeTrackBar_ValueChanged(object sender, EventArgs e)
		{
			ChangeVolume(volumeTrackBar.Value / 100f);
		}

		/// <summary>
		/// Formats the time since trackStartTime as mm:ss, or hh:mm:ss from one hour on; for
		/// example, 1 h 5 min 9 s gives 01:05:09. That text, " - Channel: " and lastArtist replace
		/// artistLabel's text. Hours wrap at 24 because TimeSpan.Hours excludes days.
		/// </summary>
		private void ElapsedTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (lastArtist == "") return;

			TimeSpan elapsed = DateTime.Now - trackStartTime;
			string text = "";
			if (elapsed.Hours == 0)
			{
				text = string.Format("{0:00}:{1:00}", elapsed.Minutes, elapsed.Seconds);
			}
			else
			{
				text = string.Format("{0:00}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
			}
			SetControlProperty(artistLabel, "Text", text + " - Channel: " + lastArtist);
		}

		/// <summary>
		/// Each wheel notch moves the volume by 2 in two separate steps, and each step raises
		/// ValueChanged.
		/// </summary>
		private void Form1_MouseWheel(object sender, MouseEventArgs e)
		{
			if (e.Delta > 0)
			{
				volumeTrackBar.Value += 1;
				volumeTrackBar.Value += 1;
			}
			else
			{
				volumeTrackBar.Value -= 1;
				volumeTrackBar.Value -= 1;
			}
		}

		/// <summary>
		/// Opens a web page through the shell; any failure is shown in a message box.
		/// </summary>
		private void LogoPictureBox_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start("https://www.facebook.com/samplestreamstation/");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Ignores an empty selection and the index already chosen. Otherwise it records the index,
		/// takes the station URL, moves focus to volumeTrackBar and restarts playback.
		/// </summary>
		private void StationComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (stationComboBox.SelectedItem == null) return;

			if (stationComboBox.SelectedIndex == selectedStationIndex)
				return;

			selectedStationIndex = stationComboBox.SelectedIndex;
			var selected = (WelviniaStations)stationComboBox.SelectedItem;
			streamUrl = selected.Url;

			volumeTrackBar.Focus();
			StartPlayback();
		}

		private void TrayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ToggleWindow();
		}

		/// <summary>
		/// Both Clear menu items use this handler. The grid is emptied first, so it stays empty
		/// even if truncating history.ini fails; that failure is only logged.
		/// </summary>
		private void ClearHistory_Click(object sender, EventArgs e)
		{
			historyGrid.Rows.Clear();
			try
			{
				if (File.Exists(CurrentDirectory + "/" + "history.ini"))
				{
					File.WriteAllText(CurrentDirectory + "/" + "history.ini", "");
				}
			}
			catch (Exception ex)
			{
				Logger.OnError(ex, "Something wrong input read history");
			}
		}

		/// <summary>
		/// Saves the clicked file name to the registry, loads and applies that skin from the
		/// relative styles path, then checks only the item with the same text.
		/// </summary>
		private void SkinMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			SetValue("style", e.ClickedItem.Text);
			skinCrafter.LoadSkinFromFile("styles/" + e.ClickedItem.Text);
			skinCrafter.ApplySkin();
			foreach (ToolStripMenuItem item in skinMenuItem.DropDownItems)
			{
				if (item.Text == e.ClickedItem.Text)
				{
					item.Checked = true;
				}
				else
				{
					item.Checked = false;
				}
			}
		}

		/// <summary>
		/// A BASS stall sync: data 0 means playback stalled and 1 means it resumed. A stall arms
		/// the 6-second reconnect timer, and resuming before it fires cancels the retry.
		/// </summary>
		private void OnStallSync(int handle, int channel, int data, IntPtr user)
		{
			Console.WriteLine("SYNCPROC buff : " + data);
			if (data == 0)
			{
				reconnectTimer.Enabled = true;
				reconnectTimer.Start();
			}
			if (data == 1)
			{
				reconnectTimer.Stop();
				reconnectTimer.Enabled = false;
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread and hands Reconnect to another through BeginInvoke.
		/// </summary>
		private void ReconnectTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			var handler = new ReconnectHandler(Reconnect);
			handler.BeginInvoke(null, null);
		}

		/// <summary>
		/// Rebuilds the stream from the same URL without StartPlayback's buffering wait or first
		/// tag read, and registers the stall sync before the metadata sync on the new handle.
		/// </summary>
		private void Reconnect()
		{
			// Shares playLock with StartPlayback and StopPlayback, so only one of them rebuilds or
			// frees the stream at a time; after a stop it does nothing.
			lock (playLock)
			{
				if (!isPlaying) return;
				Un4seen.Bass.Bass.BASS_ChannelRemoveSync(stream, metaSyncHandle);
				Un4seen.Bass.Bass.BASS_ChannelRemoveSync(stream, stallSyncHandle);
				Un4seen.Bass.Bass.BASS_ChannelStop(stream);
				Un4seen.Bass.Bass.BASS_StreamFree(stream);
				stream = Un4seen.Bass.Bass.BASS_StreamCreateURL(streamUrl, 0, Un4seen.Bass.BASSFlag.BASS_STREAM_STATUS, null, IntPtr.Zero);
				// A failed connect leaves stream at 0 with no stall sync, so the timer tries again.
				if (stream != 0)
				{
					ChangeVolume(volumeTrackBar.Value / 100f);
					metaSync = new Un4seen.Bass.SYNCPROC(OnMetaSync);
					stallSync = new Un4seen.Bass.SYNCPROC(OnStallSync);
					stallSyncHandle = Un4seen.Bass.Bass.BASS_ChannelSetSync(stream, Un4seen.Bass.BASSSync.BASS_SYNC_STALL, 0, stallSync, IntPtr.Zero);
					metaSyncHandle = Un4seen.Bass.Bass.BASS_ChannelSetSync(stream, Un4seen.Bass.BASSSync.BASS_SYNC_META, 0, metaSync, IntPtr.Zero);
					if (Un4seen.Bass.Bass.BASS_ChannelPlay(stream, false))
					{
						// trackStartTime resets only when playback actually starts on the new
						// stream.
						trackStartTime = DateTime.Now;
					}
				}
				else
				{
					reconnectTimer.Start();
				}
			}
		}

		/// <summary>
		/// Toggles between StopPlayback and StartPlayback by isPlaying; PlayMenuItem_Click does the
		/// same.
		/// </summary>
		private void PlayButton_Click(object sender, EventArgs e)
		{
			if (isPlaying)
				StopPlayback();
			else
				StartPlayback();
		}

		private void PlayMenuItem_Click(object sender, EventArgs e)
		{
			if (isPlaying)
				StopPlayback();
			else
				StartPlayback();
		}

		private void MinimizeMenuItem_Click(object sender, EventArgs e)
		{
			ToggleWindow();
		}

		private void ExitMenuItem_Click(object sender, EventArgs e)
		{
			ConfirmExit();
		}

		/// <summary>
		/// Every close request is cancelled; ConfirmExit ends the process itself when the user
		/// agrees, and a No leaves the window open.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = true;
			ConfirmExit();
		}

		/// <summary>
		/// Runs from Form1_Load on the UI thread. When TryParse fails it sets airedAt to
		/// DateTime.MinValue, replacing the DateTime.Now default. Read errors are logged, and rows
		/// added before the error stay in the grid.
		/// </summary>
		private void LoadHistory()
		{
			if (File.Exists(CurrentDirectory + "/" + "history.ini"))
			{
				try
				{
					string[] lines = File.ReadAllLines(CurrentDirectory + "/" + "history.ini");
					foreach (string line in lines)
					{
						// Each history line is artist, title and date separated by tabs. A line
						// with fewer than three fields is skipped.
						var parts = line.Split('\t');
						if (parts.Length < 3) continue;
						DateTime airedAt = DateTime.Now;
						DateTime.TryParse(parts[2], out airedAt);
						historyGrid.Rows.Add(parts[0], parts[1], airedAt);
					}
					if (historyGrid.Rows.Count > 5)
					{
						SetControlProperty(historyGrid, "FirstDisplayedScrollingRowIndex", historyGrid.Rows.Count - 1);
					}
				}
				catch (Exception ex)
				{
					Logger.OnError(ex, "Can't read history");
				}
			}
		}

		/// <summary>
		/// On Yes it hides the tray icon, stops and frees the stream, stops and frees BASS,
		/// releases the agent string and exits with code 0, skipping normal form closing. On No
		/// nothing changes.
		/// </summary>
		private void ConfirmExit()
		{
			if (MessageBox.Show(this, "Do you want to close Sample Stream Station ?", "Confirm Exit", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				trayIcon.Visible = false;
				Un4seen.Bass.Bass.BASS_ChannelStop(stream);
				Un4seen.Bass.Bass.BASS_StreamFree(stream);
				Un4seen.Bass.Bass.BASS_Stop();
				Un4seen.Bass.Bass.BASS_Free();
				Marshal.FreeHGlobal(_myUserAgentPtr);
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// isWindowVisible holds the window state itself; the menu text switches between "Minimize
		/// to Tray" and "Maximize", and hiding also removes the window from the taskbar.
		/// </summary>
		private void ToggleWindow()
		{
			if (isWindowVisible == false)
			{
				this.Show();
				isWindowVisible = true;
				WindowState = FormWindowState.Normal;
				minimizeMenuItem.Text = "Minimize to Tray";
			}
			else
			{
				WindowState = FormWindowState.Minimized;
				isWindowVisible = false;
				minimizeMenuItem.Text = "Maximize";
				this.Hide();
			}
		}

		/// <summary>
		/// Gets or creates the ToolTip cached under controlName. It stays up 10 s, appears after
		/// 0.5 s, reshows after 1 s and shows even when the form is inactive. Exceptions are
		/// dropped.
		/// </summary>
		private void SetToolTip(Control control, String controlName, string text)
		{
			try
			{
				ToolTip toolTip = GetControlToolTip(controlName);
				toolTip.AutoPopDelay = 10000;
				toolTip.InitialDelay = 500;
				toolTip.ReshowDelay = 1000;
				toolTip.ShowAlways = true;
				toolTip.SetToolTip(control, text);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The same key always returns the same instance, so later calls change that ToolTip's
		/// settings instead of adding another.
		/// </summary>
		public ToolTip GetControlToolTip(String controlName)
		{
			if (toolTips.ContainsKey(controlName))
				return toolTips[controlName];


			ToolTip toolTip = new ToolTip();
			toolTips.Add(controlName, toolTip);
			return toolTip;
		}

		/// <summary>
		/// Reads a string from a subkey of the current user's SOFTWARE key. If the key is missing,
		/// OpenSubKey returns null, the GetValue call throws and the catch returns an empty string;
		/// a missing value also yields an empty string.
		/// </summary>
		public string GetValue(String name)
		{
			String value = "";
			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\DMRadioWorld", true);
				if (key.GetValue(name) != null)
				{
					value = key.GetValue(name).ToString();
				}
				key.Close();
			}
			catch (Exception)
			{
				return "";
			}
			return value;
		}

		/// <summary>
		/// Opens the same key for writing, or creates it when missing, and stores the value as a
		/// string; exceptions reach the caller.
		/// </summary>
		public void SetValue(String name, String val)
		{
			var key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\DMRadioWorld", true);
			if (key != null)
			{
				key.SetValue(name, val);
				key.Close();
			}
			else
			{
				var newKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\DMRadioWorld");
				newKey.SetValue(name, val);
				newKey.Close();
			}
		}

		/// <summary>
		/// Returns MD5 of the ASCII bytes as 32 lowercase hex characters, two for each of the 16
		/// bytes. ASCII encoding turns any non-ASCII character into '?' before hashing.
		/// </summary>
		public String HashString(String Value)
		{
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] bytes = Encoding.ASCII.GetBytes(Value);
			bytes = md5.ComputeHash(bytes);
			String result = "";
			for (int i = 0; i < bytes.Length; i++)
				result += bytes[i].ToString("x2").ToLower();
			return result;
		}

		/// <summary>
		/// Disposes the designer container, which holds the timer, tray icon and menus, then lets
		/// the base form dispose the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		//Required by the Windows Form Designer
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle alternatingRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle rowStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dateTimeStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.stationComboBox = new System.Windows.Forms.ComboBox();
			this.playButton = new System.Windows.Forms.Button();
			this.historyGrid = new System.Windows.Forms.DataGridView();
			this.artistColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.titleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dateTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.topPanel = new System.Windows.Forms.Panel();
			this.titleLabel = new System.Windows.Forms.Label();
			this.artistLabel = new System.Windows.Forms.Label();
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.visualTimer = new System.Windows.Forms.Timer(this.components);
			this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.trayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.playMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.minimizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.historyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.clearHistoryGridMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.skinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearHistoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.volumeTrackBar = new VeldaRex.ColorTrackBar();
			this.visualControl = new VeldaRex.DoubleBufferControl();
			((System.ComponentModel.ISupportInitialize)(this.historyGrid)).BeginInit();
			this.topPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
			this.trayMenu.SuspendLayout();
			this.historyMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// stationComboBox
			// 
			this.stationComboBox.DisplayMember = "Title";
			this.stationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.stationComboBox.FormattingEnabled = true;
			this.stationComboBox.Location = new System.Drawing.Point(78, 70);
			this.stationComboBox.Name = "stationComboBox";
			this.stationComboBox.Size = new System.Drawing.Size(326, 24);
			this.stationComboBox.TabIndex = 0;
			this.stationComboBox.ValueMember = "Url";
			// 
			// playButton
			// 
			this.playButton.Location = new System.Drawing.Point(3, 68);
			this.playButton.Name = "playButton";
			this.playButton.Size = new System.Drawing.Size(69, 27);
			this.playButton.TabIndex = 3;
			this.playButton.Text = "Play";
			this.playButton.UseVisualStyleBackColor = true;
			this.playButton.Click += new System.EventHandler(this.PlayButton_Click);
			// 
			// historyGrid
			// 
			this.historyGrid.AllowUserToAddRows = false;
			this.historyGrid.AllowUserToDeleteRows = false;
			this.historyGrid.AllowUserToResizeRows = false;
			alternatingRowStyle.BackColor = System.Drawing.Color.SeaShell;
			this.historyGrid.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
			this.historyGrid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.historyGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.historyGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.historyGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.artistColumn,
            this.titleColumn,
            this.dateTimeColumn});
			this.historyGrid.ContextMenuStrip = this.historyMenu;
			this.historyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.historyGrid.GridColor = System.Drawing.SystemColors.ControlLight;
			this.historyGrid.Location = new System.Drawing.Point(0, 100);
			this.historyGrid.MultiSelect = false;
			this.historyGrid.Name = "historyGrid";
			this.historyGrid.ReadOnly = true;
			this.historyGrid.RowHeadersVisible = false;
			rowStyle.BackColor = System.Drawing.SystemColors.ControlLight;
			rowStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.historyGrid.RowsDefaultCellStyle = rowStyle;
			this.historyGrid.RowTemplate.Height = 24;
			this.historyGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.historyGrid.Size = new System.Drawing.Size(613, 206);
			this.historyGrid.TabIndex = 8;
			// 
			// artistColumn
			// 
			this.artistColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.artistColumn.HeaderText = "Artist";
			this.artistColumn.Name = "artistColumn";
			this.artistColumn.ReadOnly = true;
			// 
			// titleColumn
			// 
			this.titleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.titleColumn.HeaderText = "Music Title";
			this.titleColumn.Name = "titleColumn";
			this.titleColumn.ReadOnly = true;
			// 
			// dateTimeColumn
			// 
			this.dateTimeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			dateTimeStyle.Format = "G";
			dateTimeStyle.NullValue = null;
			this.dateTimeColumn.DefaultCellStyle = dateTimeStyle;
			this.dateTimeColumn.HeaderText = "Date Time";
			this.dateTimeColumn.Name = "dateTimeColumn";
			this.dateTimeColumn.ReadOnly = true;
			this.dateTimeColumn.Width = 64;
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.titleLabel);
			this.topPanel.Controls.Add(this.artistLabel);
			this.topPanel.Controls.Add(this.logoPictureBox);
			this.topPanel.Controls.Add(this.playButton);
			this.topPanel.Controls.Add(this.stationComboBox);
			this.topPanel.Controls.Add(this.volumeTrackBar);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(613, 100);
			this.topPanel.TabIndex = 9;
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Location = new System.Drawing.Point(12, 37);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(382, 23);
			this.titleLabel.TabIndex = 10;
			this.titleLabel.Text = "...";
			// 
			// artistLabel
			// 
			this.artistLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.artistLabel.Location = new System.Drawing.Point(12, 9);
			this.artistLabel.Name = "artistLabel";
			this.artistLabel.Size = new System.Drawing.Size(382, 23);
			this.artistLabel.TabIndex = 9;
			this.artistLabel.Text = "...";
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.logoPictureBox.Image = global::VeldaRex.Properties.Resources.DMRlogo;
			this.logoPictureBox.Location = new System.Drawing.Point(410, 3);
			this.logoPictureBox.Name = "logoPictureBox";
			this.logoPictureBox.Size = new System.Drawing.Size(200, 61);
			this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.logoPictureBox.TabIndex = 8;
			this.logoPictureBox.TabStop = false;
			this.logoPictureBox.Click += new System.EventHandler(this.LogoPictureBox_Click);
			// 
			// visualTimer
			// 
			this.visualTimer.Enabled = true;
			this.visualTimer.Interval = 20;
			this.visualTimer.Tick += new System.EventHandler(this.VisualTimer_Tick);
			// 
			// trayIcon
			// 
			this.trayIcon.ContextMenuStrip = this.trayMenu;
			this.trayIcon.Text = "Sample Stream Station";
			this.trayIcon.Visible = true;
			this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TrayIcon_MouseDoubleClick);
			// 
			// trayMenu
			// 
			this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playMenuItem,
            this.minimizeMenuItem,
            this.clearHistoryMenuItem,
            this.skinMenuItem,
            this.exitMenuItem});
			this.trayMenu.Name = "trayMenu";
			this.trayMenu.Size = new System.Drawing.Size(161, 146);
			// 
			// playMenuItem
			// 
			this.playMenuItem.Name = "playMenuItem";
			this.playMenuItem.Size = new System.Drawing.Size(160, 24);
			this.playMenuItem.Text = "Play";
			this.playMenuItem.Click += new System.EventHandler(this.PlayMenuItem_Click);
			// 
			// minimizeMenuItem
			// 
			this.minimizeMenuItem.Name = "minimizeMenuItem";
			this.minimizeMenuItem.Size = new System.Drawing.Size(160, 24);
			this.minimizeMenuItem.Text = "Minimize to Tray";
			this.minimizeMenuItem.Click += new System.EventHandler(this.MinimizeMenuItem_Click);
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Name = "exitMenuItem";
			this.exitMenuItem.Size = new System.Drawing.Size(160, 24);
			this.exitMenuItem.Text = "Exit";
			this.exitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// historyMenu
			// 
			this.historyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearHistoryGridMenuItem});
			this.historyMenu.Name = "historyMenu";
			this.historyMenu.Size = new System.Drawing.Size(161, 28);
			// 
			// clearHistoryGridMenuItem
			// 
			this.clearHistoryGridMenuItem.Name = "clearHistoryGridMenuItem";
			this.clearHistoryGridMenuItem.Size = new System.Drawing.Size(160, 24);
			this.clearHistoryGridMenuItem.Text = "Clear this History";
			this.clearHistoryGridMenuItem.Click += new System.EventHandler(this.ClearHistory_Click);
			// 
			// skinMenuItem
			// 
			this.skinMenuItem.Name = "skinMenuItem";
			this.skinMenuItem.Size = new System.Drawing.Size(160, 24);
			this.skinMenuItem.Text = "Skin";
			this.skinMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.SkinMenuItem_DropDownItemClicked);
			// 
			// clearHistoryMenuItem
			// 
			this.clearHistoryMenuItem.Name = "clearHistoryMenuItem";
			this.clearHistoryMenuItem.Size = new System.Drawing.Size(160, 24);
			this.clearHistoryMenuItem.Text = "Clear History";
			this.clearHistoryMenuItem.Click += new System.EventHandler(this.ClearHistory_Click);
			// 
			// volumeTrackBar
			// 
			this.volumeTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.volumeTrackBar.BarBorderColor = System.Drawing.Color.Black;
			this.volumeTrackBar.BarColor = System.Drawing.Color.White;
			this.volumeTrackBar.BarOrientation = VeldaRex.Orientations.Horizontal;
			this.volumeTrackBar.ControlCornerStyle = VeldaRex.CornerStyles.Square;
			this.volumeTrackBar.Location = new System.Drawing.Point(410, 70);
			this.volumeTrackBar.Maximum = 100;
			this.volumeTrackBar.MaximumValueSide = VeldaRex.Poles.Right;
			this.volumeTrackBar.Minimum = 0;
			this.volumeTrackBar.Name = "volumeTrackBar";
			this.volumeTrackBar.Size = new System.Drawing.Size(200, 24);
			this.volumeTrackBar.TabIndex = 7;
			this.volumeTrackBar.TrackerBorderColor = System.Drawing.Color.Black;
			this.volumeTrackBar.TrackerColor = System.Drawing.Color.Red;
			this.volumeTrackBar.TrackerSize = 15;
			this.volumeTrackBar.Value = 50;
			this.volumeTrackBar.ValueChanged += new VeldaRex.ColorTrackBar.ValueChangedEventHandler(this.VolumeTrackBar_ValueChanged);
			// 
			// visualControl
			// 
			this.visualControl.BackColor = System.Drawing.SystemColors.Control;
			this.visualControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.visualControl.GraphicTest = VeldaRex.DoubleBufferControl.GraphicTestMethods.DrawTest;
			this.visualControl.Location = new System.Drawing.Point(0, 306);
			this.visualControl.Name = "visualControl";
			this.visualControl.PaintMethod = VeldaRex.DoubleBufferControl.DoubleBufferMethod.BuiltInDoubleBuffer;
			this.visualControl.Size = new System.Drawing.Size(613, 66);
			this.visualControl.TabIndex = 11;
			this.visualControl.Text = "DoubleBufferControl1";
			this.visualControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VisualControl_MouseDown);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8.0F, 16.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(613, 372);
			this.Controls.Add(this.historyGrid);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.visualControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sample Stream Station";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.historyGrid)).EndInit();
			this.topPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
			this.trayMenu.ResumeLayout(false);
			this.historyMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}

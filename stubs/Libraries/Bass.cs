// Stand-in for the BASS audio library and its .NET wrapper (Un4seen.Bass), which no registry
// serves, with only the calls the player makes. Its network work is real: a stream connects to a
// SHOUTcast-style server, reads its ICY headers, counts the audio that arrives and cuts the
// metadata out of it. There is no sound device: a clock plays each channel at its stream's
// bitrate, nothing is decoded and nothing is heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Un4seen.Bass
{
    public delegate void SYNCPROC(int handle, int channel, int data, IntPtr user);

    public delegate void DOWNLOADPROC(IntPtr buffer, int length, IntPtr user);

    public enum BASSConfig { BASS_CONFIG_NET_AGENT, BASS_CONFIG_NET_PREBUF, BASS_CONFIG_NET_PLAYLIST, BASS_CONFIG_WMA_PREBUF }

    public enum BASSInit { BASS_DEVICE_DEFAULT }

    public enum BASSError { BASS_OK, BASS_ERROR_FILEOPEN, BASS_ERROR_HANDLE, BASS_ERROR_FILEFORM }

    public enum BASSAttribute { BASS_ATTRIB_VOL }

    public enum BASSStreamFilePosition { BASS_FILEPOS_CURRENT, BASS_FILEPOS_DOWNLOAD, BASS_FILEPOS_END }

    public enum BASSMode { BASS_POS_BYTE, BASS_POS_DECODE }

    public enum BASSTag { BASS_TAG_META }

    public enum BASSFlag { BASS_DEFAULT, BASS_STREAM_STATUS }

    public enum BASSSync { BASS_SYNC_META, BASS_SYNC_STALL }

    public class BASS_CHANNELINFO
    {
        public int freq;
        public int chans;
    }

    public static class BassNet
    {
        /// <summary>
        /// A licence check: this stand-in accepts no key, so the program stays unregistered.
        /// </summary>
        public static void Registration(string email, string registrationKey)
        {
        }
    }

    public static class Utils
    {
        public static int HighWord(int value) => (value >> 16) & 0xFFFF;
    }

    public static class Bass
    {
        private static readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        private static readonly Dictionary<BASSConfig, object> config = new Dictionary<BASSConfig, object>();
        private static int lastHandle;

        [ThreadStatic]
        private static BASSError error;

        /// <summary>Output rate in samples a second; the output is 16-bit stereo.</summary>
        internal static int Rate = 44100;

        /// <summary>Version 2.4.0.0, whose calls this follows.</summary>
        public static int BASS_GetVersion() => 0x02040000;

        public static BASSError BASS_ErrorGetCode() => error;

        /// <summary>
        /// This always succeeds, even when called twice. BASS fails a second call with an
        /// already-initialised error.
        /// </summary>
        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            Rate = freq;
            return Done(true);
        }

        public static bool BASS_SetConfig(BASSConfig option, int value) => SetConfig(option, value);

        public static bool BASS_SetConfigPtr(BASSConfig option, IntPtr value) => SetConfig(option, value);

        /// <summary>
        /// Only the configured agent is used. Offset, flags and proc are ignored, so no
        /// DOWNLOADPROC is ever called, whereas BASS hands it the downloaded data.
        /// </summary>
        public static int BASS_StreamCreateURL(string url, int offset, BASSFlag flags, DOWNLOADPROC proc, IntPtr user)
        {
            object agent;
            lock (config) config.TryGetValue(BASSConfig.BASS_CONFIG_NET_AGENT, out agent);
            try
            {
                var channel = new Channel(new Uri(url), agent is IntPtr ptr && ptr != IntPtr.Zero ? Marshal.PtrToStringAnsi(ptr) : "");
                lock (channels) channels.Add(channel.Handle = ++lastHandle, channel);
                channel.Start();
                error = BASSError.BASS_OK;
                return channel.Handle;
            }
            catch (InvalidDataException)
            {
                error = BASSError.BASS_ERROR_FILEFORM;
            }
            catch (Exception)
            {
                error = BASSError.BASS_ERROR_FILEOPEN;
            }
            return 0;
        }

        public static bool BASS_StreamFree(int handle)
        {
            Channel channel = Find(handle);
            lock (channels) channels.Remove(handle);
            channel?.Close();
            return channel != null;
        }

        public static bool BASS_ChannelPlay(int handle, bool restart) => Done(Find(handle)?.Play(true));

        public static bool BASS_ChannelStop(int handle) => Done(Find(handle)?.Play(false));

        public static bool BASS_Stop()
        {
            lock (channels) channels.Values.ToList().ForEach(channel => channel.Play(false));
            return Done(true);
        }

        public static bool BASS_Free()
        {
            lock (channels) channels.Keys.ToList().ForEach(handle => BASS_StreamFree(handle));
            return Done(true);
        }

        public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
        {
            Channel channel = Find(handle);
            if (channel != null) channel.Volume = value;
            return channel != null;
        }

        /// <summary>
        /// The volume jumps at once and time is ignored. BASS slides the attribute to the value
        /// over that many milliseconds.
        /// </summary>
        public static bool BASS_ChannelSlideAttribute(int handle, BASSAttribute attrib, float value, int time) =>
            BASS_ChannelSetAttribute(handle, attrib, value);

        /// <summary>
        /// This gives the output rate and two channels for any stream. BASS reports the stream's
        /// own sample rate and channel count.
        /// </summary>
        public static BASS_CHANNELINFO BASS_ChannelGetInfo(int handle) =>
            Find(handle) == null ? null : new BASS_CHANNELINFO { freq = Rate, chans = 2 };

        public static IntPtr BASS_ChannelGetTags(int handle, BASSTag tags) => Find(handle)?.Meta ?? IntPtr.Zero;

        public static int BASS_ChannelSetSync(int handle, BASSSync type, long param, SYNCPROC proc, IntPtr user) =>
            Find(handle)?.AddSync(type, proc, user) ?? 0;

        public static bool BASS_ChannelRemoveSync(int handle, int sync) => Done(Find(handle)?.RemoveSync(sync));

        public static long BASS_ChannelGetPosition(int handle, BASSMode mode) => Find(handle)?.Position(mode) ?? -1;

        public static long BASS_StreamGetFilePosition(int handle, BASSStreamFilePosition mode) => Find(handle)?.FilePosition(mode) ?? -1;

        public static long BASS_ChannelSeconds2Bytes(int handle, double pos) =>
            Find(handle) == null ? -1 : (long)(pos * Channel.BytesPerSecond);

        public static double BASS_ChannelBytes2Seconds(int handle, long pos) =>
            Find(handle) == null ? -1 : (double)pos / Channel.BytesPerSecond;

        internal static Channel Find(int handle)
        {
            Channel channel;
            lock (channels) channels.TryGetValue(handle, out channel);
            error = channel == null ? BASSError.BASS_ERROR_HANDLE : BASSError.BASS_OK;
            return channel;
        }

        private static bool SetConfig(BASSConfig option, object value)
        {
            lock (config) config[option] = value;
            return Done(true);
        }

        private static bool Done(bool? result)
        {
            error = result == true ? BASSError.BASS_OK : BASSError.BASS_ERROR_HANDLE;
            return result == true;
        }
    }

    /// <summary>
    /// One stream from a server: its headers, the audio bytes counted as they arrive, the latest
    /// metadata, its syncs, and the clock that stands for its playback.
    /// </summary>
    internal sealed class Channel
    {
        /// <summary>The device buffer: decoding runs this far ahead of what is played.</summary>
        private const double DeviceBuffer = 0.5;
        private const int Timeout = 5000;
        private static int lastSync;

        internal readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
        internal int Handle;
        internal float Volume = 1;
        internal IntPtr Meta = IntPtr.Zero;

        private readonly Dictionary<int, Tuple<BASSSync, SYNCPROC, IntPtr>> syncs = new Dictionary<int, Tuple<BASSSync, SYNCPROC, IntPtr>>();
        private readonly List<IntPtr> metaTexts = new List<IntPtr>();
        private readonly TcpClient client = new TcpClient();
        private Stream stream;
        private readonly DateTime connected = DateTime.UtcNow;
        private int metaInt;
        private long contentLength = -1;
        private int bitrate;
        private Timer clockTimer;
        private long downloaded;
        private double played;
        private DateTime? playingSince;
        private bool stalled;

        internal static double BytesPerSecond => Bass.Rate * 4.0;

        /// <summary>
        /// Connects, asks for the URL's path with its metadata, reads the answer's headers and the
        /// first metadata block; an answer other than 200 throws InvalidDataException.
        /// </summary>
        internal Channel(Uri url, string agent)
        {
            try
            {
                Connect(url, agent);
            }
            catch (Exception)
            {
                client.Close();
                throw;
            }
        }

        private void Connect(Uri url, string agent)
        {
            if (!client.ConnectAsync(url.Host, url.Port).Wait(Timeout)) throw new TimeoutException();
            client.ReceiveTimeout = Timeout;
            stream = client.GetStream();
            byte[] request = Encoding.UTF8.GetBytes("GET " + url.PathAndQuery + " HTTP/1.0\r\nHost: " + url.Authority + "\r\nUser-Agent: " + agent + "\r\nIcy-MetaData: 1\r\n\r\n");
            stream.Write(request, 0, request.Length);
            string status = ReadLine();
            if (!Regex.IsMatch(status, @"^(ICY|HTTP/1\.\d) 200\b")) throw new InvalidDataException(status);
            for (string line = ReadLine(); line.Length > 0; line = ReadLine())
            {
                int colon = line.IndexOf(':');
                if (colon > 0) Headers[line.Substring(0, colon).Trim().ToLowerInvariant()] = line.Substring(colon + 1).Trim();
            }
            string value;
            if (Headers.TryGetValue("icy-metaint", out value)) int.TryParse(value, out metaInt);
            if (Headers.TryGetValue("icy-br", out value)) int.TryParse(value, out bitrate);
            if (Headers.TryGetValue("content-length", out value)) long.TryParse(value, out contentLength);
            ReadBlock();
        }

        internal void Start()
        {
            new Thread(Read) { IsBackground = true }.Start();
            clockTimer = new Timer(Tick, null, 100, 100);
        }

        internal void Close()
        {
            clockTimer.Dispose();
            client.Close();
            lock (metaTexts)
            {
                metaTexts.ForEach(Marshal.FreeHGlobal);
                metaTexts.Clear();
            }
        }

        internal bool Play(bool play)
        {
            lock (this)
            {
                played = Played;
                playingSince = play ? DateTime.UtcNow : (DateTime?)null;
                stalled = false;
            }
            return true;
        }

        internal int AddSync(BASSSync type, SYNCPROC proc, IntPtr user)
        {
            int handle = Interlocked.Increment(ref lastSync);
            lock (syncs) syncs.Add(handle, Tuple.Create(type, proc, user));
            return handle;
        }

        internal bool RemoveSync(int handle)
        {
            lock (syncs) return syncs.Remove(handle);
        }

        internal long Position(BASSMode mode)
        {
            lock (this) return (long)((mode == BASSMode.BASS_POS_BYTE ? Played : Decoded) * BytesPerSecond);
        }

        internal long FilePosition(BASSStreamFilePosition mode)
        {
            lock (this)
            {
                switch (mode)
                {
                    case BASSStreamFilePosition.BASS_FILEPOS_DOWNLOAD: return downloaded;
                    case BASSStreamFilePosition.BASS_FILEPOS_CURRENT: return (long)(Decoded * StreamBytesPerSecond);
                    default: return contentLength;
                }
            }
        }

        private double Played => played + (playingSince.HasValue ? (DateTime.UtcNow - playingSince.Value).TotalSeconds : 0);

        private double Arrived => downloaded / StreamBytesPerSecond;

        private double Decoded => Math.Min(Played + DeviceBuffer, Arrived);

        /// <summary>From icy-br, or else measured from the rate at which the bytes arrive.</summary>
        private double StreamBytesPerSecond =>
            bitrate > 0 ? bitrate * 125.0 : Math.Max(1, downloaded / Math.Max(0.001, (DateTime.UtcNow - connected).TotalSeconds));

        /// <summary>
        /// Stalls the clock when playback has used up the downloaded data, and lets it go on
        /// once a device buffer's worth has come again.
        /// </summary>
        private void Tick(object state)
        {
            int data = -1;
            lock (this)
            {
                double buffered = Arrived - Played;
                if (playingSince.HasValue && buffered <= 0)
                {
                    played = Arrived;
                    playingSince = null;
                    stalled = true;
                    data = 0;
                }
                else if (stalled && buffered >= DeviceBuffer)
                {
                    playingSince = DateTime.UtcNow;
                    stalled = false;
                    data = 1;
                }
            }
            if (data >= 0) Fire(BASSSync.BASS_SYNC_STALL, data);
        }

        private void Read()
        {
            try
            {
                while (true)
                {
                    if (ReadBlock()) Fire(BASSSync.BASS_SYNC_META, 0);
                }
            }
            catch (Exception)
            {
                // The connection was closed or broke: the stream ends here.
            }
        }

        /// <summary>
        /// Counts the audio up to the next metadata block and keeps that block's text; true when
        /// the block was not empty (none comes without icy-metaint). Throws at the stream's end.
        /// </summary>
        private bool ReadBlock()
        {
            var buffer = new byte[4096];
            for (int left = metaInt > 0 ? metaInt : buffer.Length; left > 0;)
            {
                int read = stream.Read(buffer, 0, Math.Min(left, buffer.Length));
                if (read <= 0) throw new EndOfStreamException();
                lock (this) downloaded += read;
                left -= read;
            }
            if (metaInt == 0) return false;
            int length = stream.ReadByte() * 16;
            if (length < 0) throw new EndOfStreamException();
            var meta = new byte[length];
            for (int at = 0, read; at < length; at += read)
            {
                read = stream.Read(meta, at, length - at);
                if (read <= 0) throw new EndOfStreamException();
            }
            string text = Encoding.UTF8.GetString(meta).TrimEnd('\0');
            if (text.Length == 0) return false;
            lock (metaTexts)
            {
                metaTexts.Add(Meta = Marshal.StringToHGlobalAnsi(text));
            }
            return true;
        }

        private void Fire(BASSSync type, int data)
        {
            List<KeyValuePair<int, Tuple<BASSSync, SYNCPROC, IntPtr>>> wanted;
            lock (syncs) wanted = syncs.Where(sync => sync.Value.Item1 == type).ToList();
            wanted.ForEach(sync => sync.Value.Item2(sync.Key, Handle, data, sync.Value.Item3));
        }

        private string ReadLine()
        {
            var line = new List<byte>();
            for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
            {
                if (b < 0) throw new InvalidDataException("The answer ended in its headers.");
                line.Add((byte)b);
            }
            return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
        }
    }
}

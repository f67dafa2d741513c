// Stand-in for a SHOUTcast-style radio server, on 127.0.0.1. To a GET it answers ICY 200 with
// icy-name, icy-br and, when asked with Icy-MetaData: 1, icy-metaint; then it sends MPEG frames
// of silence paced at its bitrate, after a first burst, with StreamTitle='Artist - Title'; every
// metaint bytes. Its titles come in turn, each lasting the same number of seconds.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stations
{
    public sealed class Station
    {
        private const int MetaInt = 16000;
        private const int BurstSeconds = 2;
        private static readonly int[] Bitrates = { 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };

        private readonly string name;
        private readonly int port;
        private readonly int bitrate;
        private readonly string[] titles;
        private readonly double secondsEach;
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly List<TcpClient> listeners = new List<TcpClient>();
        private TcpListener server;

        public Station(string name, int port, int bitrate, string[] titles, double secondsEach)
        {
            this.name = name;
            this.port = port;
            this.bitrate = bitrate;
            this.titles = titles;
            this.secondsEach = secondsEach;
        }

        public void Start()
        {
            server = new TcpListener(IPAddress.Loopback, port);
            server.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            server.Start();
            TcpListener accepting = server;
            new Thread(() => Accept(accepting)) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening and ends every connection, as a server that goes away.</summary>
        public void Stop()
        {
            server.Stop();
            lock (listeners) listeners.ForEach(listener => listener.Close());
        }

        private string Title => titles[(int)(clock.Elapsed.TotalSeconds / secondsEach) % titles.Length];

        private void Accept(TcpListener accepting)
        {
            try
            {
                while (true)
                {
                    TcpClient listener = accepting.AcceptTcpClient();
                    lock (listeners) listeners.Add(listener);
                    new Thread(() => Serve(listener)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // Stop closed the server.
            }
        }

        private void Serve(TcpClient listener)
        {
            try
            {
                NetworkStream stream = listener.GetStream();
                var request = new StreamReader(stream, Encoding.ASCII);
                var head = new List<string>();
                for (string line = request.ReadLine(); !string.IsNullOrEmpty(line); line = request.ReadLine()) head.Add(line.ToLowerInvariant());
                bool meta = head.Any(line => line.Replace(" ", "") == "icy-metadata:1");
                Send(stream, Encoding.UTF8.GetBytes("ICY 200 OK\r\nicy-name: " + name + "\r\nicy-br: " + bitrate + "\r\n" + (meta ? "icy-metaint: " + MetaInt + "\r\n" : "") + "content-type: audio/mpeg\r\n\r\n"));
                byte[] audio = Silence();
                long sent = 0;
                int untilMeta = MetaInt;
                var paced = Stopwatch.StartNew();
                while (true)
                {
                    long due = (long)(bitrate * 125 * (BurstSeconds + paced.Elapsed.TotalSeconds)) - sent;
                    while (due > 0)
                    {
                        int count = (int)Math.Min(Math.Min(due, audio.Length - sent % audio.Length), meta ? untilMeta : int.MaxValue);
                        stream.Write(audio, (int)(sent % audio.Length), count);
                        sent += count;
                        due -= count;
                        untilMeta -= count;
                        if (meta && untilMeta == 0)
                        {
                            Send(stream, MetaBlock());
                            untilMeta = MetaInt;
                        }
                    }
                    Thread.Sleep(50);
                }
            }
            catch (Exception)
            {
                // The player went away, or Stop closed the connection.
            }
            finally
            {
                lock (listeners) listeners.Remove(listener);
                listener.Close();
            }
        }

        /// <summary>Its length in sixteens in the first byte, then the text padded with zeros.</summary>
        private byte[] MetaBlock()
        {
            byte[] text = Encoding.UTF8.GetBytes("StreamTitle='" + Title + "';");
            var block = new byte[1 + (text.Length + 15) / 16 * 16];
            block[0] = (byte)((block.Length - 1) / 16);
            text.CopyTo(block, 1);
            return block;
        }

        /// <summary>
        /// A second of silent MPEG-1 Layer III frames at 44100 Hz, mono: a header and zeros.
        /// </summary>
        private byte[] Silence()
        {
            var frame = new byte[144000 * bitrate / 44100];
            frame[0] = 0xFF;
            frame[1] = 0xFB;
            frame[2] = (byte)((Array.IndexOf(Bitrates, bitrate) + 1) << 4);
            frame[3] = 0xC4;
            var second = new byte[bitrate * 125];
            for (int at = 0; at < second.Length; at++) second[at] = frame[at % frame.Length];
            return second;
        }

        private static void Send(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

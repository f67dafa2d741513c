// Stand-in for the tag reading of the BASS .NET wrapper (Un4seen.Bass.AddOn.Tags): it reads
// the ICY headers and the StreamTitle of the metadata that the BASS stand-in keeps.
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Un4seen.Bass.AddOn.Tags
{
    public class TAG_INFO
    {
        public string title;
        public string artist;
        public string album;
        public int bitrate;

        public TAG_INFO(string url)
        {
        }

        /// <summary>
        /// Reads StreamTitle='Artist - Title'; at the pointer and splits it at the first " - ";
        /// true when it found a StreamTitle.
        /// </summary>
        public bool UpdateFromMETA(IntPtr data, bool utf8, bool multiple)
        {
            Match match = Regex.Match(data == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(data), "StreamTitle='(.*?)';");
            if (!match.Success) return false;
            string text = match.Groups[1].Value;
            int dash = text.IndexOf(" - ", StringComparison.Ordinal);
            artist = dash < 0 ? "" : text.Substring(0, dash);
            title = dash < 0 ? text : text.Substring(dash + 3);
            return true;
        }
    }

    public static class BassTags
    {
        /// <summary>
        /// Album from icy-name, bitrate from icy-br, artist and title from the latest StreamTitle;
        /// true when the channel has any of them.
        /// </summary>
        public static bool BASS_TAG_GetFromURL(int handle, TAG_INFO tags)
        {
            Channel channel = Bass.Find(handle);
            if (channel == null) return false;
            string name, bitrate;
            bool found = channel.Headers.TryGetValue("icy-name", out name) | channel.Headers.TryGetValue("icy-br", out bitrate);
            tags.album = name ?? tags.album;
            int.TryParse(bitrate, out tags.bitrate);
            return tags.UpdateFromMETA(channel.Meta, false, true) | found;
        }
    }
}

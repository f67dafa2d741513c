/*
 * Two stateless string checks for song text: one strips a fixed set of literal fragments from a
 * string, and one decides whether a string passes a long chain of rejection tests.
 */
using System;
using System.Web;

namespace VeldaRex
{
    public static class Helper
    {
        /// <summary>
        /// Each Replace runs on the result of the one before, so the eight substitutions happen in
        /// the order written. Seven fragments are deleted and one is turned into
        /// Environment.NewLine. A null source throws NullReferenceException at the first call.
        /// </summary>
        public static string RemoveBadSongNames(string source)
        {
            return source.Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.5JbCaSnoUhs", "").Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.DJaCrGd7BT0", "").Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.NHFC005fdd2", "").Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.qZGChNTpXXc", Environment.NewLine).Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.xxRCPacp3gm", "").Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.gazCqifdFlW", "").Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.h3tC2HqUyva", "").Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.hswCNJQN4EB", "");
        }

        public static bool ValidateArtistAndTitle(string song)
        {
            // num only receives the TryParse output. Its value is never read; only whether parsing
            // succeeded matters.
            int num = 0;
            // The null test comes first, so && stops before any member call on a null song, and
            // the first failing test decides the result. The tests mix exact, trimmed,
            // case-sensitive Contains and lowercased Contains checks. The length test rejects text
            // with fewer than 2 characters left after one removal and trimming. The TryParse tests
            // reject plain integers, because the default style allows surrounding spaces and a
            // sign, so " -42 " is rejected. "99999999999" overflows int, fails to parse and gets
            // past those tests.
            return song != null && !(song.Trim() == "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.eiyCRt5JZLd") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.dVACLDxfReq") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.wbuCmMRo7QD") && !(song == "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.i9lCZRojBBW") && !(song == "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.WcQCPFQq5Cn") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.qbcCapSqQnp") && !(song.Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.ElLCFkjI2OK", "").Trim().Length < 2) && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.yCdCEKiCIRh") && !(song.Trim() == "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.zDfCOllq6NG") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.AknClMPqfq1") && !(song.Trim() == "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.2oMC49Zyihl") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.cfJCcfBZtfm") && !(song.Trim() == "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.SCJCTvWEM5i") && !song.ToLower().Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.eqgCJ3qvkj1") && !song.ToLower().Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.4DOCeBWZhdk") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.R2BCyH4S74k") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.6rFCH6bEaaZ") && !(song.Trim() == "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.xQfCCgaqnp6") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.EYACWsNRkIe") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.jzOCMGM1iQ9") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.Uv8CXJ8vg5b") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.ltsCqPgUWHQ") && !int.TryParse(song, out num) && !int.TryParse(song.Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.NjjCRgInHyM", ""), out num) && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.h69CJdoIYc5") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.2vQCxnpuKpV") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.7cyCCENW3ne") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.K1MCemWVOgX") && !song.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.Boyc8AycnZ1") && !int.TryParse(song.Replace("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.MI4CkHeOmUv", "").Trim(), out num);
        }
    }
}

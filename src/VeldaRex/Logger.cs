/*
 * Appends error reports, raw entries and history lines to log files, starting a new thread for
 * each call so callers do not wait on disk I/O. Error and raw entries go to per-day files in a
 * folder under the application base directory. The public entry points fill in that folder path
 * lazily before starting their thread. History lines go to a fixed relative path under the base
 * directory. Each kind has its own lock, so writes of one kind never overlap, while different
 * kinds can run at the same time.
 */
using System;
using System.IO;
using System.Threading;

namespace VeldaRex
{
    public static class Logger
    {
        /// <summary>
        /// Stays empty until an entry point that leads to WriteRaw first runs. If two threads
        /// compute it at once, both get the same string.
        /// </summary>
        private static string rawFolderPath = string.Empty;

        private static readonly object errorLock = new object();

        private static readonly object rawLock = new object();

        private static readonly object historyLock = new object();

        /// <summary>
        /// Built once, when the type is initialized, from DateTime.Today. A process left running
        /// past midnight keeps appending to the file named for the day it started.
        /// </summary>
        private static readonly string rawErrorPath = "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.KWeCiCuW1Pe" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.vxVC6HU6AlT") + DateTime.Today.Day.ToString("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.IWrCxUrhyoE") + "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.lv7CQAq3lUP";

        /// <summary>
        /// Uses the same date parts as the error file name, with different fixed text around them,
        /// so raw entries and errors go to separate files.
        /// </summary>
        private static readonly string rawLogPath = "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.udtCfFUgJ1B" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.TUZCDawNouS") + DateTime.Today.Day.ToString("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.5p4COA47N2L") + "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.Qk6CKqhmQSY";

        private static readonly string historyLogPath = "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.1u0CCRyDvVx";

        public static void OnHistoryWrite(string line)
        {
            // The lock in HistoryWrite keeps each line whole, but the separate threads do not
            // guarantee that lines are written in call order.
            var thread = new Thread(HistoryWrite);
            thread.Start(line);
        }

        public static void OnHistoryLogDone(string txt)
        {
            if (string.IsNullOrEmpty(rawFolderPath))
            {
                // This must be set before the thread starts, because WriteRaw combines it with the
                // file name and never computes it itself.
                rawFolderPath = RawFolderPath();
            }

            var thread = new Thread(RawWriteDone);
            thread.Start(txt);
        }

        public static void OnError(object sender, Exception ex, string from)
        {
            if (string.IsNullOrEmpty(rawFolderPath))
            {
                rawFolderPath = RawFolderPath();
            }

            var text = Environment.NewLine;
            // sender must not be null, because GetType is called on it here.
            text = string.Concat(text, "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.q7vCLPD9ElU" + sender.GetType().Name + Environment.NewLine);
            // string.Concat treats null elements as empty, so a missing Source or TargetSite
            // leaves a gap instead of throwing.
            text = string.Concat(new object[]
            {
                text,
                "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.cOZCQMQEbcd",
                ex.Source,
                "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.YK4CSNqUI4L",
                ex.TargetSite,
                Environment.NewLine
            });
            text = string.Concat(text, "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.LtfCR5NWRrP" + ex.GetType().ToString() + Environment.NewLine);
            text = string.Concat(text, "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.nIJCNHSXBoN" + ex.Message);
            // Unlike the overload without sender, this one joins the message and the from text
            // with no newline between them.
            text = string.Concat(text, "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.JfeCMBCmN0U" + from);
            var thread = new Thread(ErrorWrite);
            thread.Start(text);
        }

        public static void OnError(Exception ex, string from)
        {
            if (string.IsNullOrEmpty(rawFolderPath))
            {
                rawFolderPath = RawFolderPath();
            }

            var text = Environment.NewLine;
            text = string.Concat(new object[]
            {
                text,
                "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.h7rCU6rrhf4",
                ex.Source,
                "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.lI8COljBJus",
                ex.TargetSite,
                Environment.NewLine
            });
            text = string.Concat(text, "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.mIqC06OpyV7" + ex.GetType().ToString() + Environment.NewLine);
            text = string.Concat(new string[]
            {
                text,
                "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.tfQC6IK8jqu",
                ex.Message,
                Environment.NewLine,
                "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.8xNCJO0AYvA",
                from
            });
            var thread = new Thread(ErrorWrite);
            thread.Start(text);
        }

        private static string RawFolderPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory + "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.sbeCSyATf09";
        }

        private static void ErrorWrite(object text)
        {
            lock (errorLock)
            {
                // Error text gets an extra fixed prefix in addition to the timestamp prefix that
                // WriteRaw adds.
                WriteRaw(rawErrorPath, string.Concat("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.A1uCbfOhqgF", text));
            }
        }

        private static void RawWriteDone(object txt)
        {
            lock (rawLock)
            {
                WriteRaw(rawLogPath, txt.ToString());
            }
        }

        private static void HistoryWrite(object line)
        {
            lock (historyLock)
            {
                // History lines bypass WriteRaw, so they get no timestamp and do not depend on
                // rawFolderPath.
                RawHistoryWriteDone(historyLogPath, line.ToString());
            }
        }

        private static void RawHistoryWriteDone(string path, string line)
        {
            try
            {
                // The directory part of the full path is created when it is missing, so a relative
                // path with subfolders works on first use.
                if (!Directory.Exists(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory + path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory + path));
                }

                using (var fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + path, FileMode.Append))
                {
                    using (var streamWriter = new StreamWriter(fileStream))
                    {
                        streamWriter.WriteLine(line);
                        streamWriter.Close();
                    }

                    fileStream.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through OnError, which writes to the error file and not
                // back here, so a failing history write cannot loop. The tests are separate ifs,
                // so a path matching several fragments is reported more than once.
                if (path.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.xeaCMAtbLca"))
                {
                    OnError(ex, "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.h7hCCqLuOoj");
                }

                if (path.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.6iICtLkpJrE"))
                {
                    OnError(ex, "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.bCkCld05tFR");
                }

                if (path.Contains("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.NaAChu7P7IV"))
                {
                    OnError(ex, "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.Yn7Cm9ig1xW");
                }
            }
        }

        private static void WriteRaw(string path, string line)
        {
            // Every exception is swallowed, so a failed error or raw write is lost without any
            // report. Passing it to OnError would only lead back into this method.
            try
            {
                if (!Directory.Exists(rawFolderPath))
                {
                    Directory.CreateDirectory(rawFolderPath);
                }

                using (var fileStream = new FileStream(rawFolderPath + path, FileMode.Append))
                {
                    using (var streamWriter = new StreamWriter(fileStream))
                    {
                        // DateTime.Now is converted to text with the current culture's default
                        // format.
                        streamWriter.WriteLine("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.8OVCKwL3U70" + DateTime.Now + "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.MWXCNSTZtiD" + line);
                        streamWriter.Close();
                    }

                    fileStream.Dispose();
                }
            }
            catch
            {
            }
        }
    }
}

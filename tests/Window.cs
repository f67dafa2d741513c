/*
 * Runs the real form on a thread of its own and lets tests reach into it. The constructor starts a
 * single-threaded apartment thread with a message loop and waits for the form's first Shown event.
 * From then on, Run carries work onto that thread with Invoke, while Get, Call and Raise reach
 * private fields, private methods and protected handlers by reflection. The assembly attribute
 * runs tests one at a time, because they share the registry key, the folder's files and the ports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Stations;
using Un4seen.Bass;
using VeldaRex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The window as Launcher makes and runs it, on a thread of its own, with the test's folder
    /// beside it and the stations a test starts; it reaches the window's private parts by name.
    /// </summary>
    internal sealed class Window : IDisposable
    {
        /// <summary>The test's own folder stands for the one beside the program.</summary>
        internal static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        internal readonly Form1 Form;
        private readonly Thread thread;
        /// <summary>
        /// Every station started through Station is kept here, so Dispose can stop it once the
        /// window is gone.
        /// </summary>
        private readonly List<Station> stations = new List<Station>();

        internal Window()
        {
            Form1 shown = null;
            thread = new Thread(() =>
            {
                Application.EnableVisualStyles();
                var form = new Form1 { CurrentDirectory = Folder };
                // The form is handed out only once it has been shown, so its handle exists and
                // Invoke can reach its thread.
                form.Shown += (sender, e) => shown = form;
                Application.Run(form);
            });
            // Windows Forms needs a single-threaded apartment, and the apartment must be set
            // before the thread starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Form = Until(() => shown);
        }

        /// <summary>Saves the skin as the window's settings keep it, or removes them.</summary>
        internal static void SaveStyle(string style)
        {
            // Passing false keeps the delete from throwing when the key is absent, so a null style
            // leaves no settings at all.
            Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\DMRadioWorld", false);
            if (style == null) return;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\DMRadioWorld"))
            {
                key.SetValue("style", style);
            }
        }

        internal static void WriteSkin(string name)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "styles"));
            File.WriteAllText(Path.Combine(Folder, "styles", name), "");
        }

        internal static void WriteHistory(params string[] lines) =>
            File.WriteAllLines(Path.Combine(Folder, "history.ini"), lines);

        internal static T Until<T>(Func<T> probe, int seconds = 20)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            {
                T value = probe();
                // A probe is retried while it returns null or a boxed false. Any other value, even
                // 0, ends the wait, so a bool probe waits for true and a Size? probe waits for a
                // picture.
                if (value != null && !false.Equals(value)) return value;
            }
            throw new TimeoutException("Not seen in " + seconds + " s.");
        }

        /// <summary>A station on the port, its titles changing every so many seconds.</summary>
        internal Station Station(int port, double secondsEach, params string[] titles)
        {
            var station = new Station("Station " + port, port, 128, titles, secondsEach);
            station.Start();
            stations.Add(station);
            return station;
        }

        /// <summary>A log file's path, from the Logger's own hidden names.</summary>
        internal static string Logged(params string[] fields) =>
            string.Concat(fields.Select(field => (string)typeof(Logger).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)));

        /// <summary>The file's text once it holds all the wanted lines, else null.</summary>
        internal static string Holding(string path, params string[] wanted)
        {
            // A file not yet written counts as empty, so Holding returns null and Until keeps
            // polling.
            string text = File.Exists(path) ? File.ReadAllText(path) : "";
            return wanted.All(text.Contains) ? text : null;
        }

        internal void Play() => Run(() => Get<Button>("playButton").PerformClick());

        internal string CheckedSkin => Run(() => Get<ToolStripMenuItem>("skinMenuItem").DropDownItems.Cast<ToolStripMenuItem>().Single(item => item.Checked).Text);

        /// <summary>
        /// Invoke blocks until the delegate has run on the form's thread and hands back its result
        /// boxed.
        /// </summary>
        internal T Run<T>(Func<T> action) => (T)Form.Invoke(action);

        internal void Run(Action action) => Form.Invoke(action);

        /// <summary>
        /// The field is read on the caller's thread; callers that touch control properties wrap the
        /// call in Run.
        /// </summary>
        internal T Get<T>(string field) => (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        internal string Text(string control) => Run(() => Get<Control>(control).Text);

        internal int Rows => Run(() => Get<DataGridView>("historyGrid").Rows.Count);

        internal void Call(string method, params object[] args) =>
            Run(() => typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args));

        /// <summary>
        /// The handler is looked up on the control's runtime type and called on the control's own
        /// thread with the one event argument.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs args) =>
            control.Invoke((Action)(() => control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args })));

        public void Dispose()
        {
            Run(() =>
            {
                // The timers are stopped and BASS is freed before the form is disposed. Disposing
                // the form lets Application.Run return, so the Join below can end.
                Get<System.Timers.Timer>("reconnectTimer").Stop();
                Get<System.Timers.Timer>("elapsedTimer").Stop();
                Bass.BASS_Free();
                Form.Dispose();
            });
            // Join waits at most five seconds before the stations are stopped.
            thread.Join(5000);
            stations.ForEach(station => station.Stop());
        }
    }
}

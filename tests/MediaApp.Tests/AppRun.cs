/*
 * Starts the main window for a test the way the app starts it: it resets the static app state,
 * fills MyApp.args, shows a MainForm2 and pumps the message loop so its startup code runs. The
 * first run starts a single host process, kept in static fields, which lives until the window
 * collection's fixture calls StopHost. The host's standard output lines are gathered in hostLines,
 * which each run clears. Tests read and drive private members through the reflection helpers and
 * wait with PumpUntil rather than sleeping, since the window's work happens on the UI message
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using bravaRen;
using MediaApp.forms;

namespace MediaApp.Tests
{
    /// <summary>The window tests share one stand-in host, stopped after the last of them.</summary>
    [Xunit.CollectionDefinition("window")]
    public class WindowCollection : Xunit.ICollectionFixture<WindowCollection.HostFixture>
    {
        /// <summary>
        /// xUnit creates this once for the "window" collection and disposes it after that
        /// collection's last test, which is what stops the shared host process.
        /// </summary>
        public sealed class HostFixture : IDisposable
        {
            public void Dispose() => AppRun.StopHost();
        }
    }

    /// <summary>
    /// One run of the main window, started the way Program.Main starts it, on a fresh base folder,
    /// with the stand-in host (stubs/host.sh) reading the host window's FIFO.
    /// </summary>
    internal sealed class AppRun : IDisposable
    {
        /// <summary>
        /// The host process shared by all runs; null before the first AppRun and again after
        /// StopHost, so at most one runs at a time.
        /// </summary>
        private static Process host;
        /// <summary>
        /// Filled from OutputDataReceived on a background thread, so every read and write here
        /// takes the lock.
        /// </summary>
        private static readonly List<string> hostLines = new List<string>();

        /// <summary>
        /// A new folder under the temp path for each run, named mediaapp- plus 32 hex digits;
        /// Dispose deletes it with every file the test made.
        /// </summary>
        public readonly string BaseDir = Path.Combine(Path.GetTempPath(), "mediaapp-" + Guid.NewGuid().ToString("N"));
        public readonly MainForm2 Form;

        /// <summary>
        /// view becomes the fifth argument and aaid the sixth, and isAA is passed as the text
        /// "true" or "false". The host and the statics are prepared before the form is built
        /// because the form's startup reads them.
        /// </summary>
        public AppRun(string view, bool isAA = false, string language = "en", string aaid = "3")
        {
            StartHost();
            Directory.CreateDirectory(Path.Combine(BaseDir, "Pictures"));
            Directory.CreateDirectory(Path.Combine(BaseDir, "Documents"));
            // Makes culture-dependent formatting on the test thread independent of the machine's
            // settings.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            // These flags and the registry are static and outlive a run; tests run one at a time,
            // so resetting them here gives each run a clean start.
            SetFormStatic("isRecording", false);
            SetFormStatic("envReceived", false);
            MyApp.isAA = false;
            StudyEnvironmentManager.Init(new Dictionary<string, string>());
            StudyEnvironmentManager.AAliste.Clear();
            // Drops lines from earlier runs so that HostLines(n) counts only what this run caused.
            lock (hostLines) hostLines.Clear();
            // Order: language, AA flag, two further flags, start view, section ID, the value
            // stored in MyApp.AARef, study name, shown name, base folder. A '|' becomes a space,
            // so "Study|One" is read as "Study One".
            MyApp.args = new[] { language, isAA ? "true" : "false", "false", "false", view, aaid, "41", "Study|One", "Shown|Name", BaseDir };
            Form = new MainForm2();
            Form.Show();
            Pump(300);
        }

        /// <summary>
        /// Joined with backslashes the way MyApp builds its folder paths, so results compare equal
        /// to paths the window shows; an empty name gives the folder itself.
        /// </summary>
        public string Pictures(string name = "") => BaseDir + "\\Pictures\\" + name;
        public string Documents(string name = "") => BaseDir + "\\Documents\\" + name;

        /// <summary>
        /// A wrong field name makes GetField return null and the call fail with
        /// NullReferenceException; a wrong T fails the cast.
        /// </summary>
        public T Get<T>(string field) => (T)typeof(MainForm2).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        /// <summary>
        /// The overload is picked by each argument's runtime type, so no argument may be null; the
        /// default binder also accepts a base-type parameter, e.g. MainForm2 for an object sender.
        /// </summary>
        public object Call(string method, params object[] args) =>
            typeof(MainForm2).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(Form, args);

        /// <summary>A click as the user makes it, for controls without PerformClick.</summary>
        public static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>
        /// Settings is internal to the app assembly, so its Default instance is fetched by name;
        /// indexing it by a setting name reads the stored value.
        /// </summary>
        public static System.Configuration.ApplicationSettingsBase Settings =>
            (System.Configuration.ApplicationSettingsBase)typeof(MainForm2).Assembly.GetType("MediaApp.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>
        /// The condition is never true, so this always waits the full time and the false result is
        /// dropped.
        /// </summary>
        public static void Pump(int milliseconds) => PumpUntil(() => false, milliseconds);

        /// <summary>
        /// Pumps every 10 ms and returns true once done holds, or false after the timeout. It never
        /// throws, so callers that need success wrap it in Assert.True. done is tested first, so a
        /// condition that already holds returns at once.
        /// </summary>
        public static bool PumpUntil(Func<bool> done, int timeoutMilliseconds = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.ElapsedMilliseconds > timeoutMilliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>The messages the stand-in host has received since this run started.</summary>
        public static string[] HostLines(int expected)
        {
            // Waits up to 5 s for at least expected lines, then returns whatever arrived, fewer or
            // more, so the caller's assertion shows any shortfall.
            PumpUntil(() => { lock (hostLines) return hostLines.Count >= expected; }, 5000);
            lock (hostLines) return hostLines.ToArray();
        }

        public static void SetFormStatic(string property, bool value) =>
            typeof(EvvivanForm).GetProperty(property, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);

        /// <summary>
        /// Runs the host script once and waits for it to create the FIFO. The path is published in
        /// HOST_WINDOW_FIFO only after that wait; StopHost reads it back from there.
        /// </summary>
        private static void StartHost()
        {
            if (host != null)
                return;
            string fifo = Path.Combine(Path.GetTempPath(), "host-window-" + Guid.NewGuid().ToString("N"));
            // Five levels up from the test output folder to the folder that holds the host script.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/host.sh"));
            host = Process.Start(new ProcessStartInfo("bash", $"\"{script}\" \"{fifo}\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Attached before BeginOutputReadLine so no line is missed; a null Data marks the end
            // of the stream.
            host.OutputDataReceived += (s, e) => { if (e.Data != null) lock (hostLines) hostLines.Add(e.Data); };
            host.BeginOutputReadLine();
            PumpUntil(() => File.Exists(fifo), 5000);
            Environment.SetEnvironmentVariable("HOST_WINDOW_FIFO", fifo);
        }

        /// <summary>
        /// Clearing the field lets a later StartHost start a fresh host.
        /// </summary>
        public static void StopHost()
        {
            if (host == null)
                return;
            string fifo = Environment.GetEnvironmentVariable("HOST_WINDOW_FIFO");
            host.Kill();
            host.WaitForExit();
            host = null;
            File.Delete(fifo);
        }

        public void Dispose()
        {
            // Cleared first because the window stays open while isRecording is set (see
            // CloseMediaAppClosesUnlessRecordingAndTellsTheHost); the pump then lets the close
            // finish before the folder is deleted.
            SetFormStatic("isRecording", false);
            Form.Close();
            Form.Dispose();
            Pump(100);
            Directory.Delete(BaseDir, true);
        }
    }
}

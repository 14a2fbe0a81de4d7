/*
 * Drives the main window with the messages the host sends. Each test builds a WM_COPYDATA message
 * by hand and passes it straight to the form's WndProc, then checks the static registry, the
 * controls and the lines the host receives back. Because WndProc is called directly, each message
 * is handled before Send returns, so asserts can follow at once. Each host answer starts with two
 * numbers: the length of its command part and the length of the whole text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using bravaRen;
using MediaApp.forms;
using Xunit;

namespace MediaApp.Tests
{
    [Collection("window")]
    public class HostMessageTests
    {
        /// <summary>Hands the window a WM_COPYDATA as the host lays it out: dwData is the offset of the environment bytes.</summary>
        private static void Send(MainForm2 form, string payload, int dwData)
        {
            // cbData takes the byte count; these payloads are ASCII, so bytes and characters
            // match.
            byte[] bytes = Encoding.UTF8.GetBytes(payload);
            IntPtr data = Marshal.AllocHGlobal(bytes.Length);
            // COPYDATASTRUCT: dwData at 0, the 32-bit cbData at IntPtr.Size and lpData at
            // 2*IntPtr.Size. That is 24 bytes in a 64-bit process, with padding after cbData, and
            // 12 in a 32-bit one.
            IntPtr copyData = Marshal.AllocHGlobal(3 * IntPtr.Size);
            try
            {
                Marshal.Copy(bytes, 0, data, bytes.Length);
                Marshal.WriteIntPtr(copyData, 0, new IntPtr(dwData));
                Marshal.WriteInt32(copyData, IntPtr.Size, bytes.Length);
                Marshal.WriteIntPtr(copyData, 2 * IntPtr.Size, data);
                // wParam, the sender's window handle, stays zero; both blocks are freed only after
                // WndProc returns, since the form reads them during the call.
                WndProc(form, Message.Create(form.Handle, 0x004A, IntPtr.Zero, copyData));
            }
            finally
            {
                Marshal.FreeHGlobal(copyData);
                Marshal.FreeHGlobal(data);
            }
        }

        /// <summary>
        /// WndProc is protected on Form; invoking it through reflection still reaches MainForm2's
        /// override if it has one.
        /// </summary>
        private static void WndProc(MainForm2 form, Message message) =>
            typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { message });

        [Fact]
        public void EnvironmentFillsTheRegistryAndTheListAndIsAnsweredInAAMode()
        {
            using (var run = new AppRun("List", isAA: true))
            {
                File.WriteAllText(run.Pictures("aa.jpg"), "jpg");
                File.WriteAllText(run.Pictures("study.jpg"), "jpg");

                // dwData 12 is the length of "Environment;", where the pairs begin. In AA mode
                // with section 3, only the BildAA3 picture reaches the list, not Bild-B0001.
                Send(run.Form, "Environment;BildAA3-3-0001=aa.jpg?3?;Bild-B0001=study.jpg?3?;BildtextAA3-3-0001=t;", 12);

                Assert.Equal("aa.jpg?3?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("BildAA3-3-0001")]);
                Assert.Equal("t", StudyEnvironmentManager.otherPairs["BildtextAA3-3-0001"]);
                Assert.Equal(new[] { "aa.jpg" }, run.Get<ListBox>("lstBx").Items.Cast<string>());
                // 13 is the length of "env received;", and 23 adds the 10 characters of
                // "test=true;".
                Assert.Equal(new[] { "13 23 env received;test=true;" }, AppRun.HostLines(1));
            }
        }

        [Fact]
        public void SaveEnvironmentAnswersWithTheEnvironmentAndTakesTheNewNames()
        {
            using (var run = new AppRun("List"))
            {
                StudyEnvironmentManager.Init(new System.Collections.Generic.Dictionary<string, string> { { "Studie", "old" } });
                string names = "New Study;New Shown;";

                // Here dwData is names.Length, 20 for "New Study;New Shown;", and the payload ends
                // with a NUL byte.
                Send(run.Form, "saveEnvironment;" + names + "Bild-B0001=x.jpg?1?;" + "\0", names.Length);

                // The reply carries the environment set before the message, not the new pair; 17
                // is "EnvironmentSaved;" and 28 adds "Studie=old;".
                Assert.Equal(new[] { "17 28 EnvironmentSaved;Studie=old;" }, AppRun.HostLines(1));
                Assert.Equal("New Study", MyApp.studienName);
                Assert.Equal("New Shown", run.Get<Label>("lblStudyName").Text);
                Assert.Equal("x.jpg?1?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Bild-B0001")]);
            }
        }

        [Fact]
        public void AANrAndAAANzeigeSetTheSectionTheFileNameAndTheFlags()
        {
            using (var run = new AppRun("Audio", isAA: true))
            {
                // Sets section 7 and reference 61, after which the current file name holds the
                // study name and section. The upper-case "TRUE" in the next message is accepted as
                // true.
                Send(run.Form, "AANr;7;61", 0);
                Send(run.Form, "AAANzeige;TRUE;false", 0);

                Assert.Equal("7", MyApp.AAID);
                Assert.Equal("61", MyApp.AARef);
                Assert.StartsWith("Study One_7_", FileNameManager.CurrentName);
                Assert.True(MyApp.showAA);
                Assert.False(MyApp.isSeitenNr);
            }
        }

        [Fact]
        public void ActivateSentTwiceRestoresTheMinimizedWindowOnlyOnce()
        {
            using (var run = new AppRun("List"))
            {
                // After the restore the window is minimized again and must stay so for 2 s, so the
                // second ACTIVATE may not restore it a second time later.
                run.Form.WindowState = FormWindowState.Minimized;
                Send(run.Form, "ACTIVATE;", 0);
                Send(run.Form, "ACTIVATE;", 0);
                Assert.True(AppRun.PumpUntil(() => run.Form.WindowState == FormWindowState.Normal, 3000));

                AppRun.Pump(900);
                run.Form.WindowState = FormWindowState.Minimized;
                AppRun.Pump(2000);

                Assert.Equal(FormWindowState.Minimized, run.Form.WindowState);
            }
        }

        [Fact]
        public void CloseMediaAppClosesUnlessRecordingAndTellsTheHost()
        {
            using (var run = new AppRun("List"))
            {
                StudyEnvironmentManager.Init(new System.Collections.Generic.Dictionary<string, string> { { "Studie", "S" } });
                // While isRecording is set, the window stays open and sends nothing: HostLines
                // below must hold only the later close answer.
                AppRun.SetFormStatic("isRecording", true);
                Send(run.Form, "closeMediaApp;", 0);
                Assert.False(run.Form.IsDisposed);

                AppRun.SetFormStatic("isRecording", false);
                Send(run.Form, "closeMediaApp;", 0);

                Assert.True(run.Form.IsDisposed);
                // 16 is the length of "MediaApp closed;", and 25 adds "Studie=S;".
                Assert.Equal(new[] { "16 25 MediaApp closed;Studie=S;" }, AppRun.HostLines(1));
            }
        }

        [Fact]
        public void ACaptureInAAModeAndTheCloseAfterItReachTheHost()
        {
            using (var run = new AppRun("Picture", isAA: true))
            {
                // An empty environment still counts as received; the wait below relies on the
                // snapshot button becoming enabled after it.
                Send(run.Form, "Environment;", 12);
                AppRun.PumpUntil(() => run.Get<Button>("btnSnapshot").Enabled);
                run.Get<Button>("btnSnapshot").PerformClick();
                string name = Path.GetFileName(Directory.GetFiles(Path.Combine(run.BaseDir, "Pictures")).Single());
                // In AA mode the section ID, 3 from AppRun's default, sits between the study name
                // and the time.
                Assert.Matches(@"^Study One_3_\d+\.jpg$", name);

                run.Form.Close();

                // Expected in order: the environment acknowledgment, the update after the capture,
                // then the close answer repeating the new picture pair.
                string[] lines = AppRun.HostLines(3);
                Assert.Contains(" env received;", lines[0]);
                // 12 is the length of "update a5PC;".
                Assert.StartsWith("12 ", lines[1]);
                Assert.Contains(" update a5PC;BildAA3-3-0001=" + name + "?", lines[1]);
                Assert.Contains(";BildtextAA3-3-0001=Photo from a6 Windows;", lines[1]);
                Assert.Contains(" MediaApp closed;BildAA3-3-0001=" + name + "?", lines[2]);
            }
        }

        [Fact]
        public void WithoutTheEnvironmentAAModeGivesUpAfterTenSeconds()
        {
            using (var run = new AppRun("Picture", isAA: true))
            {
                var warning = run.Get<ToolStripLabel>("toolStripLabelWarning");
                AppRun.Pump(1300);
                Assert.Equal("Data synchronisation in progress.", warning.Text);
                Assert.True(run.Get<ToolStrip>("toolStrip1").Visible);

                // Supplies ticks 2 to 10, nine calls, instead of waiting nine more seconds; the
                // first tick is expected within the 1.3 s pump above.
                for (int tick = 2; tick <= 10; tick++)
                    run.Call("timerEnvReceived_Tick", run.Form, EventArgs.Empty);

                Assert.Equal("Data synchronisation failed. ", warning.Text);
                Assert.True(run.Get<Label>("lblNoEventReceveid").Visible);
                Assert.False(run.Get<Button>("btnSnapshot").Enabled);
                Assert.True(run.Get<Label>("lblNoFoto").Visible);
            }
        }

        [Fact]
        public void ADeviceChangeWithAnotherCameraCountShowsTheNewHardwareWarning()
        {
            using (var run = new AppRun("List"))
            {
                // 0x219 is the device-change message; with the camera count unchanged, no warning
                // appears.
                WndProc(run.Form, Message.Create(run.Form.Handle, 0x219, IntPtr.Zero, IntPtr.Zero));
                Assert.False(run.Get<ToolStrip>("toolStrip1").Visible);

                // 3 differs from the two cameras listed at start; the variable is cleared in
                // finally so later runs see the default count.
                Environment.SetEnvironmentVariable("STANDIN_CAMERAS", "3");
                try
                {
                    WndProc(run.Form, Message.Create(run.Form.Handle, 0x219, IntPtr.Zero, IntPtr.Zero));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("STANDIN_CAMERAS", null);
                }

                Assert.True(run.Get<ToolStrip>("toolStrip1").Visible);
                Assert.Equal("WARNING! New hardware detected. The app must be restarted", run.Get<ToolStripLabel>("toolStripLabelWarning").Text);
            }
        }
    }
}

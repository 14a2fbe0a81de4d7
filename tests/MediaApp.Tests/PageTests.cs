/*
 * Exercises each media page with the devices the app finds: the photo page takes and deletes
 * snapshots, the video page records with and without compression, and the audio page tests the
 * microphone, records and plays back. Each recording is checked on disk, in
 * StudyEnvironmentManager's registry with its caption, and again after deletion. Recording length
 * is set by pumping until the page's clock label shows a value. Some tests set environment
 * variables read during device setup and clear them in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using bravaRen;
using Camera_NET;
using NAudio.Wave;
using Xunit;

namespace MediaApp.Tests
{
    [Collection("window")]
    public class PageTests
    {
        /// <summary>
        /// File names without the folder, in the order Directory.GetFiles gives them.
        /// </summary>
        private static string[] Files(string folder) => Directory.GetFiles(folder).Select(Path.GetFileName).ToArray();

        [Fact]
        public void PhotoPageListsCamerasTakesRegistersAndDeletesSnapshots()
        {
            using (var run = new AppRun("Picture"))
            {
                var cameras = run.Get<ComboBox>("cBxPhotoCameras");
                var resolutions = run.Get<ComboBox>("cBxPhotoResolutions");
                var camera = run.Get<CameraControl>("cameraControl");
                Assert.Equal(new[] { "Stand-in camera 1", "Stand-in camera 2" }, cameras.Items.Cast<string>());

                // Each choice is saved to the settings as its index.
                cameras.SelectedIndex = 1;
                resolutions.SelectedIndex = 2;
                AppRun.Pump(1200);

                Assert.Equal(1, camera.Moniker.Number);
                Assert.Equal("800x600", camera.Resolution.ToString());
                // Index 2 of the resolution list is 800x600.
                Assert.Equal(new[] { "320x240", "640x480", "800x600" }, resolutions.Items.Cast<string>());
                Assert.Equal(1, AppRun.Settings["cBxPhotoCameras"]);
                Assert.Equal(2, AppRun.Settings["cBxPhotoResolutions"]);

                run.Get<Button>("btnSnapshot").PerformClick();

                // Outside AA mode the name is study name, underscore and digits, with no section.
                string name = Assert.Single(Files(run.Pictures()));
                Assert.Matches(@"^Study One_\d+\.jpg$", name);
                Assert.Equal(run.Pictures(name), run.Get<LinkLabel>("lblPicturePath").Text);
                // The shown image has the width of the chosen 800x600 resolution.
                Assert.Equal(800, run.Get<PictureBox>("pbSnapShot").Image.Width);
                using (var stream = File.OpenRead(Path.Combine(run.BaseDir, "Pictures", name)))
                using (var saved = System.Drawing.Image.FromStream(stream))
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, saved.RawFormat);
                // The value is the file name followed by '?' and a size suffix; the caption sits
                // under the matching -T key.
                Assert.StartsWith(name + "?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Bild-B0001")]);
                Assert.Equal("Photo from a6 Windows", StudyEnvironmentManager.otherPairs["Bild-T0001"]);

                run.Get<Button>("btnDeletePic").PerformClick();

                Assert.Empty(Files(run.Pictures()));
                Assert.Empty(StudyEnvironmentManager.attachmentsPairs);

                // With the camera closed, the click handler is called directly and must neither
                // write a file nor register anything.
                camera.CloseCamera();
                run.Call("btnSnapshot_Click", run.Form, EventArgs.Empty);
                Assert.Empty(Files(run.Pictures()));
                Assert.Empty(StudyEnvironmentManager.attachmentsPairs);
            }
        }

        [Fact]
        public void VideoPageRecordsConvertsRegistersAndDeletes()
        {
            using (var run = new AppRun("Video"))
            {
                var cameras = run.Get<ComboBox>("cBxVideoCameras");
                var record = run.Get<RoundCheckBox>("btnVideoRecord");
                Assert.Equal(new[] { "Stand-in camera 1", "Stand-in camera 2" }, cameras.Items.Cast<string>());
                Assert.Equal(new[] { "Stand-in microphone 1", "Stand-in microphone 2" }, run.Get<ComboBox>("cBxVideoMicrophones").Items.Cast<string>());
                // Compression is off first, so the first recording is stored as captured.
                run.Get<CheckBox>("ckBxCompress").Checked = false;
                cameras.SelectedIndex = 1;
                Assert.Equal(1, AppRun.Settings["cBxVideoCameras"]);

                AppRun.Click(record);
                // A clock of 00:02 means about two seconds were recorded; the duration check below
                // allows 1.5 to 4.5 s.
                Assert.True(AppRun.PumpUntil(() => run.Get<Label>("lblTime").Text == "00:02", 5000));
                AppRun.Click(record);
                // Registration can trail the second click, so the test waits for the pair.
                AppRun.PumpUntil(() => StudyEnvironmentManager.attachmentsPairs.Count == 1);

                string name = Assert.Single(Files(run.Documents()));
                Assert.Matches(@"^Study One_\d+\.avi$", name);
                Assert.InRange(FFMpegCore.FFProbe.Analyse(Path.Combine(run.BaseDir, "Documents", name)).Duration.TotalSeconds, 1.5, 4.5);
                Assert.StartsWith(name + "?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Doc-D0001")]);
                Assert.Equal("Video from a6 Windows", StudyEnvironmentManager.otherPairs["Doc-T0001"]);

                var progress = run.Get<ProgressBar>("pbFileConversion");
                bool progressShown = false;
                // Records whether the bar was ever visible, since conversion may start and end
                // between pumps.
                progress.VisibleChanged += (s, e) => progressShown |= progress.Visible;
                run.Get<CheckBox>("ckBxCompress").Checked = true;
                Assert.Equal(true, AppRun.Settings["compressVideo"]);
                AppRun.Click(record);
                AppRun.Pump(1500);
                AppRun.Click(record);
                // Conversion comes before registration, so up to 20 s are allowed.
                Assert.True(AppRun.PumpUntil(() => StudyEnvironmentManager.attachmentsPairs.Count == 2, 20000));

                Assert.True(progressShown);
                Assert.False(progress.Visible);
                // Exactly one file other than the first recording, so only the converted file is
                // kept from the second recording.
                string converted = Assert.Single(Files(run.Documents()), n => n != name);
                Assert.Matches(@"^Study One_\d+\.avi$", converted);
                Assert.Equal("mpeg4", FFMpegCore.FFProbe.Analyse(Path.Combine(run.BaseDir, "Documents", converted)).PrimaryVideoStream.CodecName);
                Assert.StartsWith(converted + "?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Doc-D0002")]);

                // Removes the second recording: its file and Doc-D0002 go, while the first file
                // and Doc-D0001 stay.
                run.Get<Button>("btnDeleteVideo").PerformClick();

                Assert.Equal(new[] { name }, Files(run.Documents()));
                Assert.Equal(new[] { "Doc-D0001" }, StudyEnvironmentManager.attachmentsPairs.Keys.Select(k => k.ToString()));
            }
        }

        [Fact]
        public void VideoPageOpensWithoutAnMjpegCompressor()
        {
            // Only an mpeg4 compressor is offered, and the video page must still open with
            // recording possible.
            Environment.SetEnvironmentVariable("STANDIN_VIDEO_COMPRESSORS", "mpeg4");
            try
            {
                using (var run = new AppRun("Picture"))
                {
                    // Runs the video device setup again before switching to the video page.
                    run.Call("prepareVideoDevices");
                    run.Get<Button>("btnVideo").PerformClick();
                    AppRun.Pump(300);

                    Assert.True(run.Get<RoundCheckBox>("btnVideoRecord").Enabled);
                    Assert.False(run.Get<Label>("lblNoVideo").Visible);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("STANDIN_VIDEO_COMPRESSORS", null);
            }
        }

        [Fact]
        public void AudioPageListsAMicrophoneThatCoreAudioDoesNotNameByItsOwnName()
        {
            // With one capture endpoint, the first microphone is listed under the endpoint's
            // "Microphone (...)" name and the second under its own name.
            Environment.SetEnvironmentVariable("STANDIN_CAPTURE_ENDPOINTS", "1");
            try
            {
                using (var run = new AppRun("Audio"))
                {
                    Assert.Equal(new[] { "Microphone (Stand-in microphone 1)", "Stand-in microphone 2" },
                        run.Get<ComboBox>("cBxAudioMicrophones").Items.Cast<string>());
                    Assert.True(run.Get<RoundCheckBox>("btnAudioRecord").Enabled);
                    Assert.False(run.Get<Label>("lblNoMicrophone").Visible);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("STANDIN_CAPTURE_ENDPOINTS", null);
            }
        }

        [Fact]
        public void AudioPageTestsTheMicrophoneRecordsPlaysAndDeletes()
        {
            using (var run = new AppRun("Audio"))
            {
                var microphones = run.Get<ComboBox>("cBxAudioMicrophones");
                var level = run.Get<ProgressBar>("prBrMic");
                var micTest = run.Get<JCS.ToggleSwitch>("tSMicTest");
                var record = run.Get<RoundCheckBox>("btnAudioRecord");
                var play = run.Get<CheckBox>("btnAudioPlay");
                Assert.Equal(2, microphones.Items.Count);
                // Contains, not Equal, because the listed name may carry the endpoint prefix seen
                // in the previous test.
                Assert.Contains("Stand-in microphone 2", (string)microphones.Items[1]);
                microphones.SelectedIndex = 1;
                Assert.Equal(1, AppRun.Settings["cBxAudioMicrophones"]);

                // Starts from off so that the click below turns the test on.
                micTest.Checked = false;
                AppRun.Click(micTest);
                Assert.True(level.Visible);
                Assert.Equal(true, AppRun.Settings["tSMicTest"]);
                // Eight level readings 200 ms apart; more than two distinct values show the meter
                // follows the input, and the readings appear in the failure message.
                var levels = Enumerable.Range(0, 8).Select(i => { AppRun.Pump(200); return level.Value; }).ToArray();
                Assert.True(levels.Distinct().Count() > 2, string.Join(",", levels));
                AppRun.Click(micTest);
                Assert.False(level.Visible);

                AppRun.Click(record);
                Assert.True(AppRun.PumpUntil(() => run.Get<Label>("lblAudioTime").Text == "00:02", 5000));
                AppRun.Click(record);

                string name = Assert.Single(Files(run.Documents()));
                Assert.Matches(@"^Study One_\d+\.wav$", name);
                using (var reader = new WaveFileReader(Path.Combine(run.BaseDir, "Documents", name)))
                {
                    // About two seconds of audio, at 16 bits per sample.
                    Assert.InRange(reader.TotalTime.TotalSeconds, 1.8, 4);
                    Assert.Equal(16, reader.WaveFormat.BitsPerSample);
                }
                Assert.StartsWith(name + "?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Doc-D0001")]);
                Assert.Equal("Audio from a6 Windows", StudyEnvironmentManager.otherPairs["Doc-T0001"]);

                play.Checked = true;
                var trackBar = run.Get<TrackBar>("trcBar");
                Assert.True(trackBar.Visible);
                // The track bar value is 1 when the clock shows 00:01.
                Assert.True(AppRun.PumpUntil(() => run.Get<Label>("lblAudioTime").Text == "00:01", 3000));
                Assert.Equal(1, trackBar.Value);
                // When playback ends, the play button unchecks, the clock returns to 00:00 and the
                // track bar hides.
                Assert.True(AppRun.PumpUntil(() => !play.Checked, 5000));
                Assert.Equal("00:00", run.Get<Label>("lblAudioTime").Text);
                Assert.False(trackBar.Visible);

                run.Get<Button>("btnDeleteAudio").PerformClick();

                Assert.Empty(Files(run.Documents()));
                Assert.Empty(StudyEnvironmentManager.attachmentsPairs);
            }
        }
    }
}

// Stand-in for the DirectX.Capture library (DirectShow capture devices); these machines have none.
// Only what MainForm2 uses. The cameras and microphones are as many as STANDIN_CAMERAS and
// STANDIN_MICROPHONES say (2 when unset), and the video compressors are the ffmpeg codecs that
// STANDIN_VIDEO_COMPRESSORS lists (mpeg4,mjpeg when unset); a recording runs Debian's ffmpeg on its
// own test sources (a test pattern and a tone) at real-time pace into the file.
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Stubs;

namespace DirectX.Capture
{
    public class Filter
    {
        internal Filter(string name, string source) { Name = name; Source = source; }
        public string Name { get; }
        /// <summary>The ffmpeg source or codec behind the device.</summary>
        internal string Source { get; }
        internal int Number { get; set; }
    }

    public class FilterCollection : Collection<Filter> { }

    public class Filters
    {
        public FilterCollection VideoInputDevices { get; } = new FilterCollection();
        public FilterCollection AudioInputDevices { get; } = new FilterCollection();
        public FilterCollection VideoCompressors { get; } = new FilterCollection();
        public FilterCollection AudioCompressors { get; } = new FilterCollection { new Filter("Stand-in PCM", "pcm_s16le") };

        public Filters()
        {
            for (int i = 0; i < StandIn.DeviceCount("STANDIN_CAMERAS"); i++)
                VideoInputDevices.Add(new Filter("Stand-in camera " + (i + 1), "testsrc") { Number = i });
            for (int i = 0; i < StandIn.DeviceCount("STANDIN_MICROPHONES"); i++)
                AudioInputDevices.Add(new Filter("Stand-in microphone " + (i + 1), "sine") { Number = i });
            foreach (string codec in (Environment.GetEnvironmentVariable("STANDIN_VIDEO_COMPRESSORS") ?? "mpeg4,mjpeg").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                VideoCompressors.Add(new Filter("Stand-in " + codec.ToUpperInvariant() + " Compressor", codec));
        }
    }

    public class VideoCapabilities
    {
        public Size MaxFrameSize { get; internal set; }
        public double MaxFrameRate { get; internal set; }
    }

    public class Capture : IDisposable
    {
        private Control previewWindow;
        private Process recorder;

        public Capture(Filter videoDevice, Filter audioDevice)
        {
            VideoDevice = videoDevice;
            AudioDevice = audioDevice;
            int camera = videoDevice?.Number ?? 0;
            VideoCaps = new VideoCapabilities
            {
                MaxFrameSize = camera % 2 == 0 ? new Size(640, 480) : new Size(320, 240),
                MaxFrameRate = camera % 2 == 0 ? 25 : 15
            };
            FrameSize = new Size(320, 240);
            FrameRate = 15;
        }

        public Filter VideoDevice { get; }
        public Filter AudioDevice { get; }
        public Filter VideoCompressor { get; set; }
        public Size FrameSize { get; set; }
        public double FrameRate { get; set; }
        public VideoCapabilities VideoCaps { get; }
        public string Filename { get; set; }
        public bool Cued { get; private set; }

        /// <summary>The control that shows which devices are live.</summary>
        public Control PreviewWindow
        {
            get { return previewWindow; }
            set
            {
                if (previewWindow != null)
                {
                    previewWindow.Paint -= PaintPreview;
                    previewWindow.Invalidate();
                }
                previewWindow = value;
                if (previewWindow != null)
                {
                    previewWindow.Paint += PaintPreview;
                    previewWindow.Invalidate();
                }
            }
        }

        private void PaintPreview(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(30, 60, 120));
            string text = (VideoDevice?.Name ?? "") + "\n" + (AudioDevice?.Name ?? "") + (recorder != null ? "\n● REC" : "");
            e.Graphics.DrawString(text, previewWindow.Font, Brushes.White, 10, 10);
        }

        public void Cue()
        {
            Cued = true;
        }

        /// <summary>Records into Filename until Stop.</summary>
        public void Start()
        {
            if (recorder != null)
                return;
            string video = VideoDevice == null ? "" : $"-re -f lavfi -i {VideoDevice.Source}=size={FrameSize.Width}x{FrameSize.Height}:rate={FrameRate} ";
            string audio = AudioDevice == null ? "" : $"-re -f lavfi -i {AudioDevice.Source}=frequency={440 + 110 * AudioDevice.Number}:sample_rate=44100 ";
            string codec = $"-c:v {VideoCompressor?.Source ?? "rawvideo"} -q:v 4 -c:a pcm_s16le";
            recorder = Process.Start(new ProcessStartInfo("ffmpeg", $"-hide_banner -loglevel error -y {video}{audio}{codec} \"{StandIn.ToolPath(Filename)}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true
            });
            Cued = false;
            previewWindow?.Invalidate();
        }

        /// <summary>Ends the recording and returns when the file is closed.</summary>
        public void Stop()
        {
            if (recorder == null)
                return;
            if (!recorder.HasExited)
            {
                recorder.StandardInput.Write("q");
                recorder.StandardInput.Flush();
                recorder.WaitForExit();
            }
            recorder.Dispose();
            recorder = null;
            previewWindow?.Invalidate();
        }

        public void Dispose()
        {
            Stop();
            PreviewWindow = null;
        }
    }
}

// Stand-in for the Camera_NET library (DirectShow cameras); these machines have no camera. Only the
// members MainForm2 and its designer use. The cameras are as many as STANDIN_CAMERAS says (2 when
// unset); each draws frames from its name and the current time.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stubs;

namespace Camera_NET
{
    /// <summary>The moniker that names one stand-in camera.</summary>
    public class CameraMoniker
    {
        public CameraMoniker(int number) { Number = number; }
        public int Number { get; }
        public string Name => "Stand-in camera " + (Number + 1);
    }

    public class DsDevice
    {
        public DsDevice(CameraMoniker moniker) { Mon = moniker; }
        public CameraMoniker Mon { get; }
        public string Name => Mon.Name;
    }

    public class CameraChoice
    {
        public List<DsDevice> Devices { get; } = new List<DsDevice>();

        public void UpdateDeviceList()
        {
            Devices.Clear();
            for (int i = 0; i < StandIn.DeviceCount("STANDIN_CAMERAS"); i++)
                Devices.Add(new DsDevice(new CameraMoniker(i)));
        }
    }

    public class Resolution : IComparable<Resolution>
    {
        public Resolution(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }

        public int CompareTo(Resolution other)
        {
            if (other == null)
                return 1;
            int byArea = (Width * Height).CompareTo(other.Width * other.Height);
            return byArea != 0 ? byArea : Width.CompareTo(other.Width);
        }

        public override string ToString() => Width + "x" + Height;
    }

    public class ResolutionList : List<Resolution> { }

    public static class Camera
    {
        /// <summary>Even-numbered cameras go up to 1280x720, odd ones up to 800x600.</summary>
        public static ResolutionList GetResolutionList(CameraMoniker moniker)
        {
            var list = new ResolutionList { new Resolution(320, 240), new Resolution(640, 480) };
            list.Add(moniker.Number % 2 == 0 ? new Resolution(1280, 720) : new Resolution(800, 600));
            return list;
        }
    }

    /// <summary>Shows the open camera's frames, about five a second.</summary>
    public class CameraControl : UserControl
    {
        private readonly Timer frameTimer = new Timer { Interval = 200 };

        public CameraControl()
        {
            DoubleBuffered = true;
            frameTimer.Tick += (s, e) => Invalidate();
        }

        public CameraMoniker Moniker { get; private set; }
        public Resolution Resolution { get; private set; }
        public bool CameraCreated { get; private set; }
        /// <summary>Where DirectShow would log; the stand-in has no DirectShow and logs nothing.</summary>
        public string DirectShowLogFilepath { get; set; }

        /// <summary>Opens the camera at the resolution; null takes its first one.</summary>
        public void SetCamera(CameraMoniker moniker, Resolution resolution)
        {
            CloseCamera();
            Moniker = moniker;
            Resolution = resolution ?? Camera.GetResolutionList(moniker)[0];
            CameraCreated = true;
            frameTimer.Start();
            Invalidate();
        }

        public void CloseCamera()
        {
            frameTimer.Stop();
            CameraCreated = false;
            Moniker = null;
            Resolution = null;
            Invalidate();
        }

        /// <summary>A new frame at the current resolution, or null when no camera is open.</summary>
        public Bitmap SnapshotSourceImage()
        {
            if (!CameraCreated)
                return null;
            var frame = new Bitmap(Resolution.Width, Resolution.Height);
            using (var g = Graphics.FromImage(frame))
                DrawFrame(g, new Rectangle(0, 0, frame.Width, frame.Height));
            return frame;
        }

        private void DrawFrame(Graphics g, Rectangle area)
        {
            DateTime now = DateTime.Now;
            using (var background = new LinearGradientBrush(area, Color.FromArgb(30, 60, 120), Color.FromArgb(40 + now.Second * 3, 140, 90), 45f))
                g.FillRectangle(background, area);
            using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(8, area.Height / 12f)))
            {
                g.DrawString(Moniker.Name, font, Brushes.White, area.X + 10, area.Y + 10);
                g.DrawString(now.ToString("HH:mm:ss.fff") + "  " + Resolution, font, Brushes.White, area.X + 10, area.Y + 20 + font.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (CameraCreated)
                DrawFrame(e.Graphics, ClientRectangle);
            else
                e.Graphics.Clear(Color.Black);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                frameTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}

// Stand-in for the parts of NAudio that call winmm.dll and Windows Core Audio (WaveIn, WaveOut,
// MMDeviceEnumerator); these machines have neither those libraries nor sound devices. The
// microphones are as many as STANDIN_MICROPHONES says (2 when unset) and deliver a generated tone
// at real-time pace; Core Audio lists as many of them as STANDIN_CAPTURE_ENDPOINTS says (all when
// unset). The speaker reads what it is given at playback speed and discards it. The rest of NAudio
// is the real NAudio.Core package.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using NAudio.Wave;
using Stubs;

namespace NAudio.Wave
{
    public struct WaveInCapabilities
    {
        public WaveInCapabilities(string productName) { ProductName = productName; }
        public string ProductName { get; }
    }

    /// <summary>A stand-in microphone. Its events are raised on the synchronization context that started it.</summary>
    public class WaveIn : IWaveIn
    {
        private const int BufferMilliseconds = 100;
        private Thread worker;
        private volatile bool recording;
        private SynchronizationContext context;

        public static int DeviceCount => StandIn.DeviceCount("STANDIN_MICROPHONES");

        public static WaveInCapabilities GetCapabilities(int devNumber) => new WaveInCapabilities("Stand-in microphone " + (devNumber + 1));

        public int DeviceNumber { get; set; }
        public WaveFormat WaveFormat { get; set; } = new WaveFormat(8000, 16, 1);
        public event EventHandler<WaveInEventArgs> DataAvailable;
        public event EventHandler<StoppedEventArgs> RecordingStopped;

        public void StartRecording()
        {
            if (recording)
                throw new InvalidOperationException("Already recording");
            context = SynchronizationContext.Current ?? new SynchronizationContext();
            recording = true;
            worker = new Thread(Record) { IsBackground = true, Name = "Stand-in microphone" };
            worker.Start();
        }

        public void StopRecording()
        {
            if (!recording)
                return;
            recording = false;
            if (worker != Thread.CurrentThread)
                worker.Join();
            context.Post(_ => RecordingStopped?.Invoke(this, new StoppedEventArgs()), null);
        }

        /// <summary>A tone whose pitch follows the device number and whose loudness swells and fades every two seconds.</summary>
        private void Record()
        {
            int rate = WaveFormat.SampleRate, channels = WaveFormat.Channels;
            double frequency = 440 + 110 * DeviceNumber;
            long written = 0;
            var clock = Stopwatch.StartNew();
            while (recording)
            {
                Thread.Sleep(BufferMilliseconds);
                long due = (long)(clock.Elapsed.TotalSeconds * rate);
                int frames = (int)(due - written);
                var buffer = new byte[frames * channels * 2];
                for (int i = 0; i < frames; i++)
                {
                    double t = (written + i) / (double)rate;
                    double loudness = 0.45 + 0.4 * Math.Sin(2 * Math.PI * t / 2);
                    short sample = (short)(loudness * short.MaxValue * Math.Sin(2 * Math.PI * frequency * t));
                    for (int c = 0; c < channels; c++)
                    {
                        buffer[(i * channels + c) * 2] = (byte)sample;
                        buffer[(i * channels + c) * 2 + 1] = (byte)(sample >> 8);
                    }
                }
                written = due;
                context.Post(_ => { if (recording) DataAvailable?.Invoke(this, new WaveInEventArgs(buffer, buffer.Length)); }, null);
            }
        }

        public void Dispose() => StopRecording();
    }

    /// <summary>A stand-in speaker: plays what it is given at playback speed into nothing.</summary>
    public class WaveOut : IWavePlayer
    {
        private IWaveProvider source;
        private Thread worker;
        private volatile bool playing;
        private SynchronizationContext context;

        public float Volume { get; set; } = 1f;
        public PlaybackState PlaybackState { get; private set; } = PlaybackState.Stopped;
        public WaveFormat OutputWaveFormat => source?.WaveFormat;
        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public void Init(IWaveProvider waveProvider) => source = waveProvider;

        public void Play()
        {
            if (PlaybackState == PlaybackState.Playing)
                return;
            context = SynchronizationContext.Current ?? new SynchronizationContext();
            PlaybackState = PlaybackState.Playing;
            playing = true;
            worker = new Thread(Run) { IsBackground = true, Name = "Stand-in speaker" };
            worker.Start();
        }

        private void Run()
        {
            var buffer = new byte[source.WaveFormat.AverageBytesPerSecond / 10];
            var clock = Stopwatch.StartNew();
            long played = 0;
            while (playing)
            {
                int read = source.Read(buffer, 0, buffer.Length);
                if (read == 0)
                    break;
                played += read;
                int ahead = (int)(played * 1000L / source.WaveFormat.AverageBytesPerSecond - clock.ElapsedMilliseconds);
                if (ahead > 0)
                    Thread.Sleep(ahead);
            }
            bool ended = playing;
            playing = false;
            PlaybackState = PlaybackState.Stopped;
            if (ended)
                context.Post(_ => PlaybackStopped?.Invoke(this, new StoppedEventArgs()), null);
        }

        public void Pause() => Stop();

        public void Stop()
        {
            if (!playing)
                return;
            playing = false;
            worker.Join();
            PlaybackState = PlaybackState.Stopped;
            context.Post(_ => PlaybackStopped?.Invoke(this, new StoppedEventArgs()), null);
        }

        public void Dispose() => Stop();
    }
}

namespace NAudio.CoreAudioApi
{
    public enum DataFlow { Render, Capture, All }

    [Flags]
    public enum DeviceState { Active = 1, Disabled = 2, NotPresent = 4, Unplugged = 8, All = 15 }

    public class MMDevice
    {
        public MMDevice(string friendlyName) { FriendlyName = friendlyName; }
        public string FriendlyName { get; }
    }

    public class MMDeviceCollection : List<MMDevice> { }

    public class MMDeviceEnumerator
    {
        /// <summary>The stand-in microphones (capture) and the stand-in speaker (render); all are active.</summary>
        public MMDeviceCollection EnumerateAudioEndPoints(DataFlow dataFlow, DeviceState dwStateMask)
        {
            var devices = new MMDeviceCollection();
            if ((dwStateMask & DeviceState.Active) == 0)
                return devices;
            if (dataFlow != DataFlow.Capture)
                devices.Add(new MMDevice("Speakers (Stand-in speaker)"));
            if (dataFlow != DataFlow.Render)
                for (int i = 0; i < StandIn.DeviceCount("STANDIN_CAPTURE_ENDPOINTS", WaveIn.DeviceCount); i++)
                    devices.Add(new MMDevice("Microphone (" + WaveIn.GetCapabilities(i).ProductName + ")"));
            return devices;
        }
    }
}

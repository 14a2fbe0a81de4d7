// Replacement for VoiceRecorder.Audio, the classes of NAudio's voice-recorder sample that no
// registry serves. It does the real work through NAudio.Core and the stand-in sound devices.
using System;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace VoiceRecorder.Audio
{
    public class MaxSampleEventArgs : EventArgs
    {
        public MaxSampleEventArgs(float maxValue, float minValue)
        {
            MaxSample = maxValue;
            MinSample = minValue;
        }

        public float MaxSample { get; }
        public float MinSample { get; }
    }

    /// <summary>Reports the highest and lowest sample of every NotificationCount samples.</summary>
    public class SampleAggregator
    {
        private float maxValue;
        private float minValue;
        private int count;

        public event EventHandler<MaxSampleEventArgs> MaximumCalculated;
        public int NotificationCount { get; set; }

        public void Add(float value)
        {
            maxValue = Math.Max(maxValue, value);
            minValue = Math.Min(minValue, value);
            count++;
            if (count >= NotificationCount && NotificationCount > 0)
            {
                MaximumCalculated?.Invoke(this, new MaxSampleEventArgs(maxValue, minValue));
                count = 0;
                maxValue = minValue = 0;
            }
        }
    }

    /// <summary>Feeds a microphone's samples to its aggregator and, while recording, to a 16-bit PCM WAV file.</summary>
    public class AudioRecorder
    {
        private WaveIn waveIn;
        private WaveFileWriter writer;

        public SampleAggregator SampleAggregator { get; } = new SampleAggregator();

        public void BeginMonitoring(int recordingDevice)
        {
            if (waveIn != null)
                return;
            waveIn = new WaveIn { DeviceNumber = recordingDevice, WaveFormat = new WaveFormat(44100, 16, 1) };
            SampleAggregator.NotificationCount = waveIn.WaveFormat.SampleRate / 10;
            waveIn.DataAvailable += OnDataAvailable;
            waveIn.StartRecording();
        }

        public void BeginRecording(string waveFileName)
        {
            if (waveIn == null)
                throw new InvalidOperationException("Can't begin recording while not monitoring");
            writer = new WaveFileWriter(waveFileName, waveIn.WaveFormat);
        }

        private void OnDataAvailable(object sender, WaveInEventArgs e)
        {
            writer?.Write(e.Buffer, 0, e.BytesRecorded);
            for (int index = 0; index + 1 < e.BytesRecorded; index += 2)
                SampleAggregator.Add(BitConverter.ToInt16(e.Buffer, index) / 32768f);
        }

        /// <summary>Stops monitoring and recording and closes the file.</summary>
        public void Stop()
        {
            writer?.Dispose();
            writer = null;
            if (waveIn != null)
            {
                waveIn.DataAvailable -= OnDataAvailable;
                waveIn.Dispose();
                waveIn = null;
            }
        }
    }

    /// <summary>Plays the stretch from StartPosition to EndPosition of a WAV file through the stand-in speaker.</summary>
    public class AudioPlayer : IDisposable
    {
        private WaveFileReader reader;
        private IWavePlayer player;

        public TimeSpan StartPosition { get; set; }
        public TimeSpan EndPosition { get; set; }

        public void LoadFile(string path)
        {
            Dispose();
            reader = new WaveFileReader(path);
            StartPosition = TimeSpan.Zero;
            EndPosition = reader.TotalTime;
        }

        public void Play()
        {
            Stop();
            reader.Position = 0;
            var stretch = new OffsetSampleProvider(reader.ToSampleProvider()) { SkipOver = StartPosition, Take = EndPosition - StartPosition };
            player = new WaveOut();
            player.Init(stretch.ToWaveProvider16());
            player.Play();
        }

        public void Stop()
        {
            player?.Dispose();
            player = null;
        }

        public void Dispose()
        {
            Stop();
            reader?.Dispose();
            reader = null;
        }
    }
}

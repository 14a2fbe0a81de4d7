// Replacement for the MediaToolkit library, with what the conversion uses; the work is handed on to
// FFMpegCore, which runs Debian's ffmpeg.
using System;
using FFMpegCore;
using MediaToolkit.Model;
using Stubs;

namespace MediaToolkit.Model
{
    public class MediaFile
    {
        public string Filename { get; set; }
    }
}

namespace MediaToolkit
{
    public class ConvertProgressEventArgs : EventArgs
    {
        public ConvertProgressEventArgs(TimeSpan processedDuration, TimeSpan totalDuration)
        {
            ProcessedDuration = processedDuration;
            TotalDuration = totalDuration;
        }

        public TimeSpan ProcessedDuration { get; }
        public TimeSpan TotalDuration { get; }
    }

    public class ConversionCompleteEventArgs : EventArgs { }

    public class Engine : IDisposable
    {
        public event EventHandler<ConvertProgressEventArgs> ConvertProgressEvent;
        public event EventHandler<ConversionCompleteEventArgs> ConversionCompleteEvent;

        /// <summary>Converts the input into the output, the format following the output's extension.</summary>
        public void Convert(MediaFile inputFile, MediaFile outputFile)
        {
            string input = StandIn.ToolPath(inputFile.Filename);
            TimeSpan total = FFProbe.Analyse(input).Duration;
            FFMpegArguments.FromFileInput(input)
                .OutputToFile(StandIn.ToolPath(outputFile.Filename), true)
                .NotifyOnProgress(processed => ConvertProgressEvent?.Invoke(this, new ConvertProgressEventArgs(processed, total)))
                .ProcessSynchronously();
            ConversionCompleteEvent?.Invoke(this, new ConversionCompleteEventArgs());
        }

        public void Dispose() { }
    }
}

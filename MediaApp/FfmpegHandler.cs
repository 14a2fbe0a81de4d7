using System;
using MediaToolkit;
using MediaToolkit.Model;

namespace MediaApp
{
    public class ConvertFileDetails
    {
        public string InputFilePath { get; set; }
        public string OutputFilePath { get; set; }
    }

    public static class FfmpegHandler
    {
        /// <summary>
        /// Converts the input file into the output file, passing the engine's progress and
        /// completion events to the two handlers, and returns the output path.
        /// </summary>
        public static string ConvertFile(ConvertFileDetails details,
            EventHandler<ConvertProgressEventArgs> progressHandler,
            EventHandler<ConversionCompleteEventArgs> completionHandler)
        {
            var inputFile = new MediaFile { Filename = details.InputFilePath };
            var outputFile = new MediaFile { Filename = details.OutputFilePath };
            using (var engine = new Engine())
            {
                engine.ConvertProgressEvent += progressHandler;
                engine.ConversionCompleteEvent += completionHandler;
                engine.Convert(inputFile, outputFile);
            }
            return details.OutputFilePath;
        }
    }
}

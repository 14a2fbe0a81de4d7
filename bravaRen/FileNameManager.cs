/*
 * Builds media file names from the study name, the section number in AA mode, a millisecond
 * timestamp and an extension for each media type, and keeps the latest name for CurrentName. Init
 * stores the naming context and, for audio only, sets a first name at once. NextName then produces
 * a fresh name for each capture. All state is static, so the whole program shares one naming
 * sequence.
 */
using System;

namespace bravaRen
{
    public static class FileNameManager
    {
        private static int counter = 0;
        private static string fileName = "";
        private static string studienName = null;
        private static string AANr = null;
        private static string picExt = ".jpg";
        private static string vidExt = ".avi";
        private static string audExt = ".wav";
        private static bool isAA = false;
        /// <summary>
        /// Holds the last timestamp NextName handed out. Init does not record the timestamp it
        /// uses.
        /// </summary>
        private static long lastTimeStamp = 0;

        public static string CurrentName { get { return fileName; } }

        /// <summary>
        /// Milliseconds since the fixed UTC epoch below. Names differ only by this value and the
        /// extension, so NextName never hands out the same value twice.
        /// </summary>
        private static long TimeStamp
        {
            get
            {
                DateTime dateTime = DateTime.Now;
                return (long)dateTime.ToUniversalTime().Subtract(new DateTime(2015, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            }
        }


        /// <summary>
        /// For media types other than audio, the current name is left as it was. For example, study
        /// "S1", AA number "7" in AA mode and timestamp 1000 give "S1_7_1000.wav". Outside AA mode
        /// the same values give "S1_1000.wav".
        /// </summary>
        public static void Init(string _studienName,  string _AANr, bool _isAA, MediaType mediaType)
        {
            studienName = _studienName;
            AANr = _AANr;
            isAA = _isAA;
            if (mediaType == MediaType.Audio)
            {
                fileName = studienName + (isAA ? "_" + AANr : "") + "_" + TimeStamp + audExt;
            }
        }

        public static string NextName(MediaType mediaType)
        {
            counter++;
            string ext;
            switch (mediaType)
            {
                case MediaType.Video:
                    ext = vidExt;
                    break;
                case MediaType.Picture:
                    ext = picExt;
                     break;
                case MediaType.Audio:
                    ext = audExt;
                    break;
                // Unknown media types fall back to the audio extension.
                default:
                    ext = audExt;
                    break;

            } 

            // Two calls in the same millisecond at 1000 yield 1000 and 1001. A clock that steps
            // back still moves forward from the last value.
            lastTimeStamp = Math.Max(TimeStamp, lastTimeStamp + 1);
            fileName = studienName + (isAA ? "_" + AANr : "") + "_" + lastTimeStamp + ext;
            return fileName;
        }


    }
}

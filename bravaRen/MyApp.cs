/*
 * Static application state filled from command-line arguments, plus append-only log helpers. Init
 * scans the arguments for a language code, then reads a fixed sequence of values starting at the
 * first "true" or "false" flag. From these it derives folder paths and prepares the log file
 * paths, and it reports whether the whole sequence was present. Several fields are also
 * overwritten later by EvvivanForm's message handler. The log methods write to paths that only a
 * successful Init sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace bravaRen
{ 
    public static class MyApp
    {
        public static string pathToPicsDir, pathToDocsDir, pathToAttachmentDir, pathToa5Dir, exportDir;
        public static string receivedString = "";
        public static string[] args;
        public static string language = "de";
        public static string language_kurz;
        public static bool isAA = false;
        public static bool isExporter = false;
        public static bool argsReceived = false;
        public static bool isSeitenNr = false;
        public static bool showAA = false;
        public static string AAID { get; set; }
        public static string AARef { get; set; }
        public static string studienName { get; set; }
        public static string studienAnzeigeName { get; set; }
        public static string logFileName;
        public static string pathLogFile, pathArrayLogFile;
        public static StartView startView = StartView.Picture;

        /// <summary>
        /// A positional example: after the flag "true", the arguments "false", "true", "List", "7",
        /// "R1", "My|Study", "Show", "C:\a5" give isAA true, showAA false, isSeitenNr true, the
        /// list view, AAID "7", AARef "R1", study "My Study" and pathToa5Dir "C:\a5\". An optional
        /// next argument names the export folder. Any missing value throws, the exception is
        /// caught, and Init returns false.
        /// </summary>
        public static bool Init()
        {
            bool isUntersuchung = false;
            if (args == null || args.Length == 0)
                return isUntersuchung;
            try
            {
                {
 
                    // The first argument exactly equal to one of these codes sets both language
                    // fields. Without one, language stays "de" and language_kurz stays null.
                    string[] availableLanguages = new string[] { "de", "en", "it", "fr", "pl"};
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (availableLanguages.Any(args[i].Equals))
                        {
                            language_kurz = args[i];
                            language = getLanguage(args[i]);
                            Console.WriteLine("language: " + language + ", args[i]: " + args[i]);
                            break;
                        }
                    }

                    if (args != null && args.Length > 0)
                    {
                        argsReceived = true;
                    } 
                    int division = 0;
                    // Looks for the first argument containing "true" or "false", scanning at most
                    // 100 positions. Running past the end throws, and Init then returns false.
                    while (!(args[division].Contains("true") || args[division].Contains("false")))
                    {
                        division++;
                        if (division == 100)
                            break;
                    }
                    // The flag must match exactly, so an argument such as "trueX" found by the
                    // scan ends Init with false.
                    if (args[division] != "true" && args[division] != "false")
                        return isUntersuchung;
                    isAA = args[division] == "true";
                    // isExporter always takes the same value as isAA.
                    isExporter = isAA ;
                    division++;
                    showAA = args[division] == "true";
                    division++;
                    isSeitenNr = args[division] == "true";
                    startView = getStartView(args[++division]);
                    AAID = args[++division];
                    AARef = args[++division];
                    // In these arguments '|' stands for a space, and it is turned back into one
                    // here.
                    studienName = args[++division].Replace('|', ' ');
                    studienAnzeigeName = args[++division].Replace('|', ' ');
                    pathToa5Dir = args[++division].Replace('|', ' ');
                    // The trailing backslash lets the subfolder names below be appended directly.
                    if (!pathToa5Dir.EndsWith("\\"))
                        pathToa5Dir += "\\";
                    pathToDocsDir = pathToa5Dir + "Documents\\";
                    pathToPicsDir = pathToa5Dir + "Pictures\\";
                    pathToAttachmentDir = pathToa5Dir + "Attachments\\";
                    if (++division < args.Length)
                    {
                        exportDir = args[division].Replace('|', ' ');
                        if (!exportDir.EndsWith("\\"))
                            exportDir += "\\";
                    }

                    isUntersuchung = true;
                    // The log paths are set only on this success path.
                    prepareLog();
                    return isUntersuchung;
                }
            }
            catch (Exception e)
            {
                isUntersuchung = false;
            }
            return isUntersuchung;
        }

        /// <summary>
        /// Unknown names fall back to the picture view.
        /// </summary>
        private static StartView getStartView(string view)
        {
            StartView startView = StartView.Picture;
            switch (view)
            {
                case "Video": startView = StartView.Video; break;
                case "Audio": startView = StartView.Audio; break;
                case "Picture": startView = StartView.Picture; break;
                case "List": startView = StartView.List; break;
            }
            return startView;
        }

        /// <summary>
        /// Any code other than en, pl, fr or it, including "de", maps to "de-DE".
        /// </summary>
        private static string getLanguage(string lan)
        {
            string s;
            switch (lan)
            {
                case "en": s = "en-US"; break;
                case "pl": s = "pl-PL"; break;
                case "fr": s = "fr-FR"; break;
                case "it": s = "it-IT"; break;
                default: s = "de-DE"; break;
            }
            return s;
        }

        /// <summary>
        /// Both logs go to EVVIVAN\evvivanLog under the roaming application data folder, one file
        /// per study name. The folder is created if it is missing.
        /// </summary>
        private static void prepareLog()
        {
            logFileName = "evvivanMediaLab_Log_" + studienName + ".txt";
            string logFileName2 = "evvivanMediaLab_ArrayLog_" + studienName + ".txt";
            MyApp.pathLogFile = MyApp.pathArrayLogFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            System.IO.Directory.CreateDirectory(MyApp.pathLogFile + "\\EVVIVAN\\evvivanLog\\");

            MyApp.pathLogFile = System.IO.Path.Combine(MyApp.pathLogFile + "\\EVVIVAN\\evvivanLog\\", MyApp.logFileName);
            MyApp.pathArrayLogFile = System.IO.Path.Combine(MyApp.pathArrayLogFile + "\\EVVIVAN\\evvivanLog\\", logFileName2);
        }

        public static void log(string text, bool writeStackTrace)
        {
            // Appends a timestamped header with the study name, then the text and, if requested,
            // the current stack trace.
            File.AppendAllText(MyApp.pathLogFile, "+++++++++++++++ " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff") + "  studienName: " + MyApp.studienName + "\n" + text + (writeStackTrace ? Environment.StackTrace : "") + "\n");
        }

        public static void logByteArray(string title, byte[] data)
        {
            File.AppendAllText(MyApp.pathArrayLogFile, title + ":  " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff ") + "\n");
            // The bytes are decoded as ASCII before writing, so non-ASCII bytes appear as '?'.
            string str = new ASCIIEncoding().GetString(data);
            File.AppendAllText(MyApp.pathArrayLogFile, str);
            File.AppendAllText(MyApp.pathArrayLogFile, "\n");
        }

        public static void logKeys(string head, List<AttachmentKey> keys)
        {
            string s = "logKeys\n";
            s += head + "\n";
            // Writes one debug line per key, produced by ToStringDebug.
            foreach (AttachmentKey key in keys) s += key.ToStringDebug() + "\n";
            File.AppendAllText(MyApp.pathLogFile, MyApp.studienName + 
                ":  " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff ") + s + "\n");
        }

        public static void logDictionary(Dictionary<AttachmentKey, string> attachmentsPairs)
        {
            string s = "attachmentsPairs\n";
            foreach (var at in attachmentsPairs) s += "key: " + at.Key.ToStringDebug() + "; value:" + at.Value + "\n";
            File.AppendAllText(MyApp.pathLogFile, MyApp.studienName + ":  " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff ") + s + "\n");
        }

    }
}

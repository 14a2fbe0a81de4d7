/*
 * Keeps a study's environment as key/value text and sorts each entry into attachment entries,
 * keyed by AttachmentKey, or other entries such as captions. Entries come from a dictionary, from
 * UTF-8 bytes of "key=value;" pairs via ParseEnvBytes, or from the per-study Attachments file read
 * during Init(path, name). getEnv merges both maps back into one flat dictionary. addMediaFile and
 * deleteMediaFile edit the attachment map, keep a caption entry beside each attachment, and adjust
 * picture and document counts on Zeitstudie or on the matching AblaufAbschnitt in AAliste. All
 * state is static and shared, and each Init clears both maps before refilling them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace bravaRen
{
    public static class StudyEnvironmentManager
    {
        internal static string IncomingEnvironment { get; set; }
        /// <summary>
        /// Every attachment key read from the attachment file is appended here, duplicates
        /// included; clearAllAtributes empties it.
        /// </summary>
        private static List<AttachmentKey> keys = new List<AttachmentKey>();
        /// <summary>
        /// Attachment entries: only keys passing keyCanBeAdded land here. Each value is a file
        /// name, usually carrying the "?size?" suffix that AppendFileSizeToFileName adds and
        /// fetchFilename strips.
        /// </summary>
        public static Dictionary<AttachmentKey, string> attachmentsPairs = new Dictionary<AttachmentKey, string>();
        /// <summary>
        /// Every entry that is not an attachment, including the caption keys built by getKeyOfText.
        /// All of those contain "-T" or "Bildtext" and so fail keyCanBeAdded.
        /// </summary>
        public static Dictionary<string, string> otherPairs = new Dictionary<string, string>();
        /// <summary>
        /// Sections that section attachments are counted against; lookups match a section's
        /// DirectCode to the attachment key's ID, and parseMap appends to this list.
        /// </summary>
        public static List<AblaufAbschnitt> AAliste = new List<AblaufAbschnitt>();
        private static string pathToFolder;
        private static string studyName;
        private static string attachmentFileName;
        public static string pathToAttachmentFile;
        /// <summary>
        /// Last full snapshot of the environment: the untrimmed input of Init(Dictionary), the raw
        /// file content of Init(path, name), or the getEnv result after each add or delete.
        /// </summary>
        private static Dictionary<string, string> currentEnvironmentDict;

        /// <summary>
        /// Loads the environment from a ready dictionary, trimming keys and values and routing each
        /// one to attachmentsPairs or otherPairs. Any exception, such as a null value reaching
        /// Trim, is shown in a message box and makes it return false with the maps partly filled.
        /// </summary>
        public static bool Init(Dictionary<string, string> envValues)
        {
            try
            {
                // nur die Temp-File-Variante löschen, wenn man eben nicht in A&A ist!!!!!
                if (MyApp.isAA == false)
                {
                    // clearAllAtributes swaps in new dictionary instances, so a reference to the
                    // old public maps taken before this call keeps pointing at the emptied old
                    // objects.
                    clearAllAtributes();
                }

                // These clears also run when MyApp.isAA is true, so both maps always start empty;
                // only the keys list survives in that case.
                attachmentsPairs.Clear();
                otherPairs.Clear();
                currentEnvironmentDict = new Dictionary<string, string>(envValues);
                foreach (KeyValuePair<string, string> kvp in envValues)
                {
                    string key = kvp.Key.Trim();
                    string value = kvp.Value.Trim();
                    // Example: "Doc0001" goes to the attachment map, while "Doc-T0001" fails the
                    // test and becomes an ordinary pair.
                    var canBeAdded = keyCanBeAdded(key);
                    if (canBeAdded) 
                    {
                        AttachmentKey attachkey = new AttachmentKey(key);
                        // If two trimmed keys give equal attachment keys, the first value is kept;
                        // the same holds for otherPairs below.
                        if (!attachmentsPairs.ContainsKey(attachkey))
                        {
                            attachmentsPairs.Add(attachkey, value);
                        }
                        continue;
                    }

                    if (!otherPairs.ContainsKey(key))
                    {
                        otherPairs.Add(key, value);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Init(Dictionary) failed: " + ex.Message,nameof(StudyEnvironmentManager));
                return false;
            }
        }
        /// <summary>
        /// Decodes UTF-8 bytes of the form "key=value;key=value". Empty segments and segments
        /// without '=' are skipped, so "a=1;;b;c=2" gives a=1 and c=2. Null bytes fail in
        /// GetString; the error is shown and an empty dictionary comes back.
        /// </summary>
        public static Dictionary<string, string> ParseEnvBytes(byte[] environmentBytes)
        {
            var envDict = new Dictionary<string, string>();
            try
            {
                string s = Encoding.UTF8.GetString(environmentBytes);
                string[] kvPairs = s.Split(';');
                foreach (var kvp in kvPairs)
                {
                    if (string.IsNullOrWhiteSpace(kvp)) continue;
                    // The limit of 2 keeps any '=' inside the value, as the file parser does. For a
                    // repeated key the last value wins.
                    var parts = kvp.Split(new[] { '=' }, 2);
                    if (parts.Length == 2)
                    {
                        var key = parts[0].Trim();
                        var val = parts[1].Trim();
                        envDict[key] = val;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ParseEnvBytes error: " + ex.Message, nameof(StudyEnvironmentManager));
            }
            return envDict;
        }
        /// <summary>
        /// Points the manager at one study's attachment file, creating the Attachments folder and
        /// an empty file when missing, then loads the file. For example, "C:\data" and "S1" give
        /// C:\data\Attachments\Attachments_S1.txt. Errors are shown and return false.
        /// </summary>
        public static bool Init(string _pathToFile, string _studyName)
        {
            try{
                pathToFolder = Path.Combine(_pathToFile, "Attachments");
                studyName = _studyName;
                pathToAttachmentFile = Path.Combine(pathToFolder, "Attachments_" + studyName + ".txt");

                if (!Directory.Exists(pathToFolder))
                {
                    Directory.CreateDirectory(pathToFolder);
                }

                    // The maps are emptied here and refilled as a side effect of
                    // ParseAttachmentFileToDictionary. That method also bumps the picture and
                    // document counts for each attachment it adds.
                    attachmentsPairs.Clear();
                    otherPairs.Clear();
                    currentEnvironmentDict = new Dictionary<string, string>();

               if (File.Exists(pathToAttachmentFile))
                {
                    currentEnvironmentDict = ParseAttachmentFileToDictionary(pathToAttachmentFile);
                }
                else
                {
                    // File.Create returns an open stream; disposing it at once releases the handle
                    // so the file can be opened again later.
                    File.Create(pathToAttachmentFile).Dispose();
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Init error: " + ex.Message, nameof(StudyEnvironmentManager));
                return false;
            }
        }
        /// <summary>
        /// Reads the file line by line as "key=value", splitting on the first '=' only, and returns
        /// every pair; for a repeated key the last line wins in all three maps. Besides the
        /// returned dictionary, it fills attachmentsPairs and otherPairs directly. On a read or
        /// parse error, the message is shown and whatever was collected up to then is returned.
        /// </summary>
        private static Dictionary<string, string> ParseAttachmentFileToDictionary(string filePath)
        {
            var localFileDict = new Dictionary<string, string>();
            try{
                var lines = File.ReadAllLines(filePath, Encoding.UTF8);
                foreach (var line in lines)
                {
                    if (string.IsNullOrWhiteSpace(line)) continue;
                    var parts = line.Split(new[] { '=' }, 2);
                    if (parts.Length == 2)
                    {
                        var key = parts[0].Trim();
                        var val = parts[1].Trim();
                        if (!localFileDict.ContainsKey(key))
                        {
                            localFileDict.Add(key, val);
                        }
                        else
                        {
                            localFileDict[key] = val;
                        }
                        var canBeAdded = keyCanBeAdded(key);
                        if (canBeAdded)
                        {
                            AttachmentKey attachkey = new AttachmentKey(key);
                            // Appended for every line, so a key repeated in the file appears here
                            // more than once.
                            keys.Add(attachkey);

                            if (!attachmentsPairs.ContainsKey(attachkey))
                            {
                                attachmentsPairs.Add(attachkey, val);
                                // Counted only on the first occurrence of a key. A later line with
                                // the same key just replaces the value, so duplicates don't
                                // inflate the counts.
                                addAttachmentToAAListAndToStudy(attachkey);

                            }
                            else 
                            {
                                attachmentsPairs[attachkey] = val;

                            }
                            continue;
                        }

                        if (!otherPairs.ContainsKey(key))
                        {
                            otherPairs.Add(key, val);
                        }
                        else 
                        {
                            otherPairs[key] = val;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to parse attachment file: " + ex.Message, nameof(StudyEnvironmentManager));
            }

            return localFileDict;
        }
        /// <summary>
        /// Flattens both maps into a new dictionary, converting attachment keys through
        /// AttachmentKey.ToString. Other pairs are written second, so if one of their keys equals
        /// the string of an attachment key, its value wins. On error, an empty dictionary is
        /// returned.
        /// </summary>
        public static Dictionary<string, string> getEnv()
        {
            try
            {
                var dict = new Dictionary<string, string>();
                foreach (var kvp in attachmentsPairs)
                {
                    dict[kvp.Key.ToString()] = kvp.Value;

                }

                foreach (var kvp in otherPairs)
                {
                    dict[kvp.Key] = kvp.Value;
                }

                
                return dict;
            }
            catch(Exception ex)
            {
                MessageBox.Show("getEnv error: " + ex.Message, nameof(StudyEnvironmentManager));
                return new Dictionary<string, string>();
            }
        }
        /// <summary>
        /// Removes every attachment whose stored name, stripped of its size suffix, has the file
        /// name given in value, whatever its key type or section. For each match, it deletes the
        /// file from disk, the caption entry and one count, then refreshes the snapshot. Returns
        /// true if at least one entry was removed.
        /// </summary>
        public static bool deleteMediaFile(string value, int AANumber, int AARef, bool isAA, MediaType mediaType)
        {
            bool result = false;
            try
            {
                AttachmentKey.AttachmentKeyType type = getType(isAA, mediaType);

                // ToList materializes the matches first, because removing from attachmentsPairs
                // while enumerating it would throw.
                var candidateKeys = attachmentsPairs
                                    .Where(kvp =>
                                        Path.GetFileName(fetchFilename(kvp.Value)) == value)

                                    .Select(kvp => kvp.Key)
                                    .ToList();

                foreach (var key in candidateKeys)
                {
                    if (attachmentsPairs.ContainsKey(key))
                    {
                        // The stored value is the bare name with its size suffix; the file lies
                        // in the folder of its media type.
                        string fileName = Path.Combine(mediaType == MediaType.Picture ? MyApp.pathToPicsDir : MyApp.pathToDocsDir,
                            fetchFilename(attachmentsPairs[key]));
                        attachmentsPairs.Remove(key);
                        result = true;
                        // A file already missing on disk is not an error; the entry is still
                        // removed and the call counts as a success.
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                        if (key.KeyType == AttachmentKey.AttachmentKeyType.Bild ||
                            key.KeyType == AttachmentKey.AttachmentKeyType.BildAA3 ||
                            key.KeyType == AttachmentKey.AttachmentKeyType.Doc ||
                            key.KeyType == AttachmentKey.AttachmentKeyType.DocAA)
                        {
                            // getKeyOfText picks the caption key by the passed mediaType together
                            // with the key type; for example, a Doc key with index 3 and a
                            // non-picture type gives "Doc-T0003".
                            string caption = getKeyOfText(mediaType, key);
                            if (otherPairs.ContainsKey(caption))
                            {
                                otherPairs.Remove(caption);
                            }
                        }

                        substractAttachmentFromAAListAndFromStudy(key);
                    }
                    
                }
                // The snapshot is rebuilt even when nothing matched.
                currentEnvironmentDict = getEnv();
            }
            catch(Exception ex)
            {
                MessageBox.Show("DeleteMediaFile error: " + ex.Message, nameof(StudyEnvironmentManager));
            }

            return result;
        }
        /// <summary>
        /// Registers the file value in folder path as a new attachment at the first free index from
        /// 1 to 2000, storing it with its size suffix. It then adds a default caption and
        /// increments the matching count. A missing file makes AppendFileSizeToFileName throw,
        /// which is not caught here, so nothing is added in that case.
        /// </summary>
        public static bool addMediaFile(string path, string value, int AANumber, int AARef, bool isAA, MediaType mediaType)
        {
            bool result = false;

            // Study keys (Bild, Doc) carry ID 1, as AttachmentKey parses them; only section keys
            // carry the section number.
            AttachmentKey newKey = new AttachmentKey(getType(isAA, mediaType), isAA ? AANumber : 1, 1, -1);

            // Index is the only part of the key that varies, so a study's pictures get Bild keys
            // with index 1, 2, 3 and so on. A gap left by a deletion is filled first.
            for (int i = 1; i <= 2000; i++)
            {
                newKey.Index = i;
                // The same key object is reused and changed only before it is added; the loop
                // breaks right after Add, so the stored key keeps its hash.
                if (!attachmentsPairs.ContainsKey(newKey))
                {
                    value = AppendFileSizeToFileName(path, value);
                    attachmentsPairs.Add(newKey, value);
                    result = true;
                    break;
                }
            }
            
            if ( newKey.KeyType == AttachmentKey.AttachmentKeyType.Bild ||
                        newKey.KeyType == AttachmentKey.AttachmentKeyType.BildAA3 || 
                        newKey.KeyType == AttachmentKey.AttachmentKeyType.Doc ||
                        newKey.KeyType == AttachmentKey.AttachmentKeyType.DocAA )
            {
                // The caption text follows the media type: audio, video, or otherwise photo. It is
                // added only when absent, so an existing caption under the same key is kept.
                var caption = mediaType == MediaType.Audio ? "Audio from a6 Windows" : mediaType == MediaType.Video ? "Video from a6 Windows" : "Photo from a6 Windows";
                // For example, a Bild key with index 3 gives "Bild-T0003", and a BildAA3 key with
                // ID 7 and index 12 gives "BildtextAA3-7-0012".
                var key = getKeyOfText(mediaType, newKey);
                if(!otherPairs.ContainsKey(key))
                    otherPairs.Add(key, caption);
            }
            addAttachmentToAAListAndToStudy(newKey);
            currentEnvironmentDict = getEnv();


            return result;
        }
        /// <summary>
        /// Increments the picture or document count of the study on Zeitstudie. For section keys,
        /// it increments the count of the section in AAliste whose DirectCode equals the key's ID.
        /// A section key with no matching section counts nothing, and any exception is swallowed,
        /// so counting never stops a load or an add.
        /// </summary>
        private static void addAttachmentToAAListAndToStudy(AttachmentKey attachmentKey)
        {
            try
            {
               if(attachmentKey.IsStudyAttachment())
               {
                    if (attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.Bild)
                    {
                        Zeitstudie.PictureCount++;
                    }
                    else if (attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.Doc)
                    {
                        Zeitstudie.DocumentCount++;
                    }
               }
               else
               {
                    AblaufAbschnitt foundItem = AAliste.FirstOrDefault(a => a.DirectCode == attachmentKey.ID);
                    if(foundItem != null)
                    {
                        if(attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.BildAA3)
                        {
                            foundItem.PictureCount++;
                        }
                        else if(attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.DocAA)
                        {
                            foundItem.DocumentCount++;
                        }
                    }
               }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Mirror of the add method: lowers the matching count by one but never below zero, so 5
        /// becomes 4, and 1 and 0 both become 0. For section keys, First throws when no section has
        /// the ID; the empty catch swallows that and nothing changes.
        /// </summary>
        private static void substractAttachmentFromAAListAndFromStudy(AttachmentKey attachmentKey)
        {
            try
            {
                Console.WriteLine("addAttachment-->attachmentKey.ToString()--> " + attachmentKey.ToString());
                if (attachmentKey.IsStudyAttachment())
                {
                    if (attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.Bild)
                    {
                        Zeitstudie.PictureCount = Zeitstudie.PictureCount < 2 ? 0 : Zeitstudie.PictureCount - 1;
                    }
                    if (attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.Doc)
                    {
                        Zeitstudie.DocumentCount = Zeitstudie.DocumentCount < 2 ? 0 : Zeitstudie.DocumentCount - 1;
                    }
                }
                else
                {
                    if (AAliste.First(item => item.DirectCode == attachmentKey.ID) is AblaufAbschnitt foundItem)
                    {
                        if (attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.BildAA3)
                        {
                            foundItem.PictureCount = foundItem.PictureCount < 2 ? 0 : foundItem.PictureCount - 1;
                        }
                         
                        if (attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.DocAA)
                        {
                            foundItem.DocumentCount = foundItem.DocumentCount < 2 ? 0 : foundItem.DocumentCount - 1;
                        }


                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sums the byte length of all pairs in Encoding.Default: a start of 1, then per pair the
        /// key bytes plus the value bytes plus 4. For example, one other pair "ab"="xyz" in a
        /// single-byte code page gives 1 + 2 + 3 + 4 = 10.
        /// </summary>
        private static int getLengthOfEnv()
        {
            var length = 1;
            for (int i = 0; i < attachmentsPairs.Count; i++)
            {
                var pair = attachmentsPairs.ElementAt(i);
                length = length + StringToByteArray(pair.Key.ToString()).Length + StringToByteArray(pair.Value).Length + 2 + 1 + 1;
            }

            for (int i = 0; i < otherPairs.Count; i++)
            {
                var pair = otherPairs.ElementAt(i);
                    length = length + StringToByteArray(pair.Key).Length + StringToByteArray(pair.Value).Length + 2 + 1 + 1;
            }
            return length;
        }
        /// <summary>
        /// Reads a list such as "map=10-1,20-2," into AAliste. The text between the first and any
        /// second '=' is split on ',', and each "a-b" item becomes an AblaufAbschnitt of the two
        /// numbers. The final comma-separated element is never parsed, so the example adds two
        /// sections and drops the empty tail, and a list without any comma adds nothing. A
        /// non-numeric item makes int.Parse throw to the caller.
        /// </summary>
        private static void parseMap(string listMap)
        {
            if (!(string.IsNullOrEmpty(listMap)))
            {
                string[] arrayMaps = listMap.Split('=');
                if ((arrayMaps.Length > 1))
                {
                    arrayMaps = arrayMaps[1].Split(',');
                    if ((arrayMaps.Length > 1))
                    {
                        for (int i = 0; (i < (arrayMaps.Length - 1)); i++)
                        {
                            string[] abItem = arrayMaps[i].Split('-');
                            AAliste.Add(new AblaufAbschnitt(int.Parse(abItem[0]), int.Parse(abItem[1])));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Empties the attachment keys and both maps, then swaps in new instances; a reference to
        /// the public maps taken before this call stays on the emptied old objects.
        /// </summary>
        private static void clearAllAtributes()
        {
            keys.Clear();
            keys = new List<AttachmentKey>();
            attachmentsPairs.Clear();
            attachmentsPairs = new Dictionary<AttachmentKey, string>();
            otherPairs.Clear();
            otherPairs = new Dictionary<string, string>();
        }
        /// <summary>
        /// Case-sensitive test that decides which map a key goes to. Keys containing "Doc" or
        /// "Bild" are attachments unless they contain "-T", and Bild keys also unless they contain
        /// "Bildtext". For example, "Doc0001" passes, while "Doc-T0001" and "BildtextAA3-7-0001"
        /// fail.
        /// </summary>
        private static bool keyCanBeAdded(string keyValue)
        {
           return (keyValue.Contains("Doc") && !keyValue.Contains("-T")) || (keyValue.Contains("Bild") && !keyValue.Contains("-T") && !keyValue.Contains("Bildtext"));
        }
        /// <summary>
        /// A broader test than keyCanBeAdded: any key containing "Bild" or "Doc" matches, caption
        /// keys included; it also shows a message box on each call.
        /// </summary>
        private static bool keyIsFromAttachemntsKeys(string keyValue)
        {
            MessageBox.Show("keyIsFromAttachemntsKeys ", " keyIsFromAttachemntsKeys ");
            return (keyValue.Contains("Bild") || (keyValue.Contains("Doc")));
        }
        /// <summary>
        /// Builds the caption key for an attachment key, zero-padding the index to four digits.
        /// Returns an empty string when the media type and key type don't pair up, such as a Doc
        /// key with mediaType Picture.
        /// </summary>
        private static string getKeyOfText(MediaType mediaType, AttachmentKey attachmentKey)
        {
            string key = "";

            if(mediaType == MediaType.Picture)
            {
                if(attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.Bild)
                {
                    key = "Bild-T" + attachmentKey.Index.ToString("D4");
                }
                else if(attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.BildAA3)
                {
                    key = "BildtextAA3-" + attachmentKey.ID.ToString() + "-" +  attachmentKey.Index.ToString("D4");
                }
            }
            else
            {
                if(attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.Doc)
                {
                    key = "Doc-T" + attachmentKey.Index.ToString("D4");
                }
                else if(attachmentKey.KeyType == AttachmentKey.AttachmentKeyType.DocAA)
                {
                    key = "DocAA-T-" + attachmentKey.ID.ToString() + "-" + attachmentKey.Index.ToString("D4");
                }
            }


            return key;
        }
        /// <summary>
        /// Picture maps to Bild or BildAA3; every other media type, audio and video included, is
        /// stored as Doc or DocAA.
        /// </summary>
        private static AttachmentKey.AttachmentKeyType getType(bool isAA, MediaType  mediaType)
        {
            switch(mediaType)
            {
                case MediaType.Picture:
                    return isAA ? AttachmentKey.AttachmentKeyType.BildAA3 : AttachmentKey.AttachmentKeyType.Bild;
            }

            return isAA ? AttachmentKey.AttachmentKeyType.DocAA : AttachmentKey.AttachmentKeyType.Doc;
        }
        /// <summary>
        /// Encoding.Default depends on the runtime and system code page, unlike the UTF-8 used when
        /// parsing.
        /// </summary>
        private static string ByteArrayToString(byte[] arr)
        {
            return Encoding.Default.GetString(arr);
        }
        /// <summary>
        /// getLengthOfEnv counts through this, so for non-ASCII text its byte counts can differ
        /// from UTF-8 lengths.
        /// </summary>
        private static byte[] StringToByteArray(string str)
        {
            return Encoding.Default.GetBytes(str);
        }
        /// <summary>
        /// Strips the size suffix from a stored value by counting '?' marks. None returns the value
        /// as is; exactly two return the text before the first, turning "photo.jpg?2048?" into
        /// "photo.jpg"; any other count returns an empty string. A null value throws in Split.
        /// </summary>
        public static string fetchFilename(string strSource)
        {
            string[] arrayOfFragments = strSource.Split('?');

            int fragmentCount = arrayOfFragments.Length - 1;
            if (fragmentCount == 0)
            {
                return strSource;
            }
            else if (fragmentCount == 2)
            {

                if (!string.IsNullOrWhiteSpace(strSource))
                {
                    int firstQuestionMarkIndex = strSource.IndexOf('?');
                    return strSource.Substring(0, firstQuestionMarkIndex);
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }
        
        /// <summary>
        /// Produces the stored form "name?size?" that fetchFilename reads back, so a 2048-byte
        /// photo.jpg gives "photo.jpg?2048?". Throws FileNotFoundException when the combined path
        /// does not exist.
        /// </summary>
        public static string AppendFileSizeToFileName(string filePath, string fileName)
        {
            string fullPath = Path.Combine(filePath, fileName);
            if (!File.Exists(fullPath))
            {
                throw new FileNotFoundException("File not found", fullPath);
            }

            long fileSizeInBytes = new FileInfo(fullPath).Length;

            return $"{fileName}?{fileSizeInBytes}?";
        }
        /// <summary>
        /// Unlike ParseAttachmentFileToDictionary, this splits on every '=', so a line whose value
        /// contains '=' is skipped. It also puts every key into attachmentsPairs without
        /// keyCanBeAdded and without counting, and exceptions reach the caller.
        /// </summary>
        private static void parseAttachmentFile(string filePath)
        {
            var lines = File.ReadAllLines(filePath);
            foreach (var line in lines)
            {
                if (string.IsNullOrWhiteSpace(line)) continue;
                var parts = line.Split('=');
                if (parts.Length == 2)
                {
                    AttachmentKey key = new AttachmentKey(parts[0]);
                    attachmentsPairs[key] = parts[1];
                }
            }
        }
    }
    /// <summary>
    /// Study-wide picture and document counts, shared by every caller. Loading the attachment file
    /// again counts each attachment once more; Init does not zero them, only reset does.
    /// </summary>
    internal static class Zeitstudie
    {
        public static int PictureCount { get; set; }
        public static int DocumentCount { get; set; }
        public static void reset()
        {
            PictureCount = 0;
            DocumentCount = 0;
        }
    }
}

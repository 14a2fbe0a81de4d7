/*
 * Static holder for attachment keys, a map from attachment key to text, and other string pairs.
 * The map relies on AttachmentKey's Equals and GetHashCode.
 */
using System.Collections.Generic;

namespace bravaRen
{
    internal static class StudyEnvironment
    {
        private static List<AttachmentKey> keys = new List<AttachmentKey>();
        public static Dictionary<AttachmentKey, string> attachmentsPairs = new Dictionary<AttachmentKey, string>();
        private static Dictionary<string, string> otherPairs = new Dictionary<string, string>();
    }
}

/*
 * Identifies an attachment by a type, a numeric ID and index, and a reference number, and converts
 * between that identity and a dash-separated string form. The string constructor parses what
 * ToString writes, using the prefix table for each type, so keys can be stored as text and
 * rebuilt. Equality compares type, ID, index and reference together. The hash uses only ID and
 * index, which still agrees with equality. This lets keys serve as dictionary keys and as list
 * items for logging.
 */
using System;
using System.Collections.Generic;

namespace bravaRen
{
    public class AttachmentKey : IEquatable<AttachmentKey>
    {
        private AttachmentKeyType type;
        private Key key;
        /// <summary>
        /// The reference is -1 when none is given. Only the four-argument constructor and the
        /// setter change it, so parsed keys keep -1.
        /// </summary>
        private int mRefAA = -1;
        public int RefAA
        {
            get
            {
                return mRefAA;
            }
            set
            {
                mRefAA = value;
            }
        }
        public int ID
        {
            get { return key.ID; }
            set { key.ID = value; }
        }
        public int Index
        {
            get { return key.Index; }
            set { key.Index = value; }
        }
        public AttachmentKeyType KeyType { get { return type; } }

        public AttachmentKey(AttachmentKeyType _type, int _ID, int _Index, int _refAA)
        {
            type = _type;
            mRefAA = _refAA;
            key = new Key(_ID, _Index);
        }

        /// <summary>
        /// Some traced inputs: "DocAA-D-5-0003" splits into four parts and gives ID 5, Index 3.
        /// "Doc-D0002" gives ID 1, Index 2, and "Bild-B0001" gives ID 1, Index 1. "BildAA3-5-0003"
        /// gives ID 5, Index 3. A string that matches none of the branches leaves the type at its
        /// default, Bild, and the key at (0, 0). Non-numeric parts make int.Parse throw.
        /// </summary>
        public AttachmentKey(string _key)
        {
            string[] keys = _key.Split(new char[] { '-' });
            // DocAA is tested before Doc because "DocAA" also contains "Doc". The part count also
            // separates the two forms.
            if (keys[0].Contains("DocAA") && keys.Length > 3)
            {
                type = AttachmentKeyType.DocAA;
                key = new Key(int.Parse(keys[2]), int.Parse(keys[3]));
            }
            else if (keys[0].Contains("Doc") && keys.Length == 2)
            {
                type = AttachmentKeyType.Doc;
                // Without the D prefix the key stays (0, 0), although the type is already set to
                // Doc.
                if (keys[1].StartsWith("D"))//Doc-D 
                    key = new Key(1, int.Parse(keys[1].Remove(0, 1)));
            }
            else if (keys[0].Equals("Bild") && keys.Length == 2)
            {
                type = AttachmentKeyType.Bild;
                if (keys[1].StartsWith("B")) //Bild-B
                    key = new Key(1, int.Parse(keys[1].Remove(0, 1)));
            }
            else if (keys[0].Equals("BildAA3"))
            {
                type = AttachmentKeyType.BildAA3;
                key = new Key(int.Parse(keys[1]), int.Parse(keys[2]));
            }
        }
        /// <summary>
        /// These are the prefixes for each type. ToString appends to them and the parsing
        /// constructor checks for the same text, so a change here must be matched there.
        /// </summary>
        private static Dictionary<AttachmentKeyType, string> dict = new Dictionary<AttachmentKeyType, string>()
        {
            {AttachmentKeyType.Bild,"Bild-B"},
            {AttachmentKeyType.Doc,"Doc-D"},
            {AttachmentKeyType.BildAA3,"BildAA3"},
            {AttachmentKeyType.DocAA,"DocAA-D"}
        };

        public static string getKeyTypeString(AttachmentKeyType _type)
        {
            // Returns null for a type that is not in the table.
            dict.TryGetValue(_type, out string type);
            return type;
        }

        /// <summary>
        /// The index is zero-padded to four digits, so Index 7 of a Bild key gives "Bild-B0007".
        /// Bild and Doc strings carry no ID, so the parsing constructor sets their ID back to 1.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            switch (type)
            {
                case AttachmentKeyType.Bild: s = dict[AttachmentKeyType.Bild] + key.Index.ToString("D4"); break;
                case AttachmentKeyType.Doc: s = dict[AttachmentKeyType.Doc] + key.Index.ToString("D4"); break;
                case AttachmentKeyType.BildAA3: s = dict[AttachmentKeyType.BildAA3] + "-" + key.ID.ToString() + "-" + key.Index.ToString("D4"); break;
                case AttachmentKeyType.DocAA: s = dict[AttachmentKeyType.DocAA] + "-" + key.ID.ToString() + "-" + key.Index.ToString("D4"); break;
            }
            return s;
        }

        /// <summary>
        /// True only for Bild and Doc, the two forms without an ID segment.
        /// </summary>
        public bool IsStudyAttachment()
        {
            return KeyType.Equals(AttachmentKeyType.Bild) || KeyType.Equals(AttachmentKeyType.Doc);
        }

        public string ToStringDebug()
        {
            return dict[type] + ";ID: " + key.ID.ToString() + ";Index: " + key.Index.ToString("D4") + ";RefAA: " + mRefAA.ToString();
        }

        /// <summary>
        /// Rejects null and objects of other types, then defers to the typed comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            AttachmentKey p = obj as AttachmentKey;
            if (p == null) return false;

            return Equals(p);
        }
        /// <summary>
        /// RefAA is part of the identity. A parsed key, with RefAA -1, is therefore not equal to a
        /// key with the same type, ID and index that was built with a reference.
        /// </summary>
        public bool Equals(AttachmentKey other)
        {
            if (key.Equals(other.key))
                if (KeyType.Equals(other.KeyType))
                    return mRefAA == other.mRefAA;
            return false;
        }

        /// <summary>
        /// For example, ID 5 and Index 3 give 50003. Type and RefAA are not mixed in, so keys that
        /// differ only there share a bucket but are still told apart by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return key.ID * 10000 + key.Index;
        }

        public enum AttachmentKeyType
        {
            Bild,
            Doc,
            BildAA3,
            DocAA
        }

        /// <summary>
        /// A value pair of ID and index. As a struct it is copied on assignment, so the outer ID
        /// and Index setters write into the field directly.
        /// </summary>
        private struct Key : IEquatable<Key>
        {
            public int ID;
            public int Index;

            public Key(int _ID, int _Index)
            {
                ID = _ID;
                Index = _Index;
            }

            public bool Equals(Key other)
            {
                return ID == other.ID && Index == other.Index;
            }
        }
    }
}

/*
 * Tests the shared parts without a window: argument parsing in MyApp.Init, the AttachmentKey text
 * format, the attachment registry in StudyEnvironmentManager, file naming, and the zlib packing of
 * the environment. MyApp and the registry keep their state in statics that these classes and the
 * window tests all change, so parallel runs are turned off for the whole assembly.
 * StudyEnvironmentManagerTests resets that state in its constructor and uses its own temp folder
 * for each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using bravaRen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MediaApp.Tests
{
    public class MyAppInitTests
    {
        [Fact]
        public void GoodArgumentsSetLanguageFlagsViewNamesAndFolders()
        {
            // Eleven arguments with an export folder last; '|' becomes a space in names and
            // folders, and "en" becomes "en-US".
            MyApp.args = new[] { "en", "true", "false", "true", "Video", "5", "41", "My|Study", "Shown|Name", "/tmp/base|dir", "/tmp/export" };

            Assert.True(MyApp.Init());

            Assert.Equal("en-US", MyApp.language);
            Assert.True(MyApp.isAA);
            Assert.True(MyApp.isExporter);
            Assert.False(MyApp.showAA);
            Assert.True(MyApp.isSeitenNr);
            Assert.Equal(StartView.Video, MyApp.startView);
            Assert.Equal("5", MyApp.AAID);
            Assert.Equal("41", MyApp.AARef);
            Assert.Equal("My Study", MyApp.studienName);
            Assert.Equal("Shown Name", MyApp.studienAnzeigeName);
            // Subfolders are appended with backslashes, whatever separators the base folder uses.
            Assert.Equal("/tmp/base dir\\Documents\\", MyApp.pathToDocsDir);
            Assert.Equal("/tmp/base dir\\Pictures\\", MyApp.pathToPicsDir);
            Assert.Equal("/tmp/export\\", MyApp.exportDir);
        }

        [Fact]
        public void TooFewArgumentsGiveFalse()
        {
            // Five arguments and an empty array both fail.
            MyApp.args = new[] { "de", "false", "false", "false", "List" };
            Assert.False(MyApp.Init());
            MyApp.args = new string[0];
            Assert.False(MyApp.Init());
        }

        [Fact]
        public void AnArgumentThatOnlyContainsTrueGivesFalse()
        {
            // The first argument contains "true" only as part of a word, and Init must reject this
            // set.
            MyApp.args = new[] { "/data/untrue", "false", "false", "false", "List", "1", "21", "S", "S", "/tmp/x" };
            Assert.False(MyApp.Init());
        }
    }

    public class AttachmentKeyTests
    {
        /// <summary>
        /// Plain keys get ID 1 and take the index from their digits; the AA forms carry the ID in
        /// the middle. The index prints back with four digits, and RefAA starts at -1.
        /// </summary>
        [Theory]
        [InlineData("Bild-B0007", AttachmentKey.AttachmentKeyType.Bild, 1, 7)]
        [InlineData("Doc-D0012", AttachmentKey.AttachmentKeyType.Doc, 1, 12)]
        [InlineData("BildAA3-7-0003", AttachmentKey.AttachmentKeyType.BildAA3, 7, 3)]
        [InlineData("DocAA-D-5-0003", AttachmentKey.AttachmentKeyType.DocAA, 5, 3)]
        public void EachFormParsesAndPrintsBack(string text, AttachmentKey.AttachmentKeyType type, int id, int index)
        {
            var key = new AttachmentKey(text);

            Assert.Equal(type, key.KeyType);
            Assert.Equal(id, key.ID);
            Assert.Equal(index, key.Index);
            Assert.Equal(-1, key.RefAA);
            Assert.Equal(text, key.ToString());
        }

        [Fact]
        public void EqualityIncludesRefAAButTheHashDoesNot()
        {
            // b matches a fully, c differs only in RefAA, and d only in type.
            var a = new AttachmentKey(AttachmentKey.AttachmentKeyType.BildAA3, 2, 15, -1);
            var b = new AttachmentKey(AttachmentKey.AttachmentKeyType.BildAA3, 2, 15, -1);
            var c = new AttachmentKey(AttachmentKey.AttachmentKeyType.BildAA3, 2, 15, 41);
            var d = new AttachmentKey(AttachmentKey.AttachmentKeyType.DocAA, 2, 15, -1);

            Assert.True(a.Equals(b));
            Assert.False(a.Equals(c));
            Assert.False(a.Equals(d));
            // ID 2 with index 15 hashes to 20015; c shares that hash without being equal, so the
            // two collide in a dictionary and Equals tells them apart.
            Assert.Equal(20015, a.GetHashCode());
            Assert.Equal(a.GetHashCode(), c.GetHashCode());
        }
    }

    public class StudyEnvironmentManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so each test gets
        /// its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "sem-" + Guid.NewGuid().ToString("N"));

        public StudyEnvironmentManagerTests()
        {
            Directory.CreateDirectory(folder);
            MyApp.isAA = false;
            StudyEnvironmentManager.Init(new Dictionary<string, string>());
            StudyEnvironmentManager.AAliste.Clear();
        }

        public void Dispose() => Directory.Delete(folder, true);

        private string NewFile(string name)
        {
            // Five bytes, so a registered value for this file ends in ?5?.
            File.WriteAllText(Path.Combine(folder, name), "12345");
            return name;
        }

        [Fact]
        public void InitFromDictionarySplitsAttachmentsFromCaptions()
        {
            // Keys and values are trimmed, so " Doc-D0002 " is found as Doc-D0002. Attachment keys
            // go to attachmentsPairs; captions and other keys such as Studie go to otherPairs.
            StudyEnvironmentManager.Init(new Dictionary<string, string>
            {
                { "Bild-B0001", "a.jpg?10?" }, { "Bild-T0001", "Photo" }, { "BildAA3-4-0001", "c.jpg?3?" },
                { "BildtextAA3-4-0001", "t" }, { " Doc-D0002 ", " b.wav?5? " }, { "Doc-T0002", "x" }, { "Studie", "S" }
            });

            Assert.Equal(new[] { "Bild-B0001", "BildAA3-4-0001", "Doc-D0002" },
                StudyEnvironmentManager.attachmentsPairs.Keys.Select(k => k.ToString()).OrderBy(s => s, StringComparer.Ordinal));
            Assert.Equal("b.wav?5?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Doc-D0002")]);
            Assert.Equal(new[] { "Bild-T0001", "BildtextAA3-4-0001", "Doc-T0002", "Studie" },
                StudyEnvironmentManager.otherPairs.Keys.OrderBy(s => s, StringComparer.Ordinal));
        }

        [Fact]
        public void ParseEnvBytesKeepsEqualsInValuesAndLetsTheLastWin()
        {
            // Split on ';' with empty parts skipped, split on the first '=', spaces trimmed, and a
            // repeated key overwritten: 3 entries, a=5, b=2=3 and c=4.
            var dict = StudyEnvironmentManager.ParseEnvBytes(Encoding.UTF8.GetBytes("a=1;b=2=3;; c = 4 ;a=5;"));

            Assert.Equal(3, dict.Count);
            Assert.Equal("5", dict["a"]);
            Assert.Equal("2=3", dict["b"]);
            Assert.Equal("4", dict["c"]);
        }

        [Fact]
        public void AddTakesTheFirstFreeIndexAndAddsTheCaption()
        {
            // B0001 and B0003 are taken, so the new picture gets B0002, the first free index; the
            // audio file gets D0001 because no Doc key exists yet.
            StudyEnvironmentManager.Init(new Dictionary<string, string> { { "Bild-B0001", "old.jpg?1?" }, { "Bild-B0003", "other.jpg?1?" } });

            Assert.True(StudyEnvironmentManager.addMediaFile(folder, NewFile("new.jpg"), 3, 21, false, MediaType.Picture));
            Assert.True(StudyEnvironmentManager.addMediaFile(folder, NewFile("rec.wav"), 3, 21, false, MediaType.Audio));

            Assert.Equal("new.jpg?5?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Bild-B0002")]);
            Assert.Equal("Photo from a6 Windows", StudyEnvironmentManager.otherPairs["Bild-T0002"]);
            Assert.Equal("rec.wav?5?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Doc-D0001")]);
            Assert.Equal("Audio from a6 Windows", StudyEnvironmentManager.otherPairs["Doc-T0001"]);
            // getEnv gives the registry with string keys, and the earlier pairs are still there.
            Assert.Equal("old.jpg?1?", StudyEnvironmentManager.getEnv()["Bild-B0001"]);
            // A file absent from the folder throws instead of returning false.
            Assert.Throws<FileNotFoundException>(() => StudyEnvironmentManager.addMediaFile(folder, "missing.jpg", 1, 21, false, MediaType.Picture));
        }

        [Fact]
        public void DeleteRemovesByFileNameWithItsFileCaptionAndSectionCount()
        {
            MyApp.isAA = true;
            // deleteMediaFile takes no folder, so the picture folder is pointed at the test folder
            // that holds the files.
            MyApp.pathToPicsDir = folder;
            // A section entry that the add and delete calls for section 7 update; PictureCount
            // counts its pictures.
            StudyEnvironmentManager.AAliste.Add(new AblaufAbschnitt(1, 7));
            StudyEnvironmentManager.addMediaFile(folder, NewFile("a.jpg"), 7, 41, true, MediaType.Picture);
            StudyEnvironmentManager.addMediaFile(folder, NewFile("b.jpg"), 7, 41, true, MediaType.Picture);
            Assert.Equal(2, StudyEnvironmentManager.AAliste[0].PictureCount);

            // The first delete finds a.jpg by file name and returns true; the second finds nothing
            // and returns false.
            Assert.True(StudyEnvironmentManager.deleteMediaFile("a.jpg", 7, 41, true, MediaType.Picture));
            Assert.False(StudyEnvironmentManager.deleteMediaFile("a.jpg", 7, 41, true, MediaType.Picture));

            Assert.False(File.Exists(Path.Combine(folder, "a.jpg")));
            Assert.True(File.Exists(Path.Combine(folder, "b.jpg")));

            // The remaining picture keeps index 0002 and is not renumbered.
            Assert.Equal(new[] { "BildAA3-7-0002" }, StudyEnvironmentManager.attachmentsPairs.Keys.Select(k => k.ToString()));
            Assert.Equal(new[] { "BildtextAA3-7-0002" }, StudyEnvironmentManager.otherPairs.Keys);
            Assert.Equal(1, StudyEnvironmentManager.AAliste[0].PictureCount);
            Assert.Equal("b.jpg?5?", StudyEnvironmentManager.getEnv()["BildAA3-7-0002"]);
        }

        [Theory]
        [InlineData("evvivan-1-2.jpg?20480?", "evvivan-1-2.jpg")]
        [InlineData("plain.wav", "plain.wav")]
        [InlineData("one?mark", "")]
        public void FetchFilenameCutsTheSizeSuffix(string stored, string name)
        {
            Assert.Equal(name, StudyEnvironmentManager.fetchFilename(stored));
        }

        [Fact]
        public void InitFromFolderReadsTheAttachmentsFile()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Attachments"));
            // The blank line is skipped, the second Doc-D0002 line replaces the first, and only
            // the first '=' splits note=x=y.
            File.WriteAllLines(Path.Combine(folder, "Attachments", "Attachments_S1.txt"),
                new[] { "Bild-B0001=a.jpg?1?", "Bild-T0001=caption", "", "Doc-D0002=b.wav?2?", "Doc-D0002=c.wav?3?", "note=x=y" });

            Assert.True(StudyEnvironmentManager.Init(folder, "S1"));

            Assert.Equal("a.jpg?1?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Bild-B0001")]);
            Assert.Equal("c.wav?3?", StudyEnvironmentManager.attachmentsPairs[new AttachmentKey("Doc-D0002")]);
            Assert.Equal("caption", StudyEnvironmentManager.otherPairs["Bild-T0001"]);
            Assert.Equal("x=y", StudyEnvironmentManager.otherPairs["note"]);
            // For a study without a file, Init creates Attachments_S2.txt, returns true and leaves
            // the registry empty.
            Assert.True(StudyEnvironmentManager.Init(folder, "S2"));
            Assert.True(File.Exists(Path.Combine(folder, "Attachments", "Attachments_S2.txt")));
            Assert.Empty(StudyEnvironmentManager.attachmentsPairs);
        }
    }

    public class FileNameAndZlibTests
    {
        [Fact]
        public void NamesCarryStudySectionTimeAndExtension()
        {
            // With true as the third argument, section 12 sits between study and time; with false
            // it is left out. The extension follows the media type: wav, jpg or avi.
            FileNameManager.Init("S", "12", true, MediaType.Audio);
            Assert.Matches(new Regex(@"^S_12_\d+\.wav$"), FileNameManager.CurrentName);
            Assert.Matches(new Regex(@"^S_12_\d+\.jpg$"), FileNameManager.NextName(MediaType.Picture));
            Assert.Matches(new Regex(@"^S_12_\d+\.avi$"), FileNameManager.NextName(MediaType.Video));

            FileNameManager.Init("T", "12", false, MediaType.Picture);
            Assert.Matches(new Regex(@"^T_\d+\.jpg$"), FileNameManager.NextName(MediaType.Picture));
            Assert.Matches(new Regex(@"^T_\d+\.wav$"), FileNameManager.NextName(MediaType.Audio));
        }

        [Fact]
        public void CompressedEnvironmentFileDecompressesToTheOriginalText()
        {
            // A 55-character pattern repeated 40 times, 2200 characters in all.
            string text = string.Concat(Enumerable.Repeat("Bild-B0001=a.jpg?123?;Bild-T0001=Photo from a6 Windows;", 40));
            string file = Path.GetTempFileName();
            byte[] packed = zlibManager.compressEnvironment(text);
            // Bytes 2 to 5 hold the text length, 2200, as an Int32, and byte 6 is 0x78, the usual
            // first byte of a zlib header. The packed size must stay under 550 bytes.
            Assert.Equal(text.Length, BitConverter.ToInt32(packed, 2));
            Assert.Equal(0x78, packed[6]);
            Assert.True(packed.Length < text.Length / 4);
            File.WriteAllBytes(file, packed);

            // Decompresses in place: afterwards the same file holds the original text.
            zlibManager.decompressEnvironmentFromFile(file);

            Assert.Equal(text, File.ReadAllText(file));
            File.Delete(file);
        }
    }
}

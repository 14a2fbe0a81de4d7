/*
 * Checks the main window as a whole: the page and language it opens with, the argument checks of
 * its startup, the page buttons, and the list page that shows and deletes registered files. Every
 * test but the argument test builds an AppRun and reads controls through its reflection helpers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using bravaRen;
using MediaApp.forms;
using Xunit;

namespace MediaApp.Tests
{
    [Collection("window")]
    public class MainWindowTests
    {
        /// <summary>
        /// Video opens page 1 and List page 3; the button texts follow the language argument, e.g.
        /// "Foto" for de.
        /// </summary>
        [Theory]
        [InlineData("en", "Video", 1, "Photo", "List")]
        [InlineData("de", "List", 3, "Foto", "Liste")]
        public void StartsOnTheNamedPageWithTheDisplayNameInTheChosenLanguage(string language, string view, int page, string photo, string list)
        {
            using (var run = new AppRun(view, language: language))
            {
                Assert.True(run.Form.Visible);
                var tabs = run.Get<TabControl>("tabControl1");
                Assert.Equal(page, tabs.SelectedIndex);
                // Only the selected page may be visible.
                Assert.Equal(new[] { tabs.TabPages[page] }, tabs.TabPages.Cast<TabPage>().Where(p => p.Visible));
                // The '|' in "Shown|Name" is shown as a space.
                Assert.Equal("Shown Name", run.Get<Label>("lblStudyName").Text);
                Assert.Equal(photo, run.Get<Button>("btnFoto").Text);
                Assert.Equal(list, run.Get<Button>("btnList").Text);
            }
        }

        [Fact]
        public void MissingOrMalformedArgumentsFailTheStart()
        {
            // Three arguments are too few; the eight below still lack the shown name and base
            // folder, while AppRun's ten are accepted.
            MyApp.args = new[] { "en", "false", "false" };
            using (var form = new MainForm2())
            {
                // The form is built but never shown; initApp is invoked directly and only its
                // result is checked.
                var initApp = typeof(MainForm2).GetMethod("initApp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Assert.False((bool)initApp.Invoke(form, null));
                MyApp.args = new[] { "en", "false", "false", "false", "List", "1", "21", "S" };
                Assert.False((bool)initApp.Invoke(form, null));
            }
        }

        [Fact]
        public void TopButtonsSwitchPagesAndMarkTheCurrentOne()
        {
            using (var run = new AppRun("Picture"))
            {
                var tabs = run.Get<TabControl>("tabControl1");
                var photo = run.Get<Button>("btnFoto");
                var audio = run.Get<Button>("btnAudio");
                // The current page's button is disabled.
                Assert.False(photo.Enabled);

                audio.PerformClick();
                AppRun.Pump(100);

                Assert.Equal(2, tabs.SelectedIndex);
                Assert.False(audio.Enabled);
                // After the switch, the audio button takes the current-page look and the photo
                // button gets its normal look back.
                Assert.Equal(SystemColors.Highlight, audio.BackColor);
                Assert.True(photo.Enabled);
                Assert.Equal(SystemColors.ButtonFace, photo.BackColor);
            }
        }

        [Fact]
        public void ListPageShowsAndDeletesTheRegisteredFilesThatExist()
        {
            using (var run = new AppRun("Picture"))
            {
                File.WriteAllText(run.Pictures("pic.jpg"), "jpg");
                File.WriteAllText(run.Documents("rec.wav"), "wav");
                // gone.wav has no file, and the BildAA3 key names pic.jpg again while the run is
                // not in AA mode; only pic.jpg and rec.wav should be listed, each once.
                StudyEnvironmentManager.Init(new Dictionary<string, string>
                {
                    { "Bild-B0001", "pic.jpg?3?" }, { "Bild-T0001", "Photo" }, { "Doc-D0001", "rec.wav?3?" },
                    { "Doc-D0002", "gone.wav?3?" }, { "BildAA3-3-0001", "pic.jpg?3?" }
                });
                run.Get<Button>("btnList").PerformClick();
                var list = run.Get<ListBox>("lstBx");

                // Sorted first because the list order is not part of the check.
                Assert.Equal(new[] { "pic.jpg", "rec.wav" }, list.Items.Cast<string>().OrderBy(n => n));
                list.SelectedItem = "pic.jpg";
                Assert.Equal(run.Pictures("pic.jpg"), run.Get<Label>("lblSelectedFile").Text);

                // The delete removes the file, its pair and its caption, then sends the host an
                // update holding the remaining pairs.
                run.Get<Button>("btnDelete").PerformClick();

                Assert.False(File.Exists(run.Pictures("pic.jpg")));
                Assert.Equal(new[] { "rec.wav" }, list.Items.Cast<string>());
                Assert.DoesNotContain(new AttachmentKey("Bild-B0001"), StudyEnvironmentManager.attachmentsPairs.Keys);
                Assert.False(StudyEnvironmentManager.otherPairs.ContainsKey("Bild-T0001"));
                Assert.Contains(AppRun.HostLines(1), line => line.Contains(" update a5PC;") && line.Contains("Doc-D0001=rec.wav?3?;"));
            }
        }
    }
}

using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using bravaRen;
using System.IO;
using Camera_NET;
using DirectX.Capture;
using MediaToolkit;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using VoiceRecorder.Audio;
using System.Diagnostics;
using MediaApp.Properties;
using DriveInfo = System.IO.DriveInfo;
using Timer = System.Windows.Forms.Timer;

namespace MediaApp.forms
{
    public partial class MainForm2 : EvvivanForm
    {
        /// <summary>
        /// Backing fields of VideoAvailable, PhotoAvailable and MicrophonesAvailable; set them
        /// through those properties so that the sleep times used when leaving a page drop with
        /// them.
        /// </summary>
        private bool _videoAvailable;
        private bool _photoAvailable;
        private bool _microphonesAvailable;

        /// <summary>
        /// WaveIn device count taken by initAudioHW; MicrophoneCountChanged compares the live count
        /// against it to decide whether the new-hardware warning is shown.
        /// </summary>
        private int AudioDevicesCount;
        /// <summary>
        /// Camera count stored by initFotoHW; CamerasCountChanged compares a refreshed Camera_NET
        /// device list against it.
        /// </summary>
        private int CameraDeviceCount;
        /// <summary>
        /// Counts ticks of timerEnvReceived; it is never reset, and at the tenth tick, about ten
        /// seconds at the 1000 ms interval, the media pages are disabled.
        /// </summary>
        private int EnvReceivingCounterTick;

        /// <summary>
        /// Polls once a second whether envReceived has been set; created only in AA mode by
        /// startEnvReceivedTimer.
        /// </summary>
        private Timer timerEnvReceived;
        /// <summary>
        /// Toggle state of the video record button: btnVideoRecord_Click starts a recording when
        /// false and stops one when true.
        /// </summary>
        private bool ongoingVideoRecording;
        /// <summary>
        /// Toggle state of the audio record button, read by btnAudioRecord_Click in the same way as
        /// ongoingVideoRecording.
        /// </summary>
        private bool ongoingAudioRecording;
        /// <summary>
        /// Message and caption strings copied from the Strings resources; initFirstStrings fills
        /// some of them before the culture is set and initLanguage refills them afterwards.
        /// </summary>
        private string info_errCallingArgsTxt;
        private String error;
        private string info_errSnapshotTxt;
        private string info_errKamera;
        private string info_errSynchronisation;
        private string info_errPreview;
        private string vdDeviceNotSupported;
        private string audDeviceNotSupported;

        /// <summary>
        /// Lists the four pages in the same order as the tab pages and the top buttons.
        /// </summary>
        private enum Media
        {
            Foto,
            Video,
            Audio,
            List
        }



        /// <summary>
        /// TabPages and Buttons are filled by InitGUI in the order of the pages in tabControl1, so
        /// index i in Buttons belongs to tab index i; button_Click and setButtons depend on this
        /// match.
        /// </summary>
        private List<TabPage> TabPages = new List<TabPage>();
        private List<System.Windows.Forms.Button> Buttons = new List<System.Windows.Forms.Button>();
        /// <summary>
        /// Records from the selected microphone and keeps monitoring it for the level meter;
        /// replaced by every call to setRecorder.
        /// </summary>
        private AudioRecorder audioRecorder;
        /// <summary>
        /// Plays the last recorded file; RenderFile creates a new one for each playback.
        /// </summary>
        private AudioPlayer audioPlayer;
        /// <summary>
        /// Length of the rendered file in aggregator notifications, which are tenths of a second
        /// because RenderFile sets NotificationCount to the sample rate divided by 10.
        /// </summary>
        private int totalWaveFormSamples;
        private SampleAggregator sampleAggregator;
        /// <summary>
        /// Start and end of the played range in the same tenth-second units; SelectAll sets them to
        /// the whole file.
        /// </summary>
        private int leftPosition;
        private int rightPosition;
        /// <summary>
        /// Sample rate of the last rendered file, used by PositionToTimeSpan to turn positions into
        /// time.
        /// </summary>
        private int samplesPerSecond;
        /// <summary>
        /// Milliseconds the UI thread sleeps when the audio or a camera page is left: 500 at first,
        /// lowered to 100 once the matching device class is reported absent, and never raised
        /// again.
        /// </summary>
        private int sleepAudio = 500;
        private int sleepCamera = 500;
        /// <summary>
        /// Set when initApp fails and the window closes during Load; MainForm2_FormClosed then
        /// skips sending the closing message.
        /// </summary>
        private bool closeAtInit;
        /// <summary>
        /// Becomes true on the first peak event from the recorder; setRecorder reads it to decide
        /// whether to unhook OnRecorderMaximumCalculated from the old recorder.
        /// </summary>
        private bool micEvntHandlerAdded = false;
        /// <summary>
        /// Largest absolute sample of the last monitored block, between 0 and 1.
        /// </summary>
        private float lastPeak;
        /// <summary>
        /// Full path of the last audio recording; empty after the labels are reset, and play and
        /// delete check File.Exists on it, so an empty path makes them do nothing.
        /// </summary>
        private string audioFilePath;
        private Timer timerAudioRecord;
        private Timer playerTimer;
        /// <summary>
        /// Seconds counter shared by the recording and the playback timer; every start and stop of
        /// either resets it to 0.
        /// </summary>
        private int audioLengthInSec;
        /// <summary>
        /// One-shot delay of one second after a resolution change, after which the photo controls
        /// are enabled again.
        /// </summary>
        private Timer timerChangeResolution;
        /// <summary>
        /// Full path of the last snapshot, built from pathToPicsDir plus the next picture name.
        /// </summary>
        private string pictureFilePath;
        private string pathToPicsDir;
        /// <summary>
        /// Camera_NET device list used by the photo page and by the camera-count check;
        /// InitializeMediaApp creates it before initVideoHW and initFotoHW, which both read it.
        /// </summary>
        private CameraChoice _CameraChoice;
        /// <summary>
        /// DirectX.Capture session of the video page; the device combos dispose and rebuild it, and
        /// prepareVideoDevices disposes the one left from an earlier visit.
        /// </summary>
        private Capture capture;
        /// <summary>
        /// DirectShow enumeration of video and audio inputs and compressors; prepareVideoDevices
        /// replaces it on each visit so that the combo indexes match its lists.
        /// </summary>
        private Filters filters;
        /// <summary>
        /// True while FfmpegHandler converts a recording; blocks page switching, closing the window
        /// and starting or stopping a video recording.
        /// </summary>
        private bool isConverting;
        /// <summary>
        /// Read by minTimer_Tick, which resets the recorder only while this is false, and written
        /// to the conversion logs.
        /// </summary>
        private bool btnVideoRecordMouseDown;
        /// <summary>
        /// Raw AVI written by the capture; when compression is on this is a separate timestamped
        /// file that convertVideo reads and then deletes.
        /// </summary>
        private string inputFilePath;
        /// <summary>
        /// Target of the conversion, always set to videoFilePath by convertVideo.
        /// </summary>
        private string outputFilePath;
        /// <summary>
        /// File name of videoFilePath without extension, the base of the AVI name given to the
        /// capture.
        /// </summary>
        private string videoFileName;
        /// <summary>
        /// Final video path that is shown, registered and deleted; built by createNewVideoFilePath
        /// before every recording.
        /// </summary>
        private string videoFilePath;
        private Timer timerVideoRecord;
        /// <summary>
        /// Runs for 1.5 seconds after startTimerMinTime, during which minTimeElapsed is false and
        /// stop clicks are ignored.
        /// </summary>
        private Timer timerMinTime;
        /// <summary>
        /// Text shown on the time labels whenever a counter is reset.
        /// </summary>
        public static readonly string startTimeString = "00:00";
        /// <summary>
        /// Directory for audio and video files; the desktop until initApp replaces it with
        /// MyApp.pathToDocsDir. File names are appended to it directly, so it has to end with a
        /// path separator.
        /// </summary>
        private string pathToDocsDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\";
        /// <summary>
        /// Seconds of the running video recording, shown as mm:ss by timerVideoRecord_Tick.
        /// </summary>
        private int videoLengthInSec;
        /// <summary>
        /// Microphone index last applied by setRecorder; the combo handler does nothing while the
        /// combo reports the same index.
        /// </summary>
        private int cBxAudioMicrophonesSelectedIndex = -1;
        /// <summary>
        /// Conversion progress in percent, computed on the UI thread inside ConvertProgressEvent.
        /// </summary>
        private int progress;
        /// <summary>
        /// Last camera and resolution indexes handled by the photo combos; -1 makes the next real
        /// selection count as a change.
        /// </summary>
        private int cBxPhotoCamerasIndex = -1;
        private int cBxPhotoResolutionsIndex = -1;
        /// <summary>
        /// True by default, so stopVideoRecording stops at once unless startTimerMinTime has
        /// cleared it for its 1.5 seconds.
        /// </summary>
        private bool minTimeElapsed = true;
        /// <summary>
        /// Last video camera index handled by cBxVideoCameras_SelectedIndexChanged; -1 forces the
        /// first selection to rebuild the capture.
        /// </summary>
        private int cBxVideoCamerasIndex = -1;

        /// <summary>
        /// True only while tabControl1_SelectedIndexChanged prepares a page.
        /// </summary>
        public bool IsSwitchingTab { get; set; }

        /// <summary>
        /// Last microphone index handled by cBxVideoMicrophones_SelectedIndexChanged; -1 forces the
        /// first selection to rebuild the capture.
        /// </summary>
        private int cBxVideoMicrophonesIndex = -1;
        /// <summary>
        /// Names shown on the list page; bound to lstBx as DataSource, so removing a name also
        /// removes it from the list box.
        /// </summary>
        private BindingList<string> mediaFilesNames = new BindingList<string>();
        /// <summary>
        /// Static, so one lock is shared by every instance of the form and page preparations never
        /// overlap.
        /// </summary>
        private static readonly object pagePreparationLock = new object();

        /// <summary>
        /// Setting false also lowers sleepCamera to 100 ms; setting true leaves it unchanged.
        /// </summary>
        private bool VideoAvailable
        {
            get { return _videoAvailable; }
            set
            {
                _videoAvailable = value;
                if (!_videoAvailable)
                {
                    sleepCamera = 100;
                }
            }
        }

        /// <summary>
        /// Same rule as VideoAvailable: false lowers sleepCamera, which both camera pages use when
        /// they are left.
        /// </summary>
        private bool PhotoAvailable
        {
            get { return _photoAvailable; }
            set
            {
                _photoAvailable = value;
                if (!_photoAvailable)
                {
                    sleepCamera = 100;
                }
            }
        }

        /// <summary>
        /// Setting false lowers sleepAudio to 100 ms, the pause when the audio page is left.
        /// </summary>
        private bool MicrophonesAvailable
        {
            get { return _microphonesAvailable; }
            set
            {
                _microphonesAvailable = value;
                if (!_microphonesAvailable)
                {
                    sleepAudio = 100;
                }
            }
        }


        /// <summary>
        /// InitializeComponent has to run first because InitGUI reads the controls it creates.
        /// </summary>
        public MainForm2()
        {
            InitializeComponent();
            InitGUI();
        }

        /// <summary>
        /// Builds the index tables for pages and buttons and hides the tab headers; all buttons
        /// stay disabled until setView enables all but the current one.
        /// </summary>
        private void InitGUI()
        {
            TabPages.Add(tabPageFoto);
            TabPages.Add(tabPageVideo);
            TabPages.Add(tabPageAudio);
            TabPages.Add(tabPageList);
            Buttons.Add(btnFoto);
            Buttons.Add(btnVideo);
            Buttons.Add(btnAudio);
            Buttons.Add(btnList);

            // FlatButtons with a fixed item size of 0 by 1 pixel makes the tab headers practically
            // invisible, so pages can only be changed through the four buttons.
            tabControl1.Appearance = TabAppearance.FlatButtons;
            tabControl1.ItemSize = new Size(0, 1);
            tabControl1.SizeMode = TabSizeMode.Fixed;

            ongoingVideoRecording = false;
            ongoingAudioRecording = false;

            enableButtons(false);
        }

        private void MainForm2_Load(object sender, EventArgs e)
        {
            // Resetting to −1 makes the later setView always change the index. That raises
            // SelectedIndexChanged, which prepares the start page even when it is page 0, the
            // designer default.
            // Mono's TabControl leaves the deselected page shown, so all pages are hidden here and
            // setView shows only the start page.
            TabPages.ForEach(page => page.Hide());
            // Runs after every page has been hidden and before InitializeMediaApp, whose final
            // setView selects the start page.
            tabControl1.SelectedIndex = -1;
            InitializeMediaApp();
        }

        /// <summary>
        /// The order matters: the first strings exist before initApp can fail and report, the
        /// language is set before the remaining strings are read, and _CameraChoice exists before
        /// the video and photo probes use it.
        /// </summary>
        private void InitializeMediaApp()
        {
            // Loads the error caption and message in the thread's current culture so that a
            // failing initApp can still show them.
            initFirstStrings();
            if (!initApp())
            {
                MessageBox.Show(info_errCallingArgsTxt, error, MessageBoxButtons.OK);
                // Marked before Close so that MainForm2_FormClosed does not send a closing message
                // for a window that never started.
                closeAtInit = true;
                Close();
                return;
            }

            // Switches the thread culture to MyApp.language and reloads every text, including the
            // messages loaded a few lines earlier.
            initLanguage();

            if (!initAudioHW())
            {
                disableAudioPage();
            }

            // Shared by the video probe, the photo probe and the later camera-count checks.
            _CameraChoice = new CameraChoice();
            if (!initVideoHW())
            {
                disableVideoPage();
            }

            if (!initFotoHW())
            {
                disablePhotoPage();
            }

            // In AA mode the synchronization notice stays visible and a timer waits for
            // envReceived; otherwise envReceived is set here, which also lets MainForm2_FormClosed
            // send its message.
            if (MyApp.isAA)
            {
                toolStripLabelWarning.Text = Strings.cnt_dataSynchronization;
                toolStrip1.Visible = true;
                startEnvReceivedTimer();
            }
            else
            {
                envReceived = true;
            }

            lblStudyName.ForeColor = Color.FromArgb(0, 0, 0);
            // Runs last, after the availability flags are known, because selecting the start page
            // prepares it and the preparation reads those flags.
            setView(MyApp.startView);
        }

        /// <summary>
        /// A new one-second timer; timerEnvReceived_Tick stops it when envReceived is set or on the
        /// tenth tick.
        /// </summary>
        private void startEnvReceivedTimer()
        {
            timerEnvReceived = new Timer();
            timerEnvReceived.Interval = 1000;
            timerEnvReceived.Tick += timerEnvReceived_Tick;
            timerEnvReceived.Start();
        }

        /// <summary>
        /// The envReceived check comes before the tick limit, so a flag set by the tenth tick still
        /// hides the notice instead of disabling the pages.
        /// </summary>
        private void timerEnvReceived_Tick(object sender, EventArgs e)
        {
            EnvReceivingCounterTick++;
            if (envReceived)
            {
                toolStrip1.Visible = false;
                timerEnvReceived.Stop();
                return;
            }

            // One dot per tick shows that waiting continues; after nine ticks the text ends with
            // nine extra dots.
            toolStripLabelWarning.Text += ".";
            // After ten waiting ticks the three media pages are disabled and a full-window red
            // label is placed above everything; the list page stays usable behind it.
            if (EnvReceivingCounterTick == 10) //user muss sehen, dass kommuniziert wird mit a5pc
            {
                disableAudioPage();
                disablePhotoPage();
                disableVideoPage();
                lblNoEventReceveid.Enabled = true;
                lblNoEventReceveid.Visible = true;
                lblNoEventReceveid.BringToFront();
                toolStrip1.BackColor = Color.Red;
                toolStripLabelWarning.Text = Strings.info_errSynchronisation; //Datenbanksynchro nisation gescheitert
                timerEnvReceived.Stop();
            }
        }

        /// <summary>
        /// Enables or disables only the direct children of the page; the red no-device label is one
        /// of them, which is why the disable methods switch it back on afterwards.
        /// </summary>
        private void enableControlsInPageVideo(bool enabled)
        {
            foreach (Control c in tabPageVideo.Controls)
            {
                c.Enabled = enabled;
            }
        }

        private void enableControlsInPageFoto(bool enabled)
        {
            foreach (Control c in tabPageFoto.Controls)
            {
                c.Enabled = enabled;
            }
        }

        private void enableControlsInPageAudio(bool enabled)
        {
            foreach (Control c in tabPageAudio.Controls)
            {
                c.Enabled = enabled;
            }
        }

        private bool permissionCameraGranted()
        {
            return true;
        }


        private bool permissionMicrophoneGranted()
        {
            return true;
        }

        /// <summary>
        /// The setting key is the control's Name, so the settings must define an int property
        /// called, for example, cBxAudioMicrophones; Save writes the file on every change.
        /// </summary>
        private void setSettingsElement(ComboBox cbx)
        {
            Properties.Settings.Default[cbx.Name] = cbx.SelectedIndex;
            Properties.Settings.Default.Save(); // Saves settings in application configuration file
        }

        /// <summary>
        /// The unboxing cast requires the stored setting to be an int; the combo name is the key,
        /// as in the matching setter.
        /// </summary>
        private int getSettingsElement(ComboBox cbx)
        {
            return (int) Properties.Settings.Default[cbx.Name];
        }

        /// <summary>
        /// Stores the switch state under the switch's Name, so a bool setting called tSMicTest has
        /// to exist.
        /// </summary>
        private void setSettingsElement(JCS.ToggleSwitch toggleSwitch)
        {
            Properties.Settings.Default[toggleSwitch.Name] = toggleSwitch.Checked;
            Properties.Settings.Default.Save(); // Saves settings in application configuration file
        }

        /// <summary>
        /// Reads back the bool stored under the switch name; the cast requires that type.
        /// </summary>
        private bool getSettingsElement(JCS.ToggleSwitch toggleSwitch)
        {
            return (bool)Properties.Settings.Default[toggleSwitch.Name];
        }

        /// <summary>
        /// Runs before the culture is changed, so these texts come from the thread's current UI
        /// culture; initLanguage loads them again later.
        /// </summary>
        private void initFirstStrings()
        {
            error = Strings.info_Error;
            info_errCallingArgsTxt = Strings.info_errCallingArgsTxt;
            toolStripLabelWarning.Text = Strings.cnt_dataSynchronization;
            info_errSynchronisation = Strings.info_errSynchronisation;
            lblNoEventReceveid.Text = info_errSynchronisation;
        }

        /// <summary>
        /// Both the UI culture, used for resource lookup, and the formatting culture of the current
        /// thread are set from MyApp.language; only this thread is affected.
        /// </summary>
        private void initLanguage()
        {
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(MyApp.language);
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo(MyApp.language);
            info_errCallingArgsTxt = Strings.info_errCallingArgsTxt;
            error = Strings.info_Error;
            info_errSnapshotTxt = Strings.info_errSnapshotTxt;
            info_errPreview = Strings.info_errPreview;
            audDeviceNotSupported = Strings.info_audDeviceNotSupported;
            vdDeviceNotSupported = Strings.info_vdDeviceNotSupported;
            info_errKamera = Strings.info_errKamera;
            btnFoto.Text = Strings.cnt_Foto;
            btnVideo.Text = Strings.cnt_Video;
            btnAudio.Text = Strings.cnt_Audio;
            btnList.Text = Strings.cnt_List;
            lblNoFoto.Text = Strings.cnt_NoCamera;
            lblNoVideo.Text = Strings.cnt_NoCameraNoAudio;
            lblNoMicrophone.Text = Strings.cnt_NoAudio;
            prBrMic.Text = Strings.cnt_testMic;
            ckBxCompress.Text = Strings.cnt_ckBxCompressTxt;
            btnOpenFile.Text = Strings.cnt_Open;
            btnOpenPath.Text = Strings.cnt_OpenPath;
        }


        /// <summary>
        /// tabauswahl und seitenstyle setzen
        /// </summary>
        /// <param name="mediaType">0-Foto;1-Video;2-Audio;3-Liste;</param>
        private void setView(StartView mediaType)
        {
            // The tab is set first; the index change prepares the page synchronously, so buttons
            // are enabled only after that preparation has returned.
            setTab(mediaType);
            setButtons(mediaType);
        }

        /// <summary>
        /// Clicks are ignored while recording, playing or converting, or when the clicked button
        /// belongs to the page already shown.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            if (isRecording || isConverting || tabControl1.SelectedIndex == Buttons.IndexOf((Button) sender))
            {
                return;
            }

            // Re-enables the button of the page being left; this needs a valid SelectedIndex,
            // which setView has made 0 or more by then.
            Buttons[tabControl1.SelectedIndex].Enabled = true;

            Button btn = (Button) sender;
            var index = Buttons.IndexOf(btn);

            btn.Enabled = false;

            // Changing the index raises tabControl1_SelectedIndexChanged, which prepares the new
            // page before setButtons and the repaint run.
            setTab(index);
            setButtons(index);
            Refresh();
        }

        /// <summary>
        /// Applies one state to all four page buttons; InitGUI uses it to start with all of them
        /// disabled.
        /// </summary>
        private void enableButtons(bool enable)
        {
            foreach (var btn in Buttons)
            {
                btn.Enabled = enable;
            }
        }

        private void removeAllEventHandler()
        {
        }

        private void addEventHandlers()
        {
        }


        /// <summary>
        /// Sets Button.Enabled anhand StartView
        /// </summary>
        /// <param name="media"></param>
        private void setButtons(StartView media)
        {
            // The cast assumes StartView values equal the tab indexes.
            setButtons((int) media);
        }

        /// <summary>
        /// Exactly one button, the one of the shown page, ends up disabled; for index 2 Foto, Video
        /// and List are enabled and Audio is disabled, which Button_EnabledChanged paints in the
        /// highlight colours.
        /// </summary>
        private void setButtons(int index)
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                Buttons[i].Enabled = i != index;
            }
        }


        /// <summary>
        /// Assigning the same index again raises no SelectedIndexChanged, so the page is not
        /// prepared a second time.
        /// </summary>
        private void setTab(int index)
        {
            tabControl1.SelectedIndex = index;
        }


        /// <summary>
        /// Same as setTab(int), with the StartView value cast to a tab index.
        /// </summary>
        private void setTab(StartView media)
        {
            tabControl1.SelectedIndex = (int) media;
        }


        /// <summary>
        /// Returns false only when MyApp.Init fails; otherwise the directories are taken from MyApp
        /// and the file names and path labels are reset.
        /// </summary>
        private bool initApp()
        {
            if (MyApp.Init())
            {
                pathToDocsDir = MyApp.pathToDocsDir;
                pathToPicsDir = MyApp.pathToPicsDir;
            }
            else
            {
                return false;
            }

            // The name manager is first set up for pictures. setLabelStudyName sets it up again
            // for audio straight after.
            FileNameManager.Init(MyApp.studienName, MyApp.AAID, MyApp.isAA, MediaType.Picture);

            // Sets up FileNameManager again for audio and clears all shown paths and the snapshot.
            setLabelStudyName();

            setLabelAANumber();


            return true;
        }

        /// <summary>
        /// Sends the closing message only when the environment arrived and the window did not close
        /// during initialization.
        /// </summary>
        private void MainForm2_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (envReceived && !closeAtInit)
            {
                sendInfoToA5PC(true);
            }
        }

        /// <summary>
        /// Sends nothing when StudyEnvironmentManager.getEnv returns null or an empty dictionary;
        /// closeMediaApp picks the closing message over the update message.
        /// </summary>
        private void sendInfoToA5PC(bool closeMediaApp)
        {
            Dictionary<string, string> env = StudyEnvironmentManager.getEnv();
            if (env != null && env.Count() > 0)
            {
                this.SendMessageToA5PC(closeMediaApp ? "MediaApp closed;" : "update a5PC;", env);
                Console.WriteLine(">>SendMessageToA5PC: " + DateTime.Now.ToString("h:mm:ss tt"));
            }
        }


        /// <summary>
        /// Fragt ab ob beim Programmabbruch noch Tasks ausgeführt werden. Fals ja Programm offen lassen.
        /// </summary>
        private void MainForm2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While a recording, a playback or a conversion runs the close is cancelled, so the
            // user has to stop it first.
            if (isRecording || isConverting)
            {
                e.Cancel = true;
                return;
            }
        }

        #region HWInitializing

        /// <summary>
        /// Weist TabPapes anhand index entsprechende Outputs zu
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set before the lock is taken and cleared after it is released, so it also covers
            // waiting for another preparation.
            IsSwitchingTab = true;
            Monitor.Enter(pagePreparationLock);
            try
            {
                // The cast assumes StartView values follow the tab order; index -1 from
                // MainForm2_Load matches no case and prepares nothing.
                switch ((StartView) tabControl1.SelectedIndex)
                {
                    case StartView.Picture:
                        prepareFotoTab();
                        break;
                    case StartView.Video:
                        prepareVideoTab();
                        break;
                    case StartView.Audio:
                        prepareAudioTab();
                        break;
                    case StartView.List:
                        prepareListTab();
                        break;
                }
            }
            finally
            {
                Monitor.Exit(pagePreparationLock);
                // Processes pending window messages, such as repaints of the new page, once the
                // preparation has finished and the lock is released.
                Application.DoEvents();
            }

            IsSwitchingTab = false;
        }

        #endregion

        #region LabelGUi

        /// <summary>
        /// Called through the base form; besides the study name it clears every recorded path and
        /// the snapshot, so the delete buttons and links no longer find an earlier file.
        /// </summary>
        public override void setLabelStudyName()
        {
            // FileNameManager is set up for audio here, after initApp has set it up for pictures.
            FileNameManager.Init(MyApp.studienName, MyApp.AAID, MyApp.isAA, MediaType.Audio);
            lblStudyName.Text = MyApp.studienAnzeigeName;
            setLblAA();
            lblAudioPath.Text = audioFilePath = "";
            lblPicturePath.Text = pictureFilePath = "";
            lblVideoPath.Text = videoFilePath = "";
            pbSnapShot.Image = null;
            pbSnapShot.Update();
        }

        /// <summary>
        /// Clears the shown paths and the snapshot the same way as setLabelStudyName, but keeps the
        /// study name and FileNameManager unchanged.
        /// </summary>
        public override void setLabelAANumber()
        {
            setLblAA();
            lblAudioPath.Text = audioFilePath = "";
            lblPicturePath.Text = pictureFilePath = "";
            lblVideoPath.Text = videoFilePath = "";
            pbSnapShot.Image = null;
            pbSnapShot.Update();
        }

        public override void setLabelAANumberSeite()
        {
            setLblAA();
        }

        private void setLblAA()
        {
            if (MyApp.isAA && MyApp.showAA)
            {
                var seite = ((int.Parse(MyApp.AARef) - 21) / 20) + 1;
                var attachn = int.Parse(MyApp.AARef);
            }
        }

        #endregion

        #region newHWHandling

        /// <summary>
        /// Called through the base form with a window message; the message itself is not read, only
        /// the device counts are compared again.
        /// </summary>
        public override void handleNewHW(Message m)
        {
            // The || short-circuits, so the camera list is refreshed only when the microphone
            // count has not changed.
            if (MicrophoneCountChanged() || CamerasCountChanged())
            {
                toolStrip1.Visible = true;
                toolStripLabelWarning.Text = Strings.cnt_Warning; // Nach Datensynchro: Neue Hardware erkannt: App muss neu gestartet werden
            }
        }

        /// <summary>
        /// Refreshes the Camera_NET list and compares its count with the count stored by
        /// initFotoHW; without a _CameraChoice it reports no change.
        /// </summary>
        private bool CamerasCountChanged()
        {
            if (_CameraChoice != null)
            {
                _CameraChoice.UpdateDeviceList();
                if (CameraDeviceCount != _CameraChoice.Devices.Count)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the WaveIn device count with the count stored at start-up by initAudioHW.
        /// </summary>
        private bool MicrophoneCountChanged()
        {
            if (AudioDevicesCount != WaveIn.DeviceCount)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region VideoInit

        /// <summary>
        /// The video page needs at least one Camera_NET camera plus at least one DirectShow video
        /// input and one audio input; any exception while probing counts as unavailable.
        /// </summary>
        private bool initVideoHW()
        {
            try
            {
                if (_CameraChoice != null)
                {
                    _CameraChoice.UpdateDeviceList();
                }
                else
                {
                    return VideoAvailable = false;
                }

                if (_CameraChoice.Devices.Count == 0)
                {
                    return VideoAvailable = false;
                }

                // The Filters enumeration made here is replaced again by prepareVideoDevices on
                // every visit to the page.
                filters = new Filters();
                if (filters != null && filters.VideoInputDevices != null && filters.AudioInputDevices != null &&
                    filters.VideoInputDevices.Count > 0 && filters.AudioInputDevices.Count > 0)
                {
                    return VideoAvailable = true;
                }
                else
                {
                    return VideoAvailable = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e);
                return VideoAvailable = false;
            }
        }

        /// <summary>
        /// Also stores CameraDeviceCount for the new-hardware check; a missing device list or an
        /// exception is shown in a message box and marks the photo page unavailable.
        /// </summary>
        private bool initFotoHW()
        {
            try
            {
                //auch 1. Tab
                if (_CameraChoice != null)
                {
                    _CameraChoice.UpdateDeviceList();
                    // Stored before the zero check, so a count of 0 is remembered too and a camera
                    // plugged in later still changes the count.
                    CameraDeviceCount = _CameraChoice.Devices.Count;
                    if (_CameraChoice.Devices.Count == 0)
                    {
                        PhotoAvailable = false;
                    }
                    else
                    {
                        PhotoAvailable = true;
                    }
                }
                else
                {
                    MessageBox.Show("_CameraChoice is null", "Warning", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    PhotoAvailable = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e);
                MessageBox.Show(e.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                PhotoAvailable = false;
            }

            return PhotoAvailable;
        }

        /// <summary>
        /// Creates the recorder, aggregator and player and counts WaveIn devices; microphones count
        /// as available only when that count is not zero, and an exception is shown and counts as
        /// unavailable.
        /// </summary>
        private bool initAudioHW()
        {
            try
            {
                //auch Tab 3
                audioRecorder = new AudioRecorder();
                SampleAggregator = new SampleAggregator();
                audioPlayer = new AudioPlayer();
                // The count is taken before the check, so even a count of 0 is stored for the
                // new-hardware comparison.
                AudioDevicesCount = WaveIn.DeviceCount;
                if (audioRecorder != null && SampleAggregator != null && audioPlayer !=
                    null && WaveIn.DeviceCount != 0)
                {
                    return MicrophonesAvailable = true;
                }
                else
                {
                    MicrophonesAvailable = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e);
                MessageBox.Show(e.ToString(), error, MessageBoxButtons.OK);
                return MicrophonesAvailable = false;
            }

            return false;
        }

        /// <summary>
        /// Disables every control on the audio page and then enables the red notice, which lies
        /// among them, and brings it to the front; marking microphones absent also makes later
        /// visits return at once.
        /// </summary>
        private void disableAudioPage()
        {
            enableControlsInPageAudio(false);
            // The notice is a child of the page, so enableControlsInPageAudio has just disabled it
            // too.
            lblNoMicrophone.Enabled = true;
            lblNoMicrophone.Visible = true;
            lblNoMicrophone.BringToFront();
            MicrophonesAvailable = false;
        }

        private void disablePhotoPage()
        {
            enableControlsInPageFoto(false);
            lblNoFoto.Enabled = true;
            lblNoFoto.Visible = true;
            lblNoFoto.BringToFront();
            PhotoAvailable = false;
        }

        private void disableVideoPage()
        {
            enableControlsInPageVideo(false);
            lblNoVideo.Enabled = true;
            lblNoVideo.Visible = true;
            lblNoVideo.BringToFront();
            VideoAvailable = false;
        }

        #endregion VideoInit

        #region AudioHandling

        /// <summary>
        /// Runs on every visit to the audio page; once disableAudioPage has set
        /// MicrophonesAvailable to false, all later visits end at the first check.
        /// </summary>
        private void prepareAudioTab()
        {
            try
            {
                // Set to 0 before the combo is filled, so restoring a saved index of 0 raises no
                // restart through the combo handler; any other saved index restarts the recorder
                // there and saves the setting again.
                cBxAudioMicrophonesSelectedIndex = 0;
                if (!MicrophonesAvailable)
                {
                    disableAudioPage();
                    return;
                }

                // Clears the last path and fills the microphone combo; setRecorder right after
                // starts monitoring on the restored choice.
                initControlsAudioTab();


                // A monitoring failure disables the whole audio page, not just the meter.
                if (!setRecorder())
                {
                    disableAudioPage();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e);
                disableAudioPage();
            }
        }

        private void initControlsAudioTab()
        {
            lblAudioPath.Text = "";
            audioFilePath = "";

            init_cBxAudioMicrophones();
        }

        /// <summary>
        /// The combo is filled with one entry per WaveIn device, so a combo index equals a WaveIn
        /// device number.
        /// </summary>
        private void init_cBxAudioMicrophones()
        {
            cBxAudioMicrophones.Items.Clear();
            // Active Core Audio capture endpoints give the friendly names that the WaveIn product
            // names are matched against.
            var mmDeviceCollection =
                new NAudio.CoreAudioApi.MMDeviceEnumerator().EnumerateAudioEndPoints(
                    NAudio.CoreAudioApi.DataFlow.Capture, NAudio.CoreAudioApi.DeviceState.Active);
            List<string> faList = new List<string>();
            foreach (var mmd in mmDeviceCollection)
            {
                faList.Add(mmd.FriendlyName);
            }

            for (int i = 0; i < WaveIn.DeviceCount; i++)
            {
                // A WaveIn product name is matched against the Core Audio friendly names by
                // substring, because the WaveIn name can be a shortened form; without a match the
                // product name itself is listed. The combo index therefore equals the WaveIn
                // device number that setRecorder passes to BeginMonitoring.
                var result = Array.FindAll<string>(faList.ToArray(), s => s.Contains(WaveIn.GetCapabilities(i).ProductName));

                // When several friendly names contain the product name, the first match in the
                // Core Audio order is listed.
                cBxAudioMicrophones.Items.Add(result.Length > 0 ? result[0] : WaveIn.GetCapabilities(i).ProductName);
            }

            // A saved index beyond the list falls back to 0; a saved 3 with only two microphones
            // selects entry 0.
            cBxAudioMicrophones.SelectedIndex = getSettingsElement(cBxAudioMicrophones) >
                                                cBxAudioMicrophones.Items.Count - 1
                ? 0
                : getSettingsElement(cBxAudioMicrophones);

            cBxAudioMicrophonesSelectedIndex = cBxAudioMicrophones.SelectedIndex;
            // Setting Checked raises tSMicTest_CheckedChanged when the value changes, which shows
            // or hides the level meter and saves the state again.
            tSMicTest.Checked = getSettingsElement(tSMicTest);
        }

        /// <summary>
        /// Passes enable to every audio control except the sender, which stays enabled; during
        /// playback only btnAudioPlay stays clickable so playback can be stopped.
        /// </summary>
        private void switchControls(bool enable, object sender)
        {
            btnDeleteAudio.Enabled = sender == btnDeleteAudio ? true : enable;
            btnAudioRecord.Enabled = sender == btnAudioRecord ? true : enable;
            btnAudioPlay.Enabled = sender == btnAudioPlay ? true : enable;
            lblAudioPath.Enabled = enable;
            cBxAudioMicrophones.Enabled = enable;
        }

        public int TotalWaveFormSamples
        {
            get { return totalWaveFormSamples; }
            set
            {
                if (totalWaveFormSamples != value)
                {
                    totalWaveFormSamples = value;
                }
            }
        }


        /// <summary>
        /// Reads the whole file once through SampleAggregator to find its length in tenths of a
        /// second, then loads the same file into a new AudioPlayer for playback.
        /// </summary>
        private void RenderFile(string audioFile)
        {
            using (WaveFileReader reader = new WaveFileReader(audioFile))
            {
                samplesPerSecond = reader.WaveFormat.SampleRate;
                // One notification per tenth of a second: 44100 Hz gives 4410 samples per
                // notification.
                SampleAggregator.NotificationCount = reader.WaveFormat.SampleRate / 10;
                byte[] buffer = new byte[1024];
                // WaveBuffer lets the same 1024 bytes be read as 512 16-bit samples through
                // ShortBuffer.
                WaveBuffer waveBuffer = new WaveBuffer(buffer);
                waveBuffer.ByteBufferCount = buffer.Length;
                int bytesRead;
                do
                {
                    bytesRead = reader.Read(buffer, 0, buffer.Length);
                    // Two bytes per sample are assumed; 1024 bytes read give 512 samples, each
                    // scaled by 1/32768 into the range -1 to 1.
                    int samplesRead = bytesRead / 2;
                    for (int index = 0; index < samplesRead; index++)
                    {
                        if (bytesRead > 0)
                        {
                            SampleAggregator.Add(waveBuffer.ShortBuffer[index] / 32768f);
                        }
                    }
                } while (bytesRead > 0);

                // reader.Length is in bytes; a 10-second 16-bit mono file at 44100 Hz has 882000
                // bytes, giving 441000 samples and 441000 / 4410 = 100 tenths.
                int count = (int) reader.Length / 2;
                // Integer division drops a remainder shorter than one tenth of a second.
                TotalWaveFormSamples = count / SampleAggregator.NotificationCount;
                SelectAll();
            }

            // The player is created after the reader is disposed, so reading and playing never
            // hold the file at the same time.
            audioPlayer = new AudioPlayer();
            audioPlayer.LoadFile(audioFile);
        }

        /// <summary>
        /// Selects the whole file, from position 0 to its length in tenths.
        /// </summary>
        private void SelectAll()
        {
            LeftPosition = 0;
            RightPosition = TotalWaveFormSamples;
        }

        public SampleAggregator SampleAggregator
        {
            get { return sampleAggregator; }
            set
            {
                if (sampleAggregator != value)
                {
                    sampleAggregator = value;
                }
            }
        }

        public int LeftPosition
        {
            get { return leftPosition; }
            set
            {
                if (leftPosition != value)
                {
                    leftPosition = value;
                }
            }
        }

        public int RightPosition
        {
            get { return rightPosition; }
            set
            {
                if (rightPosition != value)
                {
                    rightPosition = value;
                }
            }
        }

        /// <summary>
        /// A position counts notifications; position 100 with NotificationCount 4410 at 44100 Hz
        /// gives 441000 / 44100 = 10 seconds.
        /// </summary>
        private TimeSpan PositionToTimeSpan(int position)
        {
            return TimeSpan.FromSeconds((double) (SampleAggregator.NotificationCount * position) / samplesPerSecond);
        }

        /// <summary>
        /// Stops and replaces the recorder and aggregator, then begins monitoring on the device
        /// that matches the combo index; with no selection it returns true without monitoring, and
        /// any failure returns false.
        /// </summary>
        private bool setRecorder()
        {
            try
            {
                if (audioRecorder != null)
                {
                    // The old recorder is stopped and its peak handler removed before the
                    // reference is dropped, so it no longer updates the meter.
                    audioRecorder.Stop();
                    if (micEvntHandlerAdded)
                    {
                        audioRecorder.SampleAggregator.MaximumCalculated -= OnRecorderMaximumCalculated;
                    }
                }
             
                audioRecorder = null;

                SampleAggregator = null;
                audioRecorder = new AudioRecorder();
                SampleAggregator = new SampleAggregator();
                // The combo index is used directly as the WaveIn device number, which holds
                // because init_cBxAudioMicrophones lists devices in WaveIn order.
                if (cBxAudioMicrophones.SelectedIndex > -1)
                {
                    try
                    {
                        audioRecorder.BeginMonitoring(cBxAudioMicrophones.SelectedIndex);
                        // The handler is attached to the recorder's own aggregator, not to the
                        // form's SampleAggregator property.
                        audioRecorder.SampleAggregator.MaximumCalculated +=
                            OnRecorderMaximumCalculated;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + "\n" + e);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e);
                MessageBox.Show(e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns each peak event into a meter value and marks the handler as attached for
        /// setRecorder.
        /// </summary>
        private void OnRecorderMaximumCalculated(object sender, MaxSampleEventArgs e)
        {
            micEvntHandlerAdded = true;
            // Uses the larger magnitude of the two extremes; a block with maximum 0.4 and minimum
            // -0.7 gives a peak of 0.7.
            lastPeak = Math.Max(e.MaxSample, Math.Abs(e.MinSample));
            // Scales the peak to the bar's 0 to 100 range; a peak of 0.7 shows as 70.
            prBrMic.Value = (int) (lastPeak * 100);
        }

        /// <summary>
        /// Saves the switch state on every change; only the meter's visibility changes, its value
        /// keeps updating either way.
        /// </summary>
        private void tSMicTest_CheckedChanged(object sender, EventArgs e)
        {
            setSettingsElement(tSMicTest);
            if (tSMicTest.Checked)
            {
                prBrMic.Visible = true;
            }
            else
            {
                prBrMic.Visible = false;
            }
        }

        /// <summary>
        /// Performs the same start steps as startAudioRecording but leaves ongoingAudioRecording
        /// unchanged.
        /// </summary>
        private void btnAudioRecord_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                isRecording = true;
                btnAudioRecord.Image = Resources.record_stop_64;
                createAndSetNewAudioFilePath();
                audioRecorder.BeginRecording(audioFilePath);
                audioLengthInSec = 0;
                lblAudioTime.Text = startTimeString;
                startRecorderTimer();
                switchControls(false, sender);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                Console.WriteLine(new StackTrace().GetFrame(1).GetMethod().Name);
                throw;
            }
        }

        /// <summary>
        /// Performs the same stop steps as stopAudioRecording but leaves ongoingAudioRecording
        /// unchanged.
        /// </summary>
        private void btnAudioRecord_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                btnAudioRecord.Image = Resources.record_64;
                audioLengthInSec = 0;
                lblAudioTime.Text = startTimeString;
                audioRecorder.Stop();
                timerAudioRecord.Stop();
                setRecorder();
                switchControls(true, sender);
                StudyEnvironmentManager.addMediaFile(pathToDocsDir,
                    StudyEnvironmentManager.fetchFilename(Path.GetFileName(audioFilePath)),
                    int.Parse(MyApp.AAID),
                    int.Parse(MyApp.AARef), MyApp.isAA, MediaType.Audio);
                isRecording = false;
                if (MyApp.isAA)
                {
                    sendInfoToA5PC(false);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                throw;
            }
        }

        /// <summary>
        /// One button both starts and stops; ongoingAudioRecording decides which of the two runs.
        /// </summary>
        private void btnAudioRecord_Click(object sender, EventArgs e)
        {
            if (!ongoingAudioRecording)
            {
                Console.WriteLine(">>btnAudioRecording_StartClick");
                startAudioRecording(sender);
            }
            else
            {
                Console.WriteLine(">>btnAudioRecording_StopClick");
                stopAudioRecording(sender);
            }
        }

        /// <summary>
        /// Starts a new recording under a fresh file name, blocks page switching through
        /// isRecording and leaves only the record button clickable.
        /// </summary>
        private void startAudioRecording(Object sender)
        {
            try
            {
                // Set first, so page switching and closing are blocked before the file is opened.
                isRecording = true;
                btnAudioRecord.Image = Resources.record_stop_64;
                createAndSetNewAudioFilePath();
                audioRecorder.BeginRecording(audioFilePath);
                audioLengthInSec = 0;
                lblAudioTime.Text = startTimeString;
                startRecorderTimer();
                // The sender, the record button, stays enabled so that the next click can stop the
                // recording.
                switchControls(false, sender);
                ongoingAudioRecording = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                Console.WriteLine(new StackTrace().GetFrame(1).GetMethod().Name);
                throw;
            }
        }

        /// <summary>
        /// Stops recording and the timer, restarts monitoring on a fresh recorder, registers the
        /// new file and then releases the page.
        /// </summary>
        private void stopAudioRecording(Object sender)
        {
            try
            {
                btnAudioRecord.Image = Resources.record_64;
                audioLengthInSec = 0;
                lblAudioTime.Text = startTimeString;
                audioRecorder.Stop();
                timerAudioRecord.Stop();
                // A fresh recorder is needed because the stopped one has finished its file; this
                // also brings the level meter back.
                setRecorder();
                switchControls(true, sender);
                // AAID and AARef go through int.Parse, so a value that is not an integer throws a
                // FormatException, which the catch below rethrows.
                StudyEnvironmentManager.addMediaFile(pathToDocsDir,
                    StudyEnvironmentManager.fetchFilename(Path.GetFileName(audioFilePath)),
                    int.Parse(MyApp.AAID),
                    int.Parse(MyApp.AARef), MyApp.isAA, MediaType.Audio);
                // Cleared only after the file is registered, so the page stays locked until then.
                isRecording = false;
                ongoingAudioRecording = false;
                if (MyApp.isAA)
                {
                    sendInfoToA5PC(false);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                Console.WriteLine(new StackTrace().GetFrame(1).GetMethod().Name);
                throw;
            }
        }

        private void createAndSetNewAudioFilePath()
        {
            // The audio file goes into the documents directory under the next name FileNameManager
            // gives for Audio.
            audioFilePath = pathToDocsDir + FileNameManager.NextName(MediaType.Audio);
            // The label shows the full path, and resetting LinkVisited marks the link as new.
            lblAudioPath.Text = audioFilePath;
            lblAudioPath.LinkVisited = false;
        }

        /// <summary>
        /// Checking starts playback of the last recording over its whole length; unchecking stops
        /// it; without a file the check is undone at once.
        /// </summary>
        private void btnPlay_CheckedChanged(object sender, EventArgs e)
        {
            if (!File.Exists(audioFilePath))
            {
                // The handler is detached while the check is undone, so setting Checked does not
                // call this method again.
                btnAudioPlay.CheckedChanged -= btnPlay_CheckedChanged;
                btnAudioPlay.Checked = false;
                btnAudioPlay.CheckedChanged += btnPlay_CheckedChanged;
                return;
            }

            if (btnAudioPlay.Checked)
            {
                btnAudioPlay.Image = Resources.record_stop_64;
                // RenderFile measures the file first so the playback range and the track bar get
                // its length.
                RenderFile(audioFilePath);
                audioPlayer.StartPosition = PositionToTimeSpan(LeftPosition);
                audioPlayer.EndPosition = PositionToTimeSpan(RightPosition);
                trcBar.Visible = true;
                // RightPosition is in tenths, so /10 gives whole seconds: 105 tenths play for a
                // limit of 10 seconds and the bar runs from 0 to 10.
                startPlayerTimer(RightPosition / 10);
                trcBar.Maximum = RightPosition / 10;
                trcBar.Value = audioLengthInSec;
                audioPlayer.Play();
                // Playback also sets isRecording, which blocks page switching and closing like a
                // recording.
                isRecording = true;
                switchControls(false, sender);
            }
            else
            {
                btnAudioPlay.Image = Resources.media_play_48;
                // The timer and labels are reset even when no player exists.
                if (audioPlayer != null)
                {
                    audioPlayer.Stop();
                    audioPlayer.Dispose();
                }

                playerTimer.Stop();
                lblAudioTime.Text = startTimeString;
                audioLengthInSec = 0;
                trcBar.Visible = false;
                trcBar.Value = audioLengthInSec;
                isRecording = false;
                switchControls(true, sender);
            }
        }


        /// <summary>
        /// Runs only for a real change; the new device is monitored at once and saved as the
        /// default.
        /// </summary>
        private void cBxAudioMicrophones_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cBxAudioMicrophones.SelectedIndex != cBxAudioMicrophonesSelectedIndex)
            {
                setRecorder();
                cBxAudioMicrophonesSelectedIndex = cBxAudioMicrophones.SelectedIndex;
                setSettingsElement(cBxAudioMicrophones);
            }
        }

        /// <summary>
        /// Opens the recording with the program associated to its file type; a missing file or an
        /// empty label does nothing.
        /// </summary>
        private void lblAudioPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblAudioPath.LinkVisited = true;
            if (File.Exists(lblAudioPath.Text))
            {
                System.Diagnostics.Process.Start(lblAudioPath.Text);
            }
        }

        /// <summary>
        /// The file is removed from disk first and then from the study environment; the list entry
        /// is removed and the update sent only if deleteMediaFile succeeds, and errors are only
        /// logged.
        /// </summary>
        private void btnDeleteAudio_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (File.Exists(audioFilePath))
                {
                    lblAudioPath.Text = "";
                    var filename = Path.GetFileName(audioFilePath);
                    // audioFilePath keeps its value, so a second click finds no file and does
                    // nothing.
                    File.Delete(audioFilePath);
                    if (StudyEnvironmentManager.deleteMediaFile(filename, int.Parse(MyApp.AAID),
                        int.Parse(MyApp.AARef), MyApp.isAA, MediaType.Audio))
                    {
                        mediaFilesNames.Remove(filename);
                        sendInfoToA5PC(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Blocks the UI thread for sleepAudio milliseconds, 500 or 100, with a wait cursor.
        /// </summary>
        private void tabPageAudio_Leave(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Thread.Sleep(sleepAudio);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// to update player time
        /// </summary>
        /// <param name="lenght">secs to play</param>
        private void startPlayerTimer(int lenght)
        {
            // Each playback gets a new timer; Tag holds the playback length in seconds and
            // playerTimer_Tick compares against it.
            playerTimer = new Timer();
            // For a 10-second file the tag is 10 and playback stops on the eleventh tick.
            playerTimer.Tag = lenght;
            playerTimer.Interval = 1000;
            playerTimer.Tick += playerTimer_Tick;
            playerTimer.Start();
        }

        /// <summary>
        /// Advances the clock each second, moves the bar and unchecks the play button once the
        /// counter passes the length.
        /// </summary>
        private void playerTimer_Tick(object sender, EventArgs e)
        {
            audioLengthInSec++;
            lblAudioTime.Text = string.Format("{0,2:D2}:{1,2:D2}",
                audioLengthInSec / 60,
                audioLengthInSec % 60);
            // The bar value is capped at Maximum because the counter can run one tick past the
            // length.
            trcBar.Value = audioLengthInSec > trcBar.Maximum ? trcBar.Maximum : audioLengthInSec;
            // Unchecking raises btnPlay_CheckedChanged, which stops the player and this timer.
            if (audioLengthInSec > (int) playerTimer.Tag)
            {
                btnAudioPlay.Checked = false;
            }
        }

        /// <summary>
        /// A new one-second timer for each recording; stopAudioRecording stops it.
        /// </summary>
        private void startRecorderTimer()
        {
            timerAudioRecord = new Timer();
            timerAudioRecord.Interval = 1000;
            timerAudioRecord.Tick += recorderTimer_Tick;
            timerAudioRecord.Start();
        }

        /// <summary>
        /// Counts seconds and formats them as mm:ss; 75 seconds show as 01:15.
        /// </summary>
        private void recorderTimer_Tick(object sender, EventArgs e)
        {
            audioLengthInSec++;
            lblAudioTime.Text = string.Format("{0,2:D2}:{1,2:D2}",
                audioLengthInSec / 60,
                audioLengthInSec % 60);
        }

        #endregion

        #region PhotoHandling

        /// <summary>
        /// Runs on every visit to the photo page: it clears the last snapshot, rebuilds the camera
        /// list, reopens the saved camera through the combo handler and restores the saved
        /// resolution.
        /// </summary>
        private void prepareFotoTab()
        {
            if (!PhotoAvailable)
            {
                return;
            }
            
            initControlsPhotoTab();
            // -1 makes the camera and resolution selections below count as changes, so the
            // handlers open the camera again.
            resetPhotoVars();
            // Filled from a refreshed device list, so combo indexes equal indexes into
            // _CameraChoice.Devices.
            FillCameraList();
            if (cBxPhotoCameras.Items.Count > 0)
            {
                // Setting the index raises cBxPhotoCameras_SelectedIndexChanged, which opens that
                // camera and fills the resolution list; a saved index beyond the list falls back
                // to 0.
                cBxPhotoCameras.SelectedIndex = getSettingsElement(cBxPhotoCameras) > cBxPhotoCameras.Items.Count - 1
                    ? 0
                    : getSettingsElement(cBxPhotoCameras);
                cBxPhotoCamerasIndex = cBxPhotoCameras.SelectedIndex;
            }

            // Filled again now that the camera is open; the camera's current resolution becomes
            // the selected entry.
            FillPhotoResolutionList();
            if (cBxPhotoResolutions.Items.Count > 0)
            {
                // If the saved resolution differs from the current one, the resolution handler
                // reopens the camera with it and locks the controls for one second.
                cBxPhotoResolutions.SelectedIndex = getSettingsElement(cBxPhotoResolutions) >
                                                    cBxPhotoResolutions.Items.Count - 1
                    ? 0
                    : getSettingsElement(cBxPhotoResolutions);
                cBxPhotoResolutionsIndex = cBxPhotoResolutions.SelectedIndex;
            }
        }

        /// <summary>
        /// -1 marks both photo combos as having no handled selection yet.
        /// </summary>
        private void resetPhotoVars()
        {
            cBxPhotoCamerasIndex = -1;
            cBxPhotoResolutionsIndex = -1;
        }

        /// <summary>
        /// Clears the path, its label and the snapshot shown from an earlier visit.
        /// </summary>
        private void initControlsPhotoTab()
        {
            lblPicturePath.Text = "";
            pictureFilePath = "";
            pbSnapShot.Image = null;
            pbSnapShot.Update();
        }

        /// <summary>
        /// A new one-second timer; its first tick stops it, so it fires once.
        /// </summary>
        private void startTimerChangeResolution()
        {
            timerChangeResolution = new Timer();
            timerChangeResolution.Interval = 1000;
            timerChangeResolution.Tick += timerChangeResolution_Tick;
            timerChangeResolution.Start();
        }

        /// <summary>
        /// Stops itself on the first tick, so the controls are locked for about one second after a
        /// resolution change.
        /// </summary>
        private void timerChangeResolution_Tick(object sender, EventArgs e)
        {
            timerChangeResolution.Stop();
            enableFotoTabControls(true);
        }

        /// <summary>
        /// Opens the selected camera, saves the choice and refills the resolution list; no
        /// selection closes the camera, and a failure disables the whole photo page.
        /// </summary>
        private void cBxPhotoCameras_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cBxPhotoCameras.SelectedIndex == cBxPhotoCamerasIndex)
            {
                return;
            }

            cBxPhotoCamerasIndex = cBxPhotoCameras.SelectedIndex;
            // Index -1 appears when the list is cleared; the camera is then closed.
            if (cBxPhotoCameras.SelectedIndex < 0)
            {
                cameraControl.CloseCamera();
                return;
            }

            try
            {
                // A null resolution lets Camera_NET pick the camera's resolution; the combo index
                // addresses _CameraChoice.Devices, filled in the same order.
                cameraControl.SetCamera(_CameraChoice.Devices[cBxPhotoCameras.SelectedIndex].Mon, null);
                setSettingsElement(cBxPhotoCameras);
                FillPhotoResolutionList();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                MessageBox.Show(ex.ToString() + "\n" + info_errKamera
                    , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                disablePhotoPage();
            }
        }

        /// <summary>
        /// Closes the camera and drops the shown snapshot before the pause; prepareFotoTab opens
        /// the camera again on the next visit.
        /// </summary>
        private void tabPageFoto_Leave(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Closed before the sleep, so the device is released while the UI waits.
            cameraControl.CloseCamera();
            pbSnapShot.Image = null;

            Thread.Sleep(sleepCamera);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reopens the camera with the chosen resolution only after a chain of checks: camera open,
        /// a new and valid index, a resolution list that contains it, and a value different from
        /// the current resolution.
        /// </summary>
        private void cBxPhotoResolutions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cameraControl.CameraCreated)
            {
                return;
            }

            if (cBxPhotoResolutions.SelectedIndex == cBxPhotoResolutionsIndex)
            {
                return;
            }

            // The index is stored before the later checks, so a selection rejected below still
            // counts as handled.
            cBxPhotoResolutionsIndex = cBxPhotoResolutions.SelectedIndex;
            if (cBxPhotoResolutionsIndex < 0)
            {
                return;
            }

            ResolutionList list = Camera.GetResolutionList(cameraControl.Moniker);
            if (list == null)
            {
                return;
            }

            if (cBxPhotoResolutionsIndex >= list.Count)
            {
                return;
            }

            // Stops when the entry equals the current resolution; this happens when
            // FillPhotoResolutionList selects the current entry itself.
            if (list[cBxPhotoResolutionsIndex].CompareTo(cameraControl.Resolution) == 0)
            {
                return;
            }

            try
            {
                // Reopens the same device by moniker with the new resolution and saves the choice.
                cameraControl.SetCamera(cameraControl.Moniker, list[cBxPhotoResolutionsIndex]);
                setSettingsElement(cBxPhotoResolutions);
                enableFotoTabControls(false);
                // The snapshot and device controls stay disabled until the one-second timer
                // enables them again.
                startTimerChangeResolution();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                MessageBox.Show(ex.ToString() + "\n" + info_errKamera
                    , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Console.WriteLine(">>cBxPhotoResolutions_SelectedIndexChanged" + ex);
                disablePhotoPage();
                if (timerChangeResolution != null && timerChangeResolution.Enabled)
                {
                    timerChangeResolution.Stop();
                    enableFotoTabControls(true);
                }
            }
        }

        /// <summary>
        /// Enables or disables the snapshot, delete and both combo controls as one group.
        /// </summary>
        private void enableFotoTabControls(bool enable)
        {
            try
            {
                btnSnapshot.Enabled = enable;
                btnDeletePic.Enabled = enable;
                cBxPhotoCameras.Enabled = enable;
                cBxPhotoResolutions.Enabled = enable;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                Console.WriteLine("The Elapsed event was raised at {0}", ex);
            }
        }

        /// <summary>
        /// Takes a picture from the open camera, shows it, saves it as JPEG under a new name,
        /// registers it and, in AA mode, sends an update.
        /// </summary>
        private void btnSnapshot_Click(object sender, EventArgs e)
        {
            if (!cameraControl.CameraCreated)
            {
                return;
            }

            btnSnapshot.BackColor = Color.WhiteSmoke;
            // The new path and label are set before the grab; when the grab fails no file is
            // written there, and the link and delete handlers check File.Exists.
            createAndSetNewPictureFilePath();
            Bitmap image = null;
            try
            {
                image = cameraControl.SnapshotSourceImage();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                MessageBox.Show(ex.Message, info_errSnapshotTxt, MessageBoxButtons.OK);
            }

            if (image == null)
            {
                btnSnapshot.BackColor = Color.WhiteSmoke;
                return;
            }

            // A shutter sound in the program folder plays only if the file exists;
            // SoundPlayer.Play returns without waiting for it.
            var currentPath = Application.StartupPath; //init soundfile
            currentPath += @"\camera-shutter-click-03.wav";
            if (File.Exists(currentPath))
            {
                var sPlayer = new SoundPlayer(currentPath);
                sPlayer.Play();
            }

            // The same bitmap is shown and then saved.
            pbSnapShot.Image = image;
            pbSnapShot.Update();
            SaveImageCapture(image);
            btnSnapshot.BackColor = Color.WhiteSmoke;
            // AAID and AARef are parsed as integers, so values that are not integers throw a
            // FormatException here.
            StudyEnvironmentManager.addMediaFile(pathToPicsDir
                , StudyEnvironmentManager.fetchFilename(Path.GetFileName(pictureFilePath))
                , int.Parse(MyApp.AAID)
                , int.Parse(MyApp.AARef), MyApp.isAA, MediaType.Picture);
            if (MyApp.isAA)
            {
                sendInfoToA5PC(false);
            }
        }

        /// <summary>
        /// Removes the snapshot from the study environment first; the file, label and image are
        /// cleared only when that succeeds, and errors are only logged.
        /// </summary>
        private void btnDeletePic_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (File.Exists(pictureFilePath))
                {
                    // The update is sent in every mode; sendInfoToA5PC sends only when the
                    // environment has entries.
                    if (StudyEnvironmentManager.deleteMediaFile(Path.GetFileName(pictureFilePath),
                        int.Parse(MyApp.AAID), int.Parse(MyApp.AARef), MyApp.isAA, MediaType.Picture))
                    {
                        lblPicturePath.Text = "";
                        File.Delete(pictureFilePath);
                        pbSnapShot.Image = null;
                        pbSnapShot.Update();
                        sendInfoToA5PC(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the snapshot with its associated program, only when the file exists.
        /// </summary>
        private void lblPicturePath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblPicturePath.LinkVisited = true;
            if (File.Exists(lblPicturePath.Text))
            {
                System.Diagnostics.Process.Start(lblPicturePath.Text);
            }
        }

        private void createAndSetNewPictureFilePath()
        {
            // The snapshot goes into the pictures directory under the next name FileNameManager
            // gives for Picture.
            pictureFilePath = pathToPicsDir + FileNameManager.NextName(MediaType.Picture);
            lblPicturePath.LinkVisited = false;
            lblPicturePath.Text = pictureFilePath;
            // The previous bitmap is disposed before it is dropped, so its memory is freed at
            // once.
            pbSnapShot.Image?.Dispose();
            pbSnapShot.Image = null;
            pbSnapShot.Update();
        }

        #region CameraHandling

        /// <summary>
        /// The device list is refreshed, so the combo entries and _CameraChoice.Devices have the
        /// same order.
        /// </summary>
        private void FillCameraList()
        {
            cBxPhotoCameras.Items.Clear();
            _CameraChoice.UpdateDeviceList();
            foreach (var device in _CameraChoice.Devices)
            {
                cBxPhotoCameras.Items.Add(device.Name);
            }
        }

        /// <summary>
        /// Fills the resolution combo from the open camera and selects the current resolution;
        /// without an open camera, or when the list cannot be read, the combo stays empty.
        /// </summary>
        private void FillPhotoResolutionList()
        {
            cBxPhotoResolutions.Items.Clear();
            if (!cameraControl.CameraCreated)
            {
                return;
            }

            ResolutionList list;
            try
            {
                list = Camera.GetResolutionList(cameraControl.Moniker);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                return;
            }

            if (list == null)
            {
                return;
            }

            // Stays -1 when no entry equals the current resolution, and then nothing is selected.
            var index = -1;
            for (var i = 0; i < list.Count; i++)
            {
                cBxPhotoResolutions.Items.Add(list[i].ToString());
                if (list[i].CompareTo(cameraControl.Resolution) == 0)
                {
                    index = i;
                }
            }

            if (index >= 0)
            {
                // Selecting raises the resolution handler before the index field is set; the
                // handler stops at its equal-resolution check.
                cBxPhotoResolutions.SelectedIndex = index;
                cBxPhotoResolutionsIndex = index;
            }
        }

        #endregion CameraHandling

        /// <summary>
        /// Writes the image as JPEG to pictureFilePath, replacing any file of that name, and
        /// returns that path.
        /// </summary>
        public string SaveImageCapture(Image image)
        {
            // FileMode.Create replaces an existing file of the same name.
            using (FileStream fs = new FileStream(pictureFilePath, FileMode.Create))
            {
                image.Save(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                fs.Close();
            }

            return pictureFilePath;
        }

        #endregion PhotoHandling

        #region VideoHandling

        /// <summary>
        /// Runs on every visit: it resets the path and combo indexes, rebuilds the device list and
        /// capture, and shows the preview in panelVideo; a failure disables the video page.
        /// </summary>
        private void prepareVideoTab()
        {
            if (!VideoAvailable)
            {
                return;
            }

            initControlsVideoTab();
            resetHWIndex();

            try
            {
                prepareVideoDevices();
                // The preview is attached only after prepareVideoDevices has settled which capture
                // object exists.
                startPreview(true);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e);
                MessageBox.Show(e.ToString() + "\n" + info_errKamera
                    , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                disableVideoPage();
            }
        }

        /// <summary>
        /// -1 makes the restored combo selections below count as changes, so each handler rebuilds
        /// the capture.
        /// </summary>
        private void resetHWIndex()
        {
            cBxVideoMicrophonesIndex = cBxVideoCamerasIndex = -1;
        }

        /// <summary>
        /// Also restores the compression choice from the compressVideo setting, which must be a
        /// bool.
        /// </summary>
        private void initControlsVideoTab()
        {
            lblVideoPath.Text = "";
            videoFilePath = "";
            pbFileConversion.Visible = false;
            // A changed value raises ckBxCompress_CheckedChanged, which saves the same value
            // again.
            ckBxCompress.Checked = (bool) Properties.Settings.Default["compressVideo"];
        }

        /// <summary>
        /// Builds a capture from the first devices, lists all devices in the two combos, restores
        /// the saved choices through their handlers, then picks an MJPEG compressor and the largest
        /// frame size and frame rate.
        /// </summary>
        private void prepareVideoDevices()
        {
            filters = new Filters();
            // The capture of an earlier visit is released first. A capture is built from the first
            // video and first audio device. The combo selections below may replace it through
            // their change handlers.
            capture?.Dispose();
            // Without both a video and an audio input no new capture is built here.
            if (filters.VideoInputDevices.Count > 0 && filters.AudioInputDevices.Count > 0)
                capture = new Capture(filters.VideoInputDevices[0], filters.AudioInputDevices[0]);

            Filter f;
            Control oldPreviewWindow = null;
            // The preview window is detached while the combos change, and the window read from
            // this first capture is given to whichever capture exists at the end.
            if (capture != null) oldPreviewWindow = capture.PreviewWindow;

            if (capture != null) capture.PreviewWindow = null;

            cBxVideoCameras.Items.Clear();
            for (int i = 0; i < filters.VideoInputDevices.Count; i++)
            {
                f = filters.VideoInputDevices[i];
                cBxVideoCameras.Items.Add(f.Name);
            }

            cBxVideoCameras.Enabled = filters.VideoInputDevices.Count > 0;
            if (filters.VideoInputDevices.Count > 0)
            {
                // A changed index raises cBxVideoCameras_SelectedIndexChanged, which disposes the
                // capture and builds a new one with this camera; a saved index beyond the list
                // falls back to 0.
                cBxVideoCameras.SelectedIndex = getSettingsElement(cBxVideoCameras) > cBxVideoCameras.Items.Count - 1
                    ? 0
                    : getSettingsElement(cBxVideoCameras);
                cBxVideoCamerasIndex = cBxVideoCameras.SelectedIndex;
            }

            cBxVideoMicrophones.Items.Clear();
            for (int i = 0; i < filters.AudioInputDevices.Count; i++)
            {
                f = filters.AudioInputDevices[i];
                cBxVideoMicrophones.Items.Add(f.Name);
            }

            cBxVideoMicrophones.Enabled = filters.AudioInputDevices.Count > 0;
            if (filters.AudioInputDevices.Count > 0)
            {
                cBxVideoMicrophones.SelectedIndex = getSettingsElement(cBxVideoMicrophones) >
                                                    cBxVideoMicrophones.Items.Count - 1
                    ? 0
                    : getSettingsElement(cBxVideoMicrophones);
                cBxVideoMicrophonesIndex = cBxVideoMicrophones.SelectedIndex;
            }

            // Reattaches the preview window taken from the first capture to the capture left by
            // the combo handlers.
            if (capture != null)
            {
                capture.PreviewWindow = oldPreviewWindow;
            }

            FilterCollection videoCompressors = filters.VideoCompressors;
            FilterCollection audioCompressors = filters.AudioCompressors;
            // The first compressor whose name contains mjpeg, in any case, is used; when none
            // matches the capture keeps its compressor.
            foreach (Filter filter in videoCompressors)
            {
                if (filter.Name?.IndexOf("mjpeg", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    capture.VideoCompressor = filter;
                    break;
                }
            }

            // The largest frame size and frame rate the current video device reports.
            capture.FrameSize = capture.VideoCaps.MaxFrameSize;
            capture.FrameRate = capture.VideoCaps.MaxFrameRate;

            Console.WriteLine("chosen VideoCompressor: " + capture.VideoCompressor?.Name + "(" + capture.FrameSize +
                              ", " + capture.FrameRate + ")");
        }

        /// <summary>
        /// Stops the capture, shows the final path, converts the raw file when compression is on,
        /// registers the video and only then clears isRecording, so page switching and closing stay
        /// blocked during conversion.
        /// </summary>
        private async void stopRecord()
        {
            try
            {
                if (capture == null)
                    throw new ApplicationException("Please select a video and/or audio device.");
                capture.Stop();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e);
                MessageBox.Show(e.Message + "\n" + e);
            }

            timerVideoRecord.Stop();
            videoLengthInSec = 0;
            lblTime.Text = startTimeString;
            // Shows videoFilePath, the name the video is registered under.
            setNewVideoFilePath();
            // With compression the controls are re-enabled by convertVideo; without it they are
            // re-enabled here at once.
            if (ckBxCompress.Checked)
            {
                pbFileConversion.Visible = true;
                isConverting = true;
                await convertVideo();
            }
            else
            {
                toggleControls(true);
            }

            // Registered after conversion, so the registered file already exists when compression
            // is used.
            StudyEnvironmentManager.addMediaFile(pathToDocsDir
                , StudyEnvironmentManager.fetchFilename(Path.GetFileName(videoFilePath))
                , int.Parse(MyApp.AAID)
                , int.Parse(MyApp.AARef), MyApp.isAA, MediaType.Video);
            if (MyApp.isAA)
            {
                sendInfoToA5PC(false);
            }

            // Cleared last, so page switching stays blocked until conversion and registration are
            // done.
            isRecording = false;
        }

        /// <summary>
        /// The record button is not in this group, so it stays usable to stop a recording.
        /// </summary>
        private void toggleControls(bool value)
        {
            cBxVideoCameras.Enabled = value;
            cBxVideoMicrophones.Enabled = value;
            btnDeleteVideo.Enabled = value;
            ckBxCompress.Enabled = value;
            lblVideoPath.Enabled = value;
        }

        /// <summary>
        /// Builds the final video path from the documents directory and the next video name.
        /// </summary>
        private void createNewVideoFilePath()
        {
            videoFilePath = pathToDocsDir + FileNameManager.NextName(MediaType.Video);
        }

        /// <summary>
        /// Shows the final path in the link label and marks the link as new.
        /// </summary>
        private void setNewVideoFilePath()
        {
            lblVideoPath.LinkVisited = false;
            lblVideoPath.Text = videoFilePath;
        }

        /// <summary>
        /// Stops any running graph, gives the capture its output file unless it is already cued,
        /// and cues it so that startRecord can start it.
        /// </summary>
        private void prepareRecord()
        {
            try
            {
                if (capture == null)
                    throw new ApplicationException("Please select a video and/or audio device.");
                try
                {
                    // A stop error is only logged, because the graph may not be running yet.
                    capture.Stop();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message + "\n" + e);
                }

                // The file name can only be set before cueing; startRecord sees Cued and keeps
                // this name.
                if (!capture.Cued)
                {
                    videoFileName = Path.GetFileNameWithoutExtension(videoFilePath);
                    // With compression the capture writes a temporary name-ticks.avi that
                    // convertVideo converts to videoFilePath and deletes; without it the capture
                    // writes name.avi directly.
                    if (ckBxCompress.Checked)
                    {
                        capture.Filename = Path.Combine(pathToDocsDir,
                            $@"{videoFileName}-{DateTime.Now.Ticks}.avi");
                    }
                    else
                    {
                        capture.Filename = Path.Combine(pathToDocsDir,
                            $@"{videoFileName}.avi");
                    }

                    inputFilePath = capture.Filename;
                }

                // Cueing prepares the capture graph so that capture.Start can begin recording.
                capture.Cue();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                throw;
            }
        }

        /// <summary>
        /// Starts the seconds timer and the capture, locks the video controls and sets isRecording;
        /// any failure stops the timer and is rethrown.
        /// </summary>
        private void startRecord()
        {
            try
            {
                if (capture == null)
                    throw new ApplicationException("Please select a video and/or audio device.");

                // Normally already cued by prepareRecord; the file name is set here only when it
                // is not.
                if (!capture.Cued)
                {
                    videoFileName = Path.GetFileNameWithoutExtension(videoFilePath);
                    if (ckBxCompress.Checked)
                    {
                        capture.Filename =
                            pathToDocsDir + $@"{videoFileName}-{DateTime.Now.Ticks}.avi";
                    }
                    else
                    {
                        capture.Filename = pathToDocsDir + $@"{videoFileName}.avi";
                    }

                    inputFilePath = capture.Filename;
                }

                // The timer starts before capture.Start. If Start throws, the catch stops it again.
                startTimerRecord();
                // Starting the capture writes to inputFilePath.
                capture.Start();
                toggleControls(false);
                lblVideoPath.Text = "";
                isRecording = true;
            }
            catch (Exception ex)
            {
                timerVideoRecord?.Stop();
                Console.WriteLine(ex.Message + "\n" + ex);
                Console.WriteLine(new StackTrace().GetFrame(1).GetMethod().Name);
                throw;
            }
        }

        /// <summary>
        /// true attaches panelVideo as preview window if none is set; false detaches it; errors,
        /// including a missing capture, are only logged.
        /// </summary>
        private void startPreview(bool preview)
        {
            if (!VideoAvailable)
            {
                return;
            }

            try
            {
                if (preview)
                {
                    if (capture.PreviewWindow == null)
                    {
                        capture.PreviewWindow = panelVideo;
                    }
                }
                else
                {
                    capture.PreviewWindow = null;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e);
            }
        }

        private void OnCaptureComplete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the capture with the selected camera and the previous audio device, reattaches
        /// the preview and saves the choice; errors are shown with the device-not-supported text.
        /// </summary>
        private void cBxVideoCameras_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cBxVideoCameras.SelectedIndex == cBxVideoCamerasIndex)
            {
                return;
            }

            cBxVideoCamerasIndex = cBxVideoCameras.SelectedIndex;
            try
            {
                Filter v = null, a = null;
                if (capture != null)
                {
                    v = capture.VideoDevice;
                    a = capture.AudioDevice;
                    // The old capture is disposed before the new one is built, so the device is
                    // free for it.
                    capture.Dispose();
                    capture = null;
                }

                // The combo index addresses filters.VideoInputDevices, filled in the same order by
                // prepareVideoDevices.
                v = filters.VideoInputDevices[cBxVideoCameras.SelectedIndex];

                if (v != null || a != null)
                {
                    capture = new Capture(v, a);
                }

                // Detach then attach, so the new capture gets panelVideo as its preview window.
                startPreview(false);
                startPreview(true);
                setSettingsElement(cBxVideoCameras);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                MessageBox.Show(vdDeviceNotSupported + "\n\n" + ex.Message + "\n\n" + ex);
            }
        }

        /// <summary>
        /// Rebuilds the capture with the selected audio device and the previous video device, the
        /// counterpart of the camera handler.
        /// </summary>
        private void cBxVideoMicrophones_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cBxVideoMicrophones.SelectedIndex == cBxVideoMicrophonesIndex)
                {
                    return;
                }

                cBxVideoMicrophonesIndex = cBxVideoMicrophones.SelectedIndex;
                Filter v = null, a = null;
                if (capture != null)
                {
                    v = capture.VideoDevice;
                    a = capture.AudioDevice;
                    capture.Dispose();
                    capture = null;
                }

                // The combo index addresses filters.AudioInputDevices, filled in the same order by
                // prepareVideoDevices.
                a = filters.AudioInputDevices[cBxVideoMicrophones.SelectedIndex];

                if (v != null || a != null)
                {
                    capture = new Capture(v, a);
                }

                startPreview(false);
                startPreview(true);
                setSettingsElement(cBxVideoMicrophones);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                MessageBox.Show(audDeviceNotSupported + "\n\n" + ex.Message + "\n\n" + ex);
            }
        }

        private void panel1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Removes the final video from the study environment first and deletes the file only when
        /// that succeeds; the raw file of a converted recording has already been deleted by
        /// convertVideo.
        /// </summary>
        private void btnDeleteVideo_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (File.Exists(videoFilePath))
                {
                    // AAID and AARef are parsed as integers here too; a FormatException is caught
                    // and logged below.
                    if (StudyEnvironmentManager.deleteMediaFile(Path.GetFileName(videoFilePath),
                        int.Parse(MyApp.AAID), int.Parse(MyApp.AARef), MyApp.isAA, MediaType.Video))
                    {
                        lblVideoPath.Text = "";
                        File.Delete(videoFilePath);
                        sendInfoToA5PC(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// One button both starts and stops; ongoingVideoRecording decides which of the two runs.
        /// </summary>
        private void btnVideoRecord_Click(object sender, EventArgs e)
        {
            if (!ongoingVideoRecording)
            {
                Console.WriteLine(">>btnVideoRecording_StartClick");
                startVideoRecording();
            }
            else
            {
                Console.WriteLine(">>btnVideoRecording_StopClick");
                stopVideoRecording();
            }
        }

        /// <summary>
        /// Ignored while a conversion runs; otherwise builds a new path, prepares and starts the
        /// capture and switches the button to its stop icon.
        /// </summary>
        private void startVideoRecording()
        {
            // A new recording cannot start while the previous one is still being converted.
            if (isConverting)
            {
                return;
            }

            try
            {
                createNewVideoFilePath();
                prepareRecord();
                startRecord();
                ongoingVideoRecording = true;
                btnVideoRecord.Image = Resources.media_stop_64;
                Console.WriteLine(">>startVideoRecording: ongoingVideoRecording = " + ongoingVideoRecording + " ;isConverting: " + isConverting);
            
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                Console.WriteLine(new StackTrace().GetFrame(1).GetMethod().Name);
            }
        }

        /// <summary>
        /// Ignored while a conversion runs or before minTimeElapsed is true; otherwise stops the
        /// recording and restores the record icon.
        /// </summary>
        private void stopVideoRecording()
        {
            if (isConverting)
            {
                return;
            }
            try
            {
                if (minTimeElapsed)
                {
                    // stopRecord is async void and returns at its first await, so the flag and
                    // icon change while the conversion is still running.
                    stopRecord();
                    btnVideoRecord.Image = Resources.media_record_64;
                    ongoingVideoRecording = false;
                    Console.WriteLine(">>stopVideoRecording: ongoingVideoRecording = " + ongoingVideoRecording + " ;isConverting: " + isConverting);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
                Console.WriteLine(new StackTrace().GetFrame(1).GetMethod().Name);
            }
        }

        private void btnVideoRecord_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnVideoStopRecord_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void tabPageList_Click(object sender, EventArgs e)
        {
        }

        private void cameraControl_Load(object sender, EventArgs e)
        {
        }

        private void lblNoFoto_Click(object sender, EventArgs e)
        {
        }

        private void lblStudyName_Click(object sender, EventArgs e)
        {
        }


        private void lblAudioTime_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the final video with its associated program, only when the file exists.
        /// </summary>
        private void lblVideoPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblVideoPath.LinkVisited = true;
            if (File.Exists(lblVideoPath.Text))
            {
                System.Diagnostics.Process.Start(lblVideoPath.Text);
            }
        }

        #region CompressVideoCheckbox

        /// <summary>
        /// Saves the choice at once under compressVideo, which initControlsVideoTab reads on the
        /// next visit.
        /// </summary>
        private void ckBxCompress_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["compressVideo"] = ckBxCompress.Checked;
            Properties.Settings.Default.Save();
        }

        #endregion CompressVideoCheckbox

        /// <summary>
        /// Detaches the preview before the pause; prepareVideoTab attaches it again on the next
        /// visit.
        /// </summary>
        private void tabPageVideo_Leave(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            startPreview(false);
            Thread.Sleep(sleepCamera);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Converts inputFilePath into videoFilePath on a worker task, then re-enables the
        /// controls, hides the progress bar and deletes the raw file on the UI thread.
        /// </summary>
        private async Task convertVideo()
        {
            outputFilePath = videoFilePath;
            ConvertFileDetails conversionFileDetails = new ConvertFileDetails
            {
                InputFilePath = inputFilePath,
                OutputFilePath = outputFilePath
            };
            Console.WriteLine(">>convertVideo: VOR TASK btnVideoRecordMouseDown: " + btnVideoRecordMouseDown +
                      " ;isConverting: " + isConverting + " ;minTimeElapsed: " + minTimeElapsed + " ;inputFilePath: " +
                      inputFilePath + " ;outputFilePath: " + outputFilePath);
            // The task runs ConvertFile synchronously on a thread-pool thread; its progress and
            // completion callbacks arrive on that thread and use Invoke to reach the controls.
            Task<string> t = new Task<string>(() => FfmpegHandler.ConvertFile(conversionFileDetails,
                ConvertProgressEvent, ConversionCompleteEvent));
            // Start queues the task on the default scheduler, so the UI thread stays free while
            // awaiting.
            t.Start();
            await t;
            Console.WriteLine(">>convertVideo: NACH TASK btnVideoRecordMouseDown: " + btnVideoRecordMouseDown +
                      " ;isConverting: " + isConverting + " ;minTimeElapsed: " + minTimeElapsed);
            try
            {
                // After the await the method continues on the UI thread, so the controls are
                // changed directly here.
                isConverting = false;
                toggleControls(true);
                pbFileConversion.Value = 0;
                pbFileConversion.Visible = false;
                Console.WriteLine(">>convertVideo: btnVideoRecordMouseDown: " + btnVideoRecordMouseDown +
                          " ;isConverting: " + isConverting + " ;minTimeElapsed: " + minTimeElapsed);

                // The raw capture is deleted once the converted file exists; the finally block
                // tries again if this step throws.
                if (File.Exists(inputFilePath))
                {
                    File.Delete(inputFilePath);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
            }
            finally
            {
                try
                {
                    if (File.Exists(inputFilePath))
                    {
                        File.Delete(inputFilePath);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message + "\n" + ex);
                }
            }

            pbFileConversion.Value = 0;
        }

        /// <summary>
        /// Called from the conversion thread; the percentage is computed and applied on the UI
        /// thread through Invoke.
        /// </summary>
        private void ConvertProgressEvent(object sender, ConvertProgressEventArgs e)
        {
            pbFileConversion.Invoke(new Action(() =>
            {
                // Processed divided by total time; 30 s of a 120 s video give 25.
                progress = (int) ((e.ProcessedDuration.TotalMilliseconds / e.TotalDuration.TotalMilliseconds) * 100);
                // Only values below Maximum, 100 by default, are applied; 100 itself is skipped.
                if (progress < pbFileConversion.Maximum)
                {
                    pbFileConversion.Value = progress;
                }
            }));
        }


        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }


        private void btnAudioRecord_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnVideoRecord_CheckedChanged_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called from the conversion thread; each control is reached through its own Invoke, and
        /// isConverting is cleared here as well as in convertVideo.
        /// </summary>
        private void ConversionCompleteEvent(object sender, ConversionCompleteEventArgs e)
        {
            pbFileConversion.Invoke(new Action(() =>
            {
                pbFileConversion.Value = 0;
                pbFileConversion.Visible = false;
            }));
            cBxVideoCameras.Invoke(new Action(() => { cBxVideoCameras.Enabled = true; }));
            cBxVideoMicrophones.Invoke(new Action(() => { cBxVideoMicrophones.Enabled = true; }));
            btnDeleteVideo.Invoke(new Action(() => { btnDeleteVideo.Enabled = true; }));
            ckBxCompress.Invoke(new Action(() => { ckBxCompress.Enabled = true; }));
            lblVideoPath.Invoke(new Action(() => { lblVideoPath.Enabled = true; }));
            // Cleared from the conversion thread before convertVideo resumes, so the record button
            // can react as soon as conversion ends.
            isConverting = false;
            try
            {
                toggleControls(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex);
            }

            Console.WriteLine(">>ConversionCompleteEvent: btnVideoRecordMouseDown: " + btnVideoRecordMouseDown +
                      " ;isConverting: " + isConverting + " ;minTimeElapsed: " + minTimeElapsed);
        }

        /// <summary>
        /// A new one-second timer for each recording; stopRecord, resetRecorder and the catch in
        /// startRecord stop it.
        /// </summary>
        private void startTimerRecord()
        {
            timerVideoRecord = new Timer();
            timerVideoRecord.Interval = 1000;
            timerVideoRecord.Tick += timerVideoRecord_Tick;
            timerVideoRecord.Start();
        }

        /// <summary>
        /// Each tick reads the free space of the documents drive and advances the recording clock.
        /// </summary>
        private void timerVideoRecord_Tick(object sender, EventArgs e)
        {
            var driveInfo = new DriveInfo(Path.GetPathRoot(pathToDocsDir));
            // Free space on the documents drive is computed in units of 10^6 bytes.
            var driveFreespace = driveInfo.AvailableFreeSpace / 1000000;

            // The counter shows as mm:ss; 125 seconds show as 02:05.
            videoLengthInSec++;
            lblTime.Text = string.Format("{0,2:D2}:{1,2:D2}",
                videoLengthInSec / 60,
                videoLengthInSec % 60);
        }

        /// <summary>
        /// Clears minTimeElapsed and starts a 1.5-second one-shot timer; until it ticks,
        /// stopVideoRecording ignores stop clicks.
        /// </summary>
        private void startTimerMinTime()
        {
            minTimeElapsed = false;
            timerMinTime = new Timer();
            timerMinTime.Interval = 1500; // = 1,5 sec
            timerMinTime.Tick += minTimer_Tick;
            timerMinTime.Start();
        }

        /// <summary>
        /// Fires once, marks the minimum time as elapsed and, while btnVideoRecordMouseDown is
        /// false, resets the recorder; reset errors are only logged.
        /// </summary>
        private void minTimer_Tick(object sender, EventArgs e)
        {
            minTimeElapsed = true;
            Console.WriteLine(">>minTimer_Tick: btnVideoRecordMouseDown: " + btnVideoRecordMouseDown + " ;isConverting: " +
                      isConverting + " ;minTimeElapsed: " + minTimeElapsed);
            timerMinTime.Stop();
            // btnVideoRecordMouseDown keeps its default false unless set elsewhere, and then the
            // reset runs.
            if (!btnVideoRecordMouseDown)
            {
                try
                {
                    resetRecorder();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(">>minTimer_Tick: catch resetRecorder: " + ex);
                }
            }
        }

        /// <summary>
        /// Unlocks the video controls, clears the recording and conversion flags, resets the clock,
        /// stops the capture and deletes the raw file.
        /// </summary>
        private void resetRecorder()
        {
            try
            {
                toggleControls(true);
                isRecording = false;
                isConverting = false;
                initControlsVideoTab();
                videoLengthInSec = 0;
                lblTime.Text = startTimeString;
                timerVideoRecord.Stop();
                if (capture == null)
                    throw new ApplicationException("Please select a video and/or audio device.");
                capture.Stop();
                if (File.Exists(inputFilePath))
                {
                    File.Delete(inputFilePath);
                }
            }
            catch (Exception e)
            {
                // Wraps any failure in a new exception whose message is the original exception
                // text.
                throw new Exception(e.ToString(), e.InnerException);
            }
        }

        #endregion VideoHandling

        #region ListHandling

        /// <summary>
        /// Sets the row height and rebuilds the list each time the list page is shown.
        /// </summary>
        private void prepareListTab()
        {
            lstBx.ItemHeight = 24;
            initView();
        }

        /// <summary>
        /// Also called through the base form; rebuilds the list, and when it is empty disables the
        /// open buttons and returns with an empty path label.
        /// </summary>
        public override void initView()
        {
            fillListView();
            lblSelectedFile.Text = "";
            // The delete button is not part of enableControls and stays enabled on an empty list.
            if (mediaFilesNames.Count == 0)
            {
                enableControls(false);
                return;
            }

            enableControls(true);
            setLblSelectedFile();
        }

        /// <summary>
        /// Rebuilds the list from the study environment and selects its last entry.
        /// </summary>
        private void fillListView()
        {
            // The binding is removed before Items.Clear, because Items cannot be changed while a
            // DataSource is set.
            lstBx.DataSource = null;
            lstBx.Items.Clear();

            fillDataResource();

            if (mediaFilesNames.Count != 0)
            {
                lstBx.DataSource = mediaFilesNames;
                // Switching to None and back to One drops any selection kept from before the
                // rebuild.
                lstBx.SelectionMode = SelectionMode.None;
                lstBx.SelectionMode = SelectionMode.One;
                // Selects the last entry, which raises lstBx_SelectedIndexChanged and shows its
                // path.
                lstBx.SelectedIndex = lstBx.Items.Count - 1;
            }

            lstBx.Refresh();
        }

        /// <summary>
        /// Collects the names of attachments that exist on disk, without duplicates: outside AA
        /// mode only study attachments, in AA mode only non-study attachments whose ID equals
        /// MyApp.AAID.
        /// </summary>
        private void fillDataResource()
        {
            mediaFilesNames.Clear();
            foreach (KeyValuePair<AttachmentKey, string> kvp in StudyEnvironmentManager.attachmentsPairs)
            {
                // The two branches differ only in which attachments they accept; both locate files
                // the same way.
                if (!MyApp.isAA && kvp.Key.IsStudyAttachment())
                {
                    string path;
                    string flname = StudyEnvironmentManager.fetchFilename(Path.GetFileName(kvp.Value)); // kvp.Value = evvivan-123-987654.jpg
                    // .jpg and .png, in any case, are looked up in the pictures directory; every
                    // other extension in the documents directory.
                    if (flname.ToLower().EndsWith(".jpg") || flname.ToLower().EndsWith(".png"))
                    {
                        path = pathToPicsDir + flname;
                    }
                    else
                    {
                        path = pathToDocsDir + flname;
                    }

                    // Names whose file is missing on disk, or that are already listed, are
                    // skipped.
                    if (File.Exists(path)
                        && !mediaFilesNames.Contains(flname))
                    {
                        mediaFilesNames.Add(flname);
                    }
                }
                else if (MyApp.isAA && !kvp.Key.IsStudyAttachment()
                                    && kvp.Key.ID == int.Parse(MyApp.AAID))
                {
                    string path;
                    string flname = StudyEnvironmentManager.fetchFilename(Path.GetFileName(kvp.Value));
                    if (flname.ToLower().EndsWith(".jpg") || flname.ToLower().EndsWith(".png"))
                    {
                        path = pathToPicsDir + flname;
                    }
                    else
                    {
                        path = pathToDocsDir + flname;
                    }

                    if (File.Exists(path)
                        && !mediaFilesNames.Contains(flname))
                    {
                        mediaFilesNames.Add(flname);
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables the open-file and open-folder buttons together.
        /// </summary>
        private void enableControls(bool value)
        {
            btnOpenFile.Enabled = value;
            btnOpenPath.Enabled = value;
        }

        /// <summary>
        /// Shows the full path of the selected entry, but only for a valid index and a file that
        /// exists; otherwise the label keeps its text.
        /// </summary>
        private void setLblSelectedFile()
        {
            // SelectedIndex + 1 > Count rejects an index past the end of the names.
            if (lstBx.SelectedIndex < 0 || (lstBx.SelectedIndex + 1) > mediaFilesNames.Count)
            {
                return;
            }

            string path;
            // Images are looked for in the pictures directory and all other files in the documents
            // directory, the same rule as fillDataResource.
            if (mediaFilesNames[lstBx.SelectedIndex].ToLower().EndsWith(".jpg") ||
                mediaFilesNames[lstBx.SelectedIndex].ToLower().EndsWith(".png"))
            {
                path = pathToPicsDir + mediaFilesNames[lstBx.SelectedIndex];
            }
            else
            {
                path = pathToDocsDir + mediaFilesNames[lstBx.SelectedIndex];
            }

            if (File.Exists(path))
            {
                lblSelectedFile.Text = path;
            }
        }

        /// <summary>
        /// Double-clicking opens the selected file like btnOpenFile.
        /// </summary>
        private void lstBx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            openFile();
        }

        private void lblAA_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes the selected file when its extension gives a media type: jpg or png as Picture,
        /// mp3 or wav as Audio, mp4 or avi as Video; the file and its list entry go only if the
        /// study environment accepts the deletion.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstBx.SelectedIndex > -1)
            {
                string selFile = mediaFilesNames[lstBx.SelectedIndex];
                string path;
                if (selFile.ToLower().EndsWith(".jpg") || selFile.ToLower().EndsWith(".png"))
                {
                    path = Path.Combine(pathToPicsDir, selFile);
                }
                else
                {
                    path = Path.Combine(pathToDocsDir, selFile);
                }

                if (File.Exists(path)
                )
                {
                    var fileName = Path.GetFileName(path);
                    MediaType? mediaType = null;
                    var lowerCaseFileName = fileName.ToLower();
                    // The test ignores case, so clip.AVI counts as Video; files with other
                    // extensions are left untouched.
                    if (lowerCaseFileName.EndsWith(".jpg") || lowerCaseFileName.EndsWith(".png"))
                        mediaType = MediaType.Picture;
                    else if (lowerCaseFileName.EndsWith(".mp3") || lowerCaseFileName.EndsWith(".wav"))
                        mediaType = MediaType.Audio;
                    else if (lowerCaseFileName.EndsWith(".mp4") || lowerCaseFileName.EndsWith(".avi"))
                        mediaType = MediaType.Video;

                    // MediaType? stays null for an unknown extension, and then nothing is deleted.
                    if (mediaType != null)
                    {
                        var sync = StudyEnvironmentManager.deleteMediaFile(fileName, int.Parse(MyApp.AAID),
                            int.Parse(MyApp.AARef), MyApp.isAA, (MediaType) mediaType);
                        // The file is deleted only after deleteMediaFile returns true.
                        if (sync)
                        {
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }

                            // Removing from the bound BindingList also removes the row from lstBx.
                            mediaFilesNames.Remove(fileName);
                            sendInfoToA5PC(false);
                            if (mediaFilesNames != null && mediaFilesNames.Count == 0 && MyApp.isAA)
                            {
                                lblSelectedFile.Text = "";
                            }

                            lstBx.Refresh();
                        }
                    }
                }

                // Clears the path label once the list is empty, in every mode.
                if (lstBx.Items.Count == 0)
                {
                    lblSelectedFile.Text = "";
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected; otherwise the same directory rule as the list, by
        /// extension.
        /// </summary>
        private string getFilePathOfListEntry()
        {
            string path = null;

            if (lstBx.SelectedIndex >= 0)
            {
                if (mediaFilesNames[lstBx.SelectedIndex].ToLower().EndsWith(".jpg") ||
                    mediaFilesNames[lstBx.SelectedIndex].ToLower().EndsWith(".png"))
                {
                    path = pathToPicsDir + mediaFilesNames[lstBx.SelectedIndex];
                }
                else
                {
                    path = pathToDocsDir + mediaFilesNames[lstBx.SelectedIndex];
                }
            }

            return path;
        }

        /// <summary>
        /// Shared by the open-file and open-folder buttons, which are told apart by their Name;
        /// nothing happens without a selected file that exists.
        /// </summary>
        private void btnOpenFileOrPath_Click(object sender, EventArgs e)
        {
            Button btn = (Button) sender;
            string path = getFilePathOfListEntry();
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                if (btn.Name == btnOpenFile.Name)
                {
                    openFile(path);
                }
                else if (btn.Name == btnOpenPath.Name)
                {
                    openFilePath(path);
                }
            }
        }

        /// <summary>
        /// Opens the selected file only if it exists.
        /// </summary>
        private void openFile()
        {
            string path = getFilePathOfListEntry();
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                openFile(path);
            }
        }

        /// <summary>
        /// Process.Start with a file path opens it with the program registered for its type.
        /// </summary>
        private void openFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return;
            System.Diagnostics.Process.Start(filePath);
        }

        /// <summary>
        /// Opens the folder that contains the file.
        /// </summary>
        private void openFilePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return;
            System.Diagnostics.Process.Start(Path.GetDirectoryName(filePath));
        }

        /// <summary>
        /// Keeps the path label in step with the selection.
        /// </summary>
        private void lstBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            setLblSelectedFile();
        }

        #endregion 
        

         /// <summary>
         /// Colours a page button by its state: the disabled one, the current page, gets the
         /// highlight colours and the enabled ones button colours.
         /// </summary>
         private void Button_EnabledChanged(object sender, EventArgs e)
        {
            //Get the Button Object sending this message.
            Button btn = (Button)sender;

            // Highlight background for the disabled button, ButtonFace for the others.
            btn.BackColor = btn.Enabled ? SystemColors.ButtonFace : SystemColors.Highlight;

            btn.ForeColor = !btn.Enabled ? SystemColors.HighlightText : SystemColors.ButtonShadow;
        }

        /// <summary>
        /// Draws the button text again in its ForeColor after the normal painting, so the disabled
        /// button shows the highlight text colour instead of greyed text.
        /// </summary>
        private void Button_Paint(object sender, PaintEventArgs e)
        {
            Button btn = (Button) sender;
            
            // Brush and format are disposed at the end of each paint.
            using (var sbrush = new SolidBrush(btn.ForeColor))
            using (var sformat = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            })
            {
                // The text is centred on the whole button, whatever part of it is repainted.
                e.Graphics.DrawString(
                    btn.Text,
                    btn.Font,
                    sbrush,
                    btn.ClientRectangle, 
                    sformat
                    );
            } 
        }
    }
}

/*
 * Window base class that exchanges WM_COPYDATA messages with another window, which it finds by
 * caption. An incoming message is a text command with semicolon-separated fields, optionally
 * followed by a binary environment block whose start offset travels in dwData. The handler updates
 * shared static state in MyApp, FileNameManager and the environment manager, then calls virtual
 * hooks that derived forms can fill in. Outgoing messages use the same layout: command text, then
 * key=value pairs, with dwData holding the text length. A static recording flag blocks closing,
 * saving and section changes while it is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace bravaRen
{
    public class EvvivanForm : Form
    {
        private Timer timerBringToTop;
        const int WM_COPYDATA = 0x004A;
        const int WM_DEVICECHANGE = 0x219;
        const int DBT_DEVICEARRIVAL = 0x8000;  // system detected a new device        
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004; // device is gone      
        /// <summary>
        /// This flag is static, so every instance of the form shares it. While it is true,
        /// closeMediaApp, saveEnvironment and AANr do nothing.
        /// </summary>
        protected static bool isRecording { get; set; } = false;
        private IContainer components;
        protected static string AppName { get; set; } = "dll";

        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption
        (
            IntPtr ZeroOnly,   // must be IntPtr.Zero
            string lpWindowName    // Window name
        );

        [DllImport("User32.DLL")]
        private static extern int SendMessage(IntPtr hwnd, uint msg, IntPtr wparam, ref COPYDATASTRUCT1 lparam);

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwnd, UInt32 msg, IntPtr wparam, ref COPYDATASTRUCT lparam);

        public struct COPYDATASTRUCT1
        {
            public int cbData;
            public IntPtr dwData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("User32.DLL", CharSet = CharSet.Auto)]
        public static extern IntPtr malloc(Int32 size);

        [DllImport("User32.DLL", CharSet = CharSet.Auto)]
        public static extern int free(IntPtr region);

        protected static bool envReceived { get; set; } = false;
        private const string LpWindowName = "EVVIVAN a6";

        public EvvivanForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Device-change messages go to the handleNewHW hook. Every message, handled or not, is
        /// still passed to the base so normal window behavior continues.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_COPYDATA:
                    handleReceivedEnv(m);
                    break;
                case WM_DEVICECHANGE:
                    handleNewHW(m);
                    break;
            }
            base.WndProc(ref m);
        }

        private void handleReceivedEnv(Message m)
        {
            COPYDATASTRUCT cdsBuffer = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
            // An empty payload or a null data pointer is ignored.
            if (cdsBuffer.cbData <= 0 || cdsBuffer.lpData == IntPtr.Zero)
                return;
            long dwOffset = cdsBuffer.dwData.ToInt64();
            // dwData is read as the byte offset where the binary data begins. Any value outside
            // 0..cbData becomes -1, which means there is no binary part. For example, cbData 100
            // and dwData 20 give offset 20.
            int dataOffset = (dwOffset >= 0 && dwOffset <= cdsBuffer.cbData) ? (int)dwOffset : -1;

            byte[] buffer = new byte[cdsBuffer.cbData];
            Marshal.Copy(cdsBuffer.lpData, buffer, 0, cdsBuffer.cbData);
            // The whole buffer, binary tail included, is decoded with the system default code
            // page. Only the leading command and text fields of this string are used.
            string receivedStr = Encoding.Default.GetString(buffer).TrimEnd();

            string[] receivedParams = receivedStr.Split(new char[] { ';' });
            Console.WriteLine(">> received MSG receivedStr: " + receivedStr);
            if (receivedParams.Length == 0)
                return;
            switch (receivedParams[0])
            {
                case "Environment":
                    envReceived = true;
                    // Continuing the example, the environment block is the 80 bytes from index 20
                    // to the end. The view is refreshed even when no block arrived.
                    int envLength = dataOffset >= 0 ? cdsBuffer.cbData - dataOffset : 0;
                    if (envLength > 0)
                    {
                        byte[] envBytes = new byte[envLength];
                        Array.Copy(buffer, dataOffset, envBytes, 0, envLength);
                        StudyEnvironmentManager.Init(StudyEnvironmentManager.ParseEnvBytes(envBytes));
                    }
                    initView();
                    // Receipt is confirmed back to the sender only in AA mode.
                    if (MyApp.isAA)
                    {
                        Dictionary<string, string> env1 = new Dictionary<string, string>() {{ "test", "true" } };
                        SendMessageToA5PC("env received;", env1);
                    }
                    break;
                case "ForceCloseMediaApp": 
                    // Ends the process at once, even while recording.
                    Environment.Exit(0); break;
                case "closeMediaApp":
                    if (!isRecording)
                        Close();
                    break;
                case "saveEnvironment":
                    if(isRecording)
                        break;
                    // The reply carries the environment as it stands before this message's own
                    // data is applied.
                    Dictionary<string, string> env = StudyEnvironmentManager.getEnv();
                    SendMessageToA5PC("EnvironmentSaved;", env);

                    string studyStr = receivedStr.Replace("saveEnvironment;","");
                    // The text between the command and the binary part has the form "name;display
                    // name", and the offset minus one bounds it. For example, offset 11 keeps the
                    // first 10 characters, "S1;Study A".
                    if (dataOffset < 1 || dataOffset - 1 > studyStr.Length)
                        break;
                    studyStr = studyStr.Substring(0, dataOffset - 1);
                    // The text is split at the first semicolon, so the display name may itself
                    // contain semicolons.
                    int indexMiddle = studyStr.IndexOf(';');
                    if (indexMiddle < 0)
                        break;
                    MyApp.studienName = studyStr.Substring(0, indexMiddle);
                    MyApp.studienAnzeigeName = studyStr.Substring(indexMiddle + 1);
                    setLabelStudyName();

                    // Here the environment block starts 16 bytes after the offset, and the last
                    // byte is not copied. For example, cbData 200 and offset 40 copy 143 bytes
                    // starting at index 56.
                    int lensave = cdsBuffer.cbData - (dataOffset + 16 + 1);
                    if (lensave > 0)
                    {
                        byte[] envBytes = new byte[lensave];
                        Array.Copy(buffer, dataOffset + 16, envBytes, 0, lensave);
                        StudyEnvironmentManager.Init(StudyEnvironmentManager.ParseEnvBytes(envBytes));
                        initView();
                    }
                    break;
                case "AANr":
                    // The message needs the command plus an ID and a reference. The audio file
                    // name is rebuilt with the new section number before the view refreshes.
                    if (isRecording || receivedParams.Length < 3)
                        break;
                    MyApp.AAID = receivedParams[1];
                    MyApp.AARef = receivedParams[2];
                    setLabelAANumber();
                    FileNameManager.Init(MyApp.studienName, MyApp.AAID, MyApp.isAA, MediaType.Audio);
                    initView();
                    break;
                case "AAANzeige":
                    if (receivedParams.Length < 3)
                        break;
                    // The comparison ignores case, so "True" and "TRUE" also switch the flags on.
                    // Any other text switches them off.
                    MyApp.showAA = receivedParams[1].Equals("true", StringComparison.OrdinalIgnoreCase);
                    MyApp.isSeitenNr = receivedParams[2].Equals("true", StringComparison.OrdinalIgnoreCase);
                    setLabelAANumberSeite();
                    break;
                case "ACTIVATE":
                    Activate();
                    BringToTop();
                    break;
            }
        }

        /// <summary>
        /// The raise is delayed 800 ms by a one-shot timer, and each call creates a new timer that
        /// is disposed after its tick.
        /// </summary>
        private void BringToTop()
        {
            timerBringToTop = new Timer();
            timerBringToTop.Interval = 800;
            timerBringToTop.Tick += new System.EventHandler(this.timerBringToTop_Tick);
            timerBringToTop.Start();
        }

        /// <summary>
        /// A minimized window is only restored on this tick, not raised. Otherwise TopMost is
        /// turned on and off again, which forces the window to the front without leaving it
        /// permanently on top. The timer disposes itself, so it fires only once.
        /// </summary>
        private void timerBringToTop_Tick(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            else
            {
                TopMost = true;
                Focus();
                BringToFront();
                TopMost = false;
            }
            ((Timer)sender).Dispose();
        }

        /// <summary>
        /// These hooks have empty bodies here. WndProc and handleReceivedEnv call them after
        /// changing state, so an override decides how the window reacts.
        /// </summary>
        public virtual void handleNewHW(Message m) { }
        public virtual void initView()
        {

        }
        public virtual void setFileName()
        {

        }
        public virtual void setLabelStudyName()
        {

        }
        public virtual void setLabelAANumber()
        {

        }

        public virtual void setLabelAANumberSeite()
        {

        }

        /// <summary>
        /// Sends the text with a terminating NUL, marshaled as an ANSI string. cbData and dwData
        /// both equal the length including that NUL, so "ok" gives 3. When no window has the
        /// caption, a message box is shown instead.
        /// </summary>
        public void SendMessageToA5PC(string msg)
        {
            msg += "\0";
            COPYDATASTRUCT1 copyDataStruct = new COPYDATASTRUCT1
            {
                dwData = new IntPtr(msg.Length),
                cbData = msg.Length,
                lpData = msg
            };
            IntPtr hwnd = FindWindowByCaption(IntPtr.Zero, LpWindowName);
            if (hwnd != IntPtr.Zero)
            {
                SendMessage(hwnd, WM_COPYDATA, IntPtr.Zero, ref copyDataStruct);
            }
            else
            {
                MessageBox.Show("EVVIVAN a6 not found");
            }
        }

        /// <summary>
        /// Lays out the command bytes, then "key=value;" pairs, both in UTF-8. dwData is set to the
        /// command's byte length, which is the offset convention handleReceivedEnv reads. For
        /// example, "EnvironmentSaved;" (17 bytes) with {a=1} gives cbData 21 and dwData 17.
        /// </summary>
        public void SendMessageToA5PC(string msg, Dictionary<string, string> envValues)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> kv in envValues)
                    sb.Append(kv.Key).Append("=").Append(kv.Value).Append(";");
                byte[] envBytes = Encoding.UTF8.GetBytes(sb.ToString());
                byte[] msgBytes = Encoding.UTF8.GetBytes(msg);
                byte[] bytes = new byte[msgBytes.Length + envBytes.Length];
                Array.Copy(msgBytes, 0, bytes, 0, msgBytes.Length);
                Array.Copy(envBytes, 0, bytes, msgBytes.Length, envBytes.Length);
                Console.WriteLine(">>SendMessageToA5PC msg: " + msg + "; env: " + Encoding.UTF8.GetString(envBytes));
                COPYDATASTRUCT copyDataStruct = new COPYDATASTRUCT
                {
                    dwData = new IntPtr(msgBytes.Length),
                    cbData = bytes.Length,
                    lpData = Marshal.AllocHGlobal(bytes.Length)
                }; 
                // The bytes go into unmanaged memory because the structure carries only a pointer.
                // SendMessage blocks until the receiver returns, so the buffer is freed only after
                // the receiver has read it.
                Marshal.Copy(bytes, 0, copyDataStruct.lpData, bytes.Length);
                IntPtr hwnd = FindWindowByCaption(IntPtr.Zero, LpWindowName);
                if (hwnd != IntPtr.Zero)
                {
                    SendMessage(hwnd, WM_COPYDATA, IntPtr.Zero, ref copyDataStruct);
                }
                else
                {
                    MessageBox.Show("EVVIVAN a6 not found");
                }
                Marshal.FreeHGlobal(copyDataStruct.lpData);
            }
            catch(Exception ex)
            {
                // Any failure while building or sending is reported in a message box rather than
                // thrown.
                MessageBox.Show("SendMessageToA5PC failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies a structure into newly allocated unmanaged memory of its marshaled size. The
        /// caller owns the pointer and releases it with IntPtrFree.
        /// </summary>
        public static IntPtr IntPtrAlloc<T>(T param)
        {
            IntPtr retVal = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, retVal, false);
            return retVal;
        }

        /// <summary>
        /// Throws on a zero pointer, then frees the memory and zeroes the caller's variable, so a
        /// second free is caught by that check.
        /// </summary>
        public static void IntPtrFree(ref IntPtr preAllocated)
        {
            if (IntPtr.Zero == preAllocated) throw (new NullReferenceException("Go Home"));
            Marshal.FreeHGlobal(preAllocated);
            preAllocated = IntPtr.Zero;
        }

        /// <summary>
        /// ASCII encoding turns characters outside ASCII into '?'.
        /// </summary>
        private static byte[] StringToByteArray(string str)
        {
            return new ASCIIEncoding().GetBytes(str);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "EvvivanForm";
        }
    }
}

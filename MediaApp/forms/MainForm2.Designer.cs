namespace MediaApp.forms
{
    partial class MainForm2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
            this.btnList = new System.Windows.Forms.Button();
            this.btnAudio = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnFoto = new System.Windows.Forms.Button();
            this.btnVideo = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageFoto = new System.Windows.Forms.TabPage();
            this.panelPhoto = new System.Windows.Forms.Panel();
            this.cameraControl = new Camera_NET.CameraControl();
            this.lblPicturePath = new System.Windows.Forms.LinkLabel();
            this.cBxPhotoResolutions = new System.Windows.Forms.ComboBox();
            this.cBxPhotoCameras = new System.Windows.Forms.ComboBox();
            this.btnDeletePic = new System.Windows.Forms.Button();
            this.btnSnapshot = new System.Windows.Forms.Button();
            this.pbSnapShot = new System.Windows.Forms.PictureBox();
            this.lblNoFoto = new System.Windows.Forms.Label();
            this.tabPageVideo = new System.Windows.Forms.TabPage();
            this.btnVideoRecord = new bravaRen.RoundCheckBox();
            this.lblVideoPath = new System.Windows.Forms.LinkLabel();
            this.ckBxCompress = new System.Windows.Forms.CheckBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.pbFileConversion = new System.Windows.Forms.ProgressBar();
            this.panelVideo = new System.Windows.Forms.Panel();
            this.cBxVideoMicrophones = new System.Windows.Forms.ComboBox();
            this.cBxVideoCameras = new System.Windows.Forms.ComboBox();
            this.lblNoVideo = new System.Windows.Forms.Label();
            this.btnDeleteVideo = new System.Windows.Forms.Button();
            this.tabPageAudio = new System.Windows.Forms.TabPage();
            this.tSMicTest = new JCS.ToggleSwitch();
            this.prBrMic = new System.Windows.Forms.ProgressBar();
            this.cBxAudioMicrophones = new System.Windows.Forms.ComboBox();
            this.lblAudioPath = new System.Windows.Forms.LinkLabel();
            this.trcBar = new System.Windows.Forms.TrackBar();
            this.lblAudioTime = new System.Windows.Forms.Label();
            this.lblNoMicrophone = new System.Windows.Forms.Label();
            this.btnAudioRecord = new bravaRen.RoundCheckBox();
            this.btnAudioPlay = new System.Windows.Forms.CheckBox();
            this.btnDeleteAudio = new System.Windows.Forms.Button();
            this.tabPageList = new System.Windows.Forms.TabPage();
            this.lstBx = new System.Windows.Forms.ListBox();
            this.btnOpenPath = new System.Windows.Forms.Button();
            this.lblSelectedFile = new System.Windows.Forms.Label();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblStudyName = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelWarning = new System.Windows.Forms.ToolStripLabel();
            this.lblNoEventReceveid = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageFoto.SuspendLayout();
            this.panelPhoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSnapShot)).BeginInit();
            this.tabPageVideo.SuspendLayout();
            this.tabPageAudio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trcBar)).BeginInit();
            this.tabPageList.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnList
            // 
            this.btnList.BackColor = System.Drawing.Color.LightGray;
            this.btnList.FlatAppearance.BorderSize = 0;
            this.btnList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnList.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnList.Location = new System.Drawing.Point(678, 2);
            this.btnList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnList.Name = "btnList";
            this.btnList.Size = new System.Drawing.Size(213, 96);
            this.btnList.TabIndex = 3;
            this.btnList.Text = "Liste";
            this.btnList.UseVisualStyleBackColor = false;
            this.btnList.EnabledChanged += new System.EventHandler(this.Button_EnabledChanged);
            this.btnList.Click += new System.EventHandler(this.button_Click);
            this.btnList.Paint += new System.Windows.Forms.PaintEventHandler(this.Button_Paint);
            // 
            // btnAudio
            // 
            this.btnAudio.BackColor = System.Drawing.Color.LightGray;
            this.btnAudio.FlatAppearance.BorderSize = 0;
            this.btnAudio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAudio.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAudio.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnAudio.Location = new System.Drawing.Point(453, 2);
            this.btnAudio.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAudio.Name = "btnAudio";
            this.btnAudio.Size = new System.Drawing.Size(213, 96);
            this.btnAudio.TabIndex = 2;
            this.btnAudio.Text = "Audio";
            this.btnAudio.UseVisualStyleBackColor = false;
            this.btnAudio.EnabledChanged += new System.EventHandler(this.Button_EnabledChanged);
            this.btnAudio.Click += new System.EventHandler(this.button_Click);
            this.btnAudio.Paint += new System.Windows.Forms.PaintEventHandler(this.Button_Paint);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.btnList, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnFoto, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAudio, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnVideo, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(13, 34);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(901, 101);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // btnFoto
            // 
            this.btnFoto.BackColor = System.Drawing.Color.Blue;
            this.btnFoto.FlatAppearance.BorderSize = 0;
            this.btnFoto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFoto.Font = new System.Drawing.Font("Arial", 15.75F);
            this.btnFoto.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnFoto.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnFoto.Location = new System.Drawing.Point(3, 2);
            this.btnFoto.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnFoto.Name = "btnFoto";
            this.btnFoto.Size = new System.Drawing.Size(213, 96);
            this.btnFoto.TabIndex = 0;
            this.btnFoto.Text = "Foto";
            this.btnFoto.UseVisualStyleBackColor = false;
            this.btnFoto.EnabledChanged += new System.EventHandler(this.Button_EnabledChanged);
            this.btnFoto.Click += new System.EventHandler(this.button_Click);
            this.btnFoto.Paint += new System.Windows.Forms.PaintEventHandler(this.Button_Paint);
            // 
            // btnVideo
            // 
            this.btnVideo.BackColor = System.Drawing.Color.LightGray;
            this.btnVideo.FlatAppearance.BorderSize = 0;
            this.btnVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVideo.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVideo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnVideo.Location = new System.Drawing.Point(228, 2);
            this.btnVideo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Size = new System.Drawing.Size(213, 96);
            this.btnVideo.TabIndex = 1;
            this.btnVideo.Text = "Video";
            this.btnVideo.UseVisualStyleBackColor = false;
            this.btnVideo.EnabledChanged += new System.EventHandler(this.Button_EnabledChanged);
            this.btnVideo.Click += new System.EventHandler(this.button_Click);
            this.btnVideo.Paint += new System.Windows.Forms.PaintEventHandler(this.Button_Paint);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageFoto);
            this.tabControl1.Controls.Add(this.tabPageVideo);
            this.tabControl1.Controls.Add(this.tabPageAudio);
            this.tabControl1.Controls.Add(this.tabPageList);
            this.tabControl1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(13, 138);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(892, 436);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageFoto
            // 
            this.tabPageFoto.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageFoto.Controls.Add(this.panelPhoto);
            this.tabPageFoto.Controls.Add(this.lblPicturePath);
            this.tabPageFoto.Controls.Add(this.cBxPhotoResolutions);
            this.tabPageFoto.Controls.Add(this.cBxPhotoCameras);
            this.tabPageFoto.Controls.Add(this.btnDeletePic);
            this.tabPageFoto.Controls.Add(this.btnSnapshot);
            this.tabPageFoto.Controls.Add(this.pbSnapShot);
            this.tabPageFoto.Controls.Add(this.lblNoFoto);
            this.tabPageFoto.Location = new System.Drawing.Point(4, 25);
            this.tabPageFoto.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPageFoto.Name = "tabPageFoto";
            this.tabPageFoto.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPageFoto.Size = new System.Drawing.Size(884, 407);
            this.tabPageFoto.TabIndex = 2;
            this.tabPageFoto.Leave += new System.EventHandler(this.tabPageFoto_Leave);
            // 
            // panelPhoto
            // 
            this.panelPhoto.Controls.Add(this.cameraControl);
            this.panelPhoto.Location = new System.Drawing.Point(5, 0);
            this.panelPhoto.Margin = new System.Windows.Forms.Padding(0);
            this.panelPhoto.Name = "panelPhoto";
            this.panelPhoto.Size = new System.Drawing.Size(439, 332);
            this.panelPhoto.TabIndex = 43;
            // 
            // cameraControl
            // 
            this.cameraControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cameraControl.DirectShowLogFilepath = "";
            this.cameraControl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cameraControl.Location = new System.Drawing.Point(3, 0);
            this.cameraControl.Margin = new System.Windows.Forms.Padding(0);
            this.cameraControl.MinimumSize = new System.Drawing.Size(4, 4);
            this.cameraControl.Name = "cameraControl";
            this.cameraControl.Size = new System.Drawing.Size(437, 331);
            this.cameraControl.TabIndex = 0;
            this.cameraControl.Load += new System.EventHandler(this.cameraControl_Load);
            // 
            // lblPicturePath
            // 
            this.lblPicturePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPicturePath.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPicturePath.Location = new System.Drawing.Point(8, 357);
            this.lblPicturePath.Name = "lblPicturePath";
            this.lblPicturePath.Size = new System.Drawing.Size(813, 27);
            this.lblPicturePath.TabIndex = 5;
            this.lblPicturePath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPicturePath_LinkClicked);
            // 
            // cBxPhotoResolutions
            // 
            this.cBxPhotoResolutions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBxPhotoResolutions.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBxPhotoResolutions.FormattingEnabled = true;
            this.cBxPhotoResolutions.Location = new System.Drawing.Point(457, 39);
            this.cBxPhotoResolutions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cBxPhotoResolutions.Name = "cBxPhotoResolutions";
            this.cBxPhotoResolutions.Size = new System.Drawing.Size(423, 24);
            this.cBxPhotoResolutions.TabIndex = 1;
            this.cBxPhotoResolutions.SelectedIndexChanged += new System.EventHandler(this.cBxPhotoResolutions_SelectedIndexChanged);
            // 
            // cBxPhotoCameras
            // 
            this.cBxPhotoCameras.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBxPhotoCameras.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBxPhotoCameras.FormattingEnabled = true;
            this.cBxPhotoCameras.Location = new System.Drawing.Point(457, 0);
            this.cBxPhotoCameras.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cBxPhotoCameras.Name = "cBxPhotoCameras";
            this.cBxPhotoCameras.Size = new System.Drawing.Size(423, 24);
            this.cBxPhotoCameras.TabIndex = 0;
            this.cBxPhotoCameras.SelectedIndexChanged += new System.EventHandler(this.cBxPhotoCameras_SelectedIndexChanged);
            // 
            // btnDeletePic
            // 
            this.btnDeletePic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeletePic.Image = global::MediaApp.Properties.Resources.garbage_delete_32;
            this.btnDeletePic.Location = new System.Drawing.Point(827, 347);
            this.btnDeletePic.Margin = new System.Windows.Forms.Padding(0);
            this.btnDeletePic.Name = "btnDeletePic";
            this.btnDeletePic.Size = new System.Drawing.Size(47, 43);
            this.btnDeletePic.TabIndex = 4;
            this.btnDeletePic.UseVisualStyleBackColor = true;
            this.btnDeletePic.Click += new System.EventHandler(this.btnDeletePic_Click);
            // 
            // btnSnapshot
            // 
            this.btnSnapshot.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnSnapshot.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSnapshot.Image = global::MediaApp.Properties.Resources.shutter_64;
            this.btnSnapshot.Location = new System.Drawing.Point(456, 143);
            this.btnSnapshot.Margin = new System.Windows.Forms.Padding(0);
            this.btnSnapshot.Name = "btnSnapshot";
            this.btnSnapshot.Size = new System.Drawing.Size(96, 89);
            this.btnSnapshot.TabIndex = 2;
            this.btnSnapshot.UseVisualStyleBackColor = false;
            this.btnSnapshot.Click += new System.EventHandler(this.btnSnapshot_Click);
            // 
            // pbSnapShot
            // 
            this.pbSnapShot.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbSnapShot.Location = new System.Drawing.Point(563, 85);
            this.pbSnapShot.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pbSnapShot.Name = "pbSnapShot";
            this.pbSnapShot.Size = new System.Drawing.Size(321, 212);
            this.pbSnapShot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSnapShot.TabIndex = 38;
            this.pbSnapShot.TabStop = false;
            // 
            // lblNoFoto
            // 
            this.lblNoFoto.Font = new System.Drawing.Font("Arial", 30F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoFoto.ForeColor = System.Drawing.Color.Red;
            this.lblNoFoto.Location = new System.Drawing.Point(-19, -33);
            this.lblNoFoto.Margin = new System.Windows.Forms.Padding(0);
            this.lblNoFoto.Name = "lblNoFoto";
            this.lblNoFoto.Size = new System.Drawing.Size(904, 421);
            this.lblNoFoto.TabIndex = 3;
            this.lblNoFoto.Text = "Keine Kamera";
            this.lblNoFoto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoFoto.Visible = false;
            this.lblNoFoto.Click += new System.EventHandler(this.lblNoFoto_Click);
            // 
            // tabPageVideo
            // 
            this.tabPageVideo.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageVideo.Controls.Add(this.btnVideoRecord);
            this.tabPageVideo.Controls.Add(this.lblVideoPath);
            this.tabPageVideo.Controls.Add(this.ckBxCompress);
            this.tabPageVideo.Controls.Add(this.lblTime);
            this.tabPageVideo.Controls.Add(this.pbFileConversion);
            this.tabPageVideo.Controls.Add(this.panelVideo);
            this.tabPageVideo.Controls.Add(this.cBxVideoMicrophones);
            this.tabPageVideo.Controls.Add(this.cBxVideoCameras);
            this.tabPageVideo.Controls.Add(this.lblNoVideo);
            this.tabPageVideo.Controls.Add(this.btnDeleteVideo);
            this.tabPageVideo.Location = new System.Drawing.Point(4, 25);
            this.tabPageVideo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPageVideo.Name = "tabPageVideo";
            this.tabPageVideo.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPageVideo.Size = new System.Drawing.Size(884, 407);
            this.tabPageVideo.TabIndex = 1;
            this.tabPageVideo.Leave += new System.EventHandler(this.tabPageVideo_Leave);
            // 
            // btnVideoRecord
            // 
            this.btnVideoRecord.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnVideoRecord.BackColor = System.Drawing.SystemColors.Control;
            this.btnVideoRecord.FlatAppearance.BorderSize = 0;
            this.btnVideoRecord.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnVideoRecord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVideoRecord.Image = global::MediaApp.Properties.Resources.media_record_64;
            this.btnVideoRecord.Location = new System.Drawing.Point(456, 143);
            this.btnVideoRecord.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnVideoRecord.Name = "btnVideoRecord";
            this.btnVideoRecord.Size = new System.Drawing.Size(96, 89);
            this.btnVideoRecord.TabIndex = 4;
            this.btnVideoRecord.UseVisualStyleBackColor = false;
            this.btnVideoRecord.CheckedChanged += new System.EventHandler(this.btnVideoRecord_CheckedChanged_1);
            this.btnVideoRecord.Click += new System.EventHandler(this.btnVideoRecord_Click);
            // 
            // lblVideoPath
            // 
            this.lblVideoPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblVideoPath.Location = new System.Drawing.Point(8, 357);
            this.lblVideoPath.Margin = new System.Windows.Forms.Padding(0);
            this.lblVideoPath.Name = "lblVideoPath";
            this.lblVideoPath.Size = new System.Drawing.Size(813, 27);
            this.lblVideoPath.TabIndex = 8;
            this.lblVideoPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblVideoPath_LinkClicked);
            // 
            // ckBxCompress
            // 
            this.ckBxCompress.AutoSize = true;
            this.ckBxCompress.Checked = true;
            this.ckBxCompress.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckBxCompress.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckBxCompress.Location = new System.Drawing.Point(459, 266);
            this.ckBxCompress.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ckBxCompress.Name = "ckBxCompress";
            this.ckBxCompress.Size = new System.Drawing.Size(154, 20);
            this.ckBxCompress.TabIndex = 6;
            this.ckBxCompress.Text = "Video komprimieren";
            this.ckBxCompress.UseVisualStyleBackColor = true;
            this.ckBxCompress.CheckedChanged += new System.EventHandler(this.ckBxCompress_CheckedChanged);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new System.Drawing.Font("Arial", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.Location = new System.Drawing.Point(636, 160);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(145, 55);
            this.lblTime.TabIndex = 5;
            this.lblTime.Text = "00:00";
            // 
            // pbFileConversion
            // 
            this.pbFileConversion.Location = new System.Drawing.Point(7, 325);
            this.pbFileConversion.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pbFileConversion.Name = "pbFileConversion";
            this.pbFileConversion.Size = new System.Drawing.Size(439, 16);
            this.pbFileConversion.TabIndex = 1;
            this.pbFileConversion.Visible = false;
            // 
            // panelVideo
            // 
            this.panelVideo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelVideo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelVideo.Location = new System.Drawing.Point(5, 0);
            this.panelVideo.Margin = new System.Windows.Forms.Padding(0);
            this.panelVideo.Name = "panelVideo";
            this.panelVideo.Size = new System.Drawing.Size(437, 313);
            this.panelVideo.TabIndex = 0;
            // 
            // cBxVideoMicrophones
            // 
            this.cBxVideoMicrophones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBxVideoMicrophones.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBxVideoMicrophones.FormattingEnabled = true;
            this.cBxVideoMicrophones.Location = new System.Drawing.Point(456, 39);
            this.cBxVideoMicrophones.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cBxVideoMicrophones.Name = "cBxVideoMicrophones";
            this.cBxVideoMicrophones.Size = new System.Drawing.Size(424, 24);
            this.cBxVideoMicrophones.TabIndex = 3;
            this.cBxVideoMicrophones.SelectedIndexChanged += new System.EventHandler(this.cBxVideoMicrophones_SelectedIndexChanged);
            // 
            // cBxVideoCameras
            // 
            this.cBxVideoCameras.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBxVideoCameras.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBxVideoCameras.FormattingEnabled = true;
            this.cBxVideoCameras.Location = new System.Drawing.Point(456, 0);
            this.cBxVideoCameras.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cBxVideoCameras.Name = "cBxVideoCameras";
            this.cBxVideoCameras.Size = new System.Drawing.Size(424, 24);
            this.cBxVideoCameras.TabIndex = 2;
            this.cBxVideoCameras.SelectedIndexChanged += new System.EventHandler(this.cBxVideoCameras_SelectedIndexChanged);
            // 
            // lblNoVideo
            // 
            this.lblNoVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblNoVideo.Font = new System.Drawing.Font("Arial", 30F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoVideo.ForeColor = System.Drawing.Color.Red;
            this.lblNoVideo.Location = new System.Drawing.Point(-17, -33);
            this.lblNoVideo.Margin = new System.Windows.Forms.Padding(0);
            this.lblNoVideo.Name = "lblNoVideo";
            this.lblNoVideo.Size = new System.Drawing.Size(901, 421);
            this.lblNoVideo.TabIndex = 53;
            this.lblNoVideo.Text = "Keine Kamera";
            this.lblNoVideo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoVideo.Visible = false;
            // 
            // btnDeleteVideo
            // 
            this.btnDeleteVideo.Image = global::MediaApp.Properties.Resources.garbage_delete_32;
            this.btnDeleteVideo.Location = new System.Drawing.Point(827, 347);
            this.btnDeleteVideo.Margin = new System.Windows.Forms.Padding(0);
            this.btnDeleteVideo.Name = "btnDeleteVideo";
            this.btnDeleteVideo.Size = new System.Drawing.Size(47, 43);
            this.btnDeleteVideo.TabIndex = 7;
            this.btnDeleteVideo.UseVisualStyleBackColor = true;
            this.btnDeleteVideo.Click += new System.EventHandler(this.btnDeleteVideo_Click);
            // 
            // tabPageAudio
            // 
            this.tabPageAudio.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAudio.Controls.Add(this.tSMicTest);
            this.tabPageAudio.Controls.Add(this.prBrMic);
            this.tabPageAudio.Controls.Add(this.cBxAudioMicrophones);
            this.tabPageAudio.Controls.Add(this.lblAudioPath);
            this.tabPageAudio.Controls.Add(this.trcBar);
            this.tabPageAudio.Controls.Add(this.lblAudioTime);
            this.tabPageAudio.Controls.Add(this.lblNoMicrophone);
            this.tabPageAudio.Controls.Add(this.btnAudioRecord);
            this.tabPageAudio.Controls.Add(this.btnAudioPlay);
            this.tabPageAudio.Controls.Add(this.btnDeleteAudio);
            this.tabPageAudio.Location = new System.Drawing.Point(4, 25);
            this.tabPageAudio.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPageAudio.Name = "tabPageAudio";
            this.tabPageAudio.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPageAudio.Size = new System.Drawing.Size(884, 407);
            this.tabPageAudio.TabIndex = 3;
            this.tabPageAudio.Leave += new System.EventHandler(this.tabPageAudio_Leave);
            // 
            // tSMicTest
            // 
            this.tSMicTest.Location = new System.Drawing.Point(20, 175);
            this.tSMicTest.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tSMicTest.Name = "tSMicTest";
            this.tSMicTest.OffFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tSMicTest.OnFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tSMicTest.Size = new System.Drawing.Size(67, 26);
            this.tSMicTest.Style = JCS.ToggleSwitch.ToggleSwitchStyle.OSX;
            this.tSMicTest.TabIndex = 0;
            this.tSMicTest.CheckedChanged += new JCS.ToggleSwitch.CheckedChangedDelegate(this.tSMicTest_CheckedChanged);
            // 
            // prBrMic
            // 
            this.prBrMic.Location = new System.Drawing.Point(112, 175);
            this.prBrMic.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.prBrMic.Name = "prBrMic";
            this.prBrMic.Size = new System.Drawing.Size(332, 26);
            this.prBrMic.TabIndex = 1;
            this.prBrMic.Visible = false;
            // 
            // cBxAudioMicrophones
            // 
            this.cBxAudioMicrophones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBxAudioMicrophones.FormattingEnabled = true;
            this.cBxAudioMicrophones.Location = new System.Drawing.Point(456, 0);
            this.cBxAudioMicrophones.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cBxAudioMicrophones.Name = "cBxAudioMicrophones";
            this.cBxAudioMicrophones.Size = new System.Drawing.Size(421, 24);
            this.cBxAudioMicrophones.TabIndex = 2;
            this.cBxAudioMicrophones.SelectedIndexChanged += new System.EventHandler(this.cBxAudioMicrophones_SelectedIndexChanged);
            // 
            // lblAudioPath
            // 
            this.lblAudioPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAudioPath.Location = new System.Drawing.Point(8, 357);
            this.lblAudioPath.Name = "lblAudioPath";
            this.lblAudioPath.Size = new System.Drawing.Size(813, 27);
            this.lblAudioPath.TabIndex = 8;
            this.lblAudioPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAudioPath_LinkClicked);
            // 
            // trcBar
            // 
            this.trcBar.Enabled = false;
            this.trcBar.Location = new System.Drawing.Point(456, 252);
            this.trcBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.trcBar.Name = "trcBar";
            this.trcBar.Size = new System.Drawing.Size(440, 56);
            this.trcBar.TabIndex = 6;
            this.trcBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trcBar.Visible = false;
            // 
            // lblAudioTime
            // 
            this.lblAudioTime.AutoSize = true;
            this.lblAudioTime.Font = new System.Drawing.Font("Arial", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAudioTime.Location = new System.Drawing.Point(591, 160);
            this.lblAudioTime.Name = "lblAudioTime";
            this.lblAudioTime.Size = new System.Drawing.Size(145, 55);
            this.lblAudioTime.TabIndex = 4;
            this.lblAudioTime.Text = "00:00";
            this.lblAudioTime.Click += new System.EventHandler(this.lblAudioTime_Click);
            // 
            // lblNoMicrophone
            // 
            this.lblNoMicrophone.Font = new System.Drawing.Font("Arial", 30F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoMicrophone.ForeColor = System.Drawing.Color.Red;
            this.lblNoMicrophone.Location = new System.Drawing.Point(0, -26);
            this.lblNoMicrophone.Margin = new System.Windows.Forms.Padding(0);
            this.lblNoMicrophone.Name = "lblNoMicrophone";
            this.lblNoMicrophone.Size = new System.Drawing.Size(901, 421);
            this.lblNoMicrophone.TabIndex = 55;
            this.lblNoMicrophone.Text = "Kein Mikrofon";
            this.lblNoMicrophone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoMicrophone.Visible = false;
            // 
            // btnAudioRecord
            // 
            this.btnAudioRecord.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnAudioRecord.BackColor = System.Drawing.Color.Transparent;
            this.btnAudioRecord.FlatAppearance.BorderSize = 0;
            this.btnAudioRecord.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAudioRecord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAudioRecord.Image = global::MediaApp.Properties.Resources.record_64;
            this.btnAudioRecord.Location = new System.Drawing.Point(456, 143);
            this.btnAudioRecord.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAudioRecord.Name = "btnAudioRecord";
            this.btnAudioRecord.Size = new System.Drawing.Size(96, 89);
            this.btnAudioRecord.TabIndex = 3;
            this.btnAudioRecord.UseVisualStyleBackColor = false;
            this.btnAudioRecord.CheckedChanged += new System.EventHandler(this.btnAudioRecord_CheckedChanged);
            this.btnAudioRecord.Click += new System.EventHandler(this.btnAudioRecord_Click);
            // 
            // btnAudioPlay
            // 
            this.btnAudioPlay.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnAudioPlay.BackColor = System.Drawing.SystemColors.Control;
            this.btnAudioPlay.FlatAppearance.BorderSize = 0;
            this.btnAudioPlay.Image = global::MediaApp.Properties.Resources.media_play_48;
            this.btnAudioPlay.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAudioPlay.Location = new System.Drawing.Point(787, 162);
            this.btnAudioPlay.Margin = new System.Windows.Forms.Padding(0);
            this.btnAudioPlay.Name = "btnAudioPlay";
            this.btnAudioPlay.Size = new System.Drawing.Size(56, 56);
            this.btnAudioPlay.TabIndex = 5;
            this.btnAudioPlay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnAudioPlay.UseVisualStyleBackColor = false;
            this.btnAudioPlay.CheckedChanged += new System.EventHandler(this.btnPlay_CheckedChanged);
            // 
            // btnDeleteAudio
            // 
            this.btnDeleteAudio.Image = global::MediaApp.Properties.Resources.garbage_delete_32;
            this.btnDeleteAudio.Location = new System.Drawing.Point(827, 347);
            this.btnDeleteAudio.Margin = new System.Windows.Forms.Padding(0);
            this.btnDeleteAudio.Name = "btnDeleteAudio";
            this.btnDeleteAudio.Size = new System.Drawing.Size(47, 43);
            this.btnDeleteAudio.TabIndex = 7;
            this.btnDeleteAudio.UseVisualStyleBackColor = true;
            this.btnDeleteAudio.Click += new System.EventHandler(this.btnDeleteAudio_Click);
            // 
            // tabPageList
            // 
            this.tabPageList.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageList.Controls.Add(this.lstBx);
            this.tabPageList.Controls.Add(this.btnOpenPath);
            this.tabPageList.Controls.Add(this.lblSelectedFile);
            this.tabPageList.Controls.Add(this.btnOpenFile);
            this.tabPageList.Controls.Add(this.btnDelete);
            this.tabPageList.Location = new System.Drawing.Point(4, 25);
            this.tabPageList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPageList.Name = "tabPageList";
            this.tabPageList.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPageList.Size = new System.Drawing.Size(884, 407);
            this.tabPageList.TabIndex = 4;
            this.tabPageList.Click += new System.EventHandler(this.tabPageList_Click);
            // 
            // lstBx
            // 
            this.lstBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstBx.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBx.FormattingEnabled = true;
            this.lstBx.ItemHeight = 23;
            this.lstBx.Location = new System.Drawing.Point(5, -2);
            this.lstBx.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lstBx.Name = "lstBx";
            this.lstBx.Size = new System.Drawing.Size(873, 253);
            this.lstBx.TabIndex = 0;
            this.lstBx.SelectedIndexChanged += new System.EventHandler(this.lstBx_SelectedIndexChanged);
            this.lstBx.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstBx_MouseDoubleClick);
            // 
            // btnOpenPath
            // 
            this.btnOpenPath.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenPath.Location = new System.Drawing.Point(127, 281);
            this.btnOpenPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOpenPath.Name = "btnOpenPath";
            this.btnOpenPath.Size = new System.Drawing.Size(147, 43);
            this.btnOpenPath.TabIndex = 2;
            this.btnOpenPath.Text = "Verzeichnis öffnen";
            this.btnOpenPath.UseVisualStyleBackColor = true;
            this.btnOpenPath.Click += new System.EventHandler(this.btnOpenFileOrPath_Click);
            // 
            // lblSelectedFile
            // 
            this.lblSelectedFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSelectedFile.Location = new System.Drawing.Point(8, 357);
            this.lblSelectedFile.Margin = new System.Windows.Forms.Padding(0);
            this.lblSelectedFile.Name = "lblSelectedFile";
            this.lblSelectedFile.Size = new System.Drawing.Size(813, 27);
            this.lblSelectedFile.TabIndex = 4;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenFile.Location = new System.Drawing.Point(9, 281);
            this.btnOpenFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(112, 43);
            this.btnOpenFile.TabIndex = 1;
            this.btnOpenFile.Text = "Öffnen";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFileOrPath_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::MediaApp.Properties.Resources.garbage_delete_32;
            this.btnDelete.Location = new System.Drawing.Point(827, 347);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDelete.Size = new System.Drawing.Size(47, 43);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblStudyName
            // 
            this.lblStudyName.AutoSize = true;
            this.lblStudyName.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblStudyName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStudyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStudyName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblStudyName.Location = new System.Drawing.Point(372, 0);
            this.lblStudyName.Name = "lblStudyName";
            this.lblStudyName.Size = new System.Drawing.Size(134, 32);
            this.lblStudyName.TabIndex = 5;
            this.lblStudyName.Text = "StudienName";
            this.lblStudyName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStudyName.UseCompatibleTextRendering = true;
            this.lblStudyName.Click += new System.EventHandler(this.lblStudyName_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lblStudyName);
            this.panel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(16, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(889, 30);
            this.panel1.TabIndex = 7;
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Yellow;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelWarning});
            this.toolStrip1.Location = new System.Drawing.Point(0, 548);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(931, 25);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // toolStripLabelWarning
            // 
            this.toolStripLabelWarning.Name = "toolStripLabelWarning";
            this.toolStripLabelWarning.Size = new System.Drawing.Size(427, 22);
            this.toolStripLabelWarning.Text = "ACHTUNG! Neue HW entdeckt. App muss neu gestartet werden";
            // 
            // lblNoEventReceveid
            // 
            this.lblNoEventReceveid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNoEventReceveid.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoEventReceveid.ForeColor = System.Drawing.Color.Red;
            this.lblNoEventReceveid.Location = new System.Drawing.Point(0, 0);
            this.lblNoEventReceveid.Name = "lblNoEventReceveid";
            this.lblNoEventReceveid.Size = new System.Drawing.Size(931, 574);
            this.lblNoEventReceveid.TabIndex = 55;
            this.lblNoEventReceveid.Text = "Datensynchronisation fehlgeschlagen. ";
            this.lblNoEventReceveid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoEventReceveid.Visible = false;
            // 
            // MainForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(931, 574);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.lblNoEventReceveid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "MainForm2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EVVIVAN a6 Windows Media App";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm2_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm2_FormClosed);
            this.Load += new System.EventHandler(this.MainForm2_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageFoto.ResumeLayout(false);
            this.panelPhoto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSnapShot)).EndInit();
            this.tabPageVideo.ResumeLayout(false);
            this.tabPageVideo.PerformLayout();
            this.tabPageAudio.ResumeLayout(false);
            this.tabPageAudio.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trcBar)).EndInit();
            this.tabPageList.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnFoto;
        private System.Windows.Forms.Button btnList;
        private System.Windows.Forms.Button btnAudio;
        private System.Windows.Forms.Button btnVideo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageFoto;
        private System.Windows.Forms.Panel panelPhoto;
        private Camera_NET.CameraControl cameraControl;
        private System.Windows.Forms.LinkLabel lblPicturePath;
        private System.Windows.Forms.ComboBox cBxPhotoResolutions;
        private System.Windows.Forms.ComboBox cBxPhotoCameras;
        private System.Windows.Forms.Button btnDeletePic;
        private System.Windows.Forms.PictureBox pbSnapShot;
        private System.Windows.Forms.Label lblNoFoto;
        private System.Windows.Forms.TabPage tabPageVideo;
        private bravaRen.RoundCheckBox btnVideoRecord;
        private System.Windows.Forms.LinkLabel lblVideoPath;
        private System.Windows.Forms.CheckBox ckBxCompress;
        private System.Windows.Forms.Button btnDeleteVideo;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.ProgressBar pbFileConversion;
        private System.Windows.Forms.Panel panelVideo;
        private System.Windows.Forms.ComboBox cBxVideoMicrophones;
        private System.Windows.Forms.ComboBox cBxVideoCameras;
        private System.Windows.Forms.Label lblNoVideo;
        private System.Windows.Forms.TabPage tabPageAudio;
        private JCS.ToggleSwitch tSMicTest;
        private System.Windows.Forms.ProgressBar prBrMic;
        private bravaRen.RoundCheckBox btnAudioRecord;
        private System.Windows.Forms.ComboBox cBxAudioMicrophones;
        private System.Windows.Forms.LinkLabel lblAudioPath;
        private System.Windows.Forms.TrackBar trcBar;
        private System.Windows.Forms.Button btnDeleteAudio;
        private System.Windows.Forms.Label lblAudioTime;
        private System.Windows.Forms.Label lblNoMicrophone;
        private System.Windows.Forms.TabPage tabPageList;
        private System.Windows.Forms.Label lblSelectedFile;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.ListBox lstBx;
        private System.Windows.Forms.Label lblStudyName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelWarning;
        private System.Windows.Forms.Label lblNoEventReceveid;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnOpenPath;
        private System.Windows.Forms.Button btnSnapshot;
        private System.Windows.Forms.CheckBox btnAudioPlay;
    }
}

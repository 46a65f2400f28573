using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORVAVAN.Data;
using NORVAVAN.DCCamera;
using NORVAVAN.IRVision;
using NORVAVAN.Palette;
using NORVAVAN.Windows.Controls;
using NORVAVAN.WLIR_IR.Properties;

namespace NORVAVAN.WLIR_IR
{
    partial class NORVAVANMainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the timer and the three context menus. The cameras, threads and
            // tasks are released in NORVAVANMainForm_FormClosing instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 主工具栏。
        /// </summary>
        private ToolStrip tsMain;

        /// <summary>
        /// 连接红外摄像头菜单。
        /// </summary>
        private ToolStripButton tsbIRCamera;

        /// <summary>
        /// 连接可见光摄像头菜单。
        /// </summary>
        private ToolStripButton tsbDCCamera;

        private ToolStripSeparator tssSeparator1;

        /// <summary>
        /// 调色板菜单。
        /// </summary>
        private ToolStripDropDownButton tsddbPalette;


        /// <summary>
        /// Container for both picture boxes. It is moved into the full-screen form and back, and
        /// its SizeChanged re-lays out the boxes.
        /// </summary>
        private Panel pView;

        private PictureBox pbIRCamera;

        private PictureBox pbDCCamera;

        /// <summary>
        /// The threshold in the display unit; its ValueChanged feeds AlarmTemperature.
        /// </summary>
        private NumericUpDown nudAlarmTemperature;

        private Label lblAlarmTemperatureUnit;

        private Label lblAlarmTemperature;

        /// <summary>
        /// 参数窗体菜单。
        /// </summary>
        private ToolStripButton tsbParam;

        private ToolStripButton tsbIR_DC;

        private ToolStripButton tsbIR;

        private ToolStripButton tsbDC;

        private ToolStripSeparator tssSeparator2;

        private ToolStripSeparator tssSeparator4;

        private ToolStripButton tsbSystemConfig;

        private Label lblAlarm;

        private Label lblAccumulate;

        /// <summary>
        /// These two labels are parsed as integers when the template is saved.
        /// </summary>
        private Label lblAlarmNum;

        private Label lblAccumulateNum;

        private Panel pAlarm_Threshold;

        private Label lblAlarm_Threshold;

        private ToolStripSeparator tssSeparator5;

        private ToolStripDropDownButton tsbHelp;

        private ToolStripMenuItem tsmiAbout;

        private ToolStripMenuItem dataMigrationToolStripMenuItem;

        private ToolStripButton tsbMatch;

        private ToolStripMenuItem tsmiDistance2;

        private ToolStripMenuItem tsmiDistance2_5;

        private ToolStripMenuItem tsmiDistance3;

        private ToolStripMenuItem tsmiDistanceCustom;

        private ContextMenuStrip cmsPreviewFolder;

        private ToolStripMenuItem tsmiOpenPreviewFolder;

        private ContextMenuStrip cmsReminderFolder;

        private ToolStripMenuItem tsmiOpenReminderFolder;

        /// <summary>
        /// Added to the form first, so it sits above the other panels when shown.
        /// </summary>
        private Panel pSampleComplete;

        private Label lblSampleComplete;

        private Button btnSampleComplete;

        private ToolStripMenuItem tsmiRemoveReminder;

        private ToolStripMenuItem tsmiRemovePreview;

        private ContextMenuStrip cmsIRCamera;

        private ToolStripMenuItem tsmiIRFullScreen;
        private ToolStripMenuItem tsmIRQuitFullScreen;

        private ToolStripMenuItem tsmiDCFullScreen;
        private ToolStripMenuItem tsmiDCQuitFullScreen;

        #region Windows Form Designer generated code

        private ToolStripSplitButton tssbSelectedMatch;
        private Panel pTop;
        private Label lblApplicationTitle;
        private PictureBox pbApplication;
        private PictureBox pbClose;
        private PictureBox pbResetCount;
        private PictureBox pbAlarm;
        /// <summary>
        /// Enabled at Load and disabled in FormClosing.
        /// </summary>
        private Timer tStatics;
        private ToolStripButton tsbSearch;
        private PictureBox pbMax;
        private PictureBox pbMin;
        private ToolStripButton tsddbFocus;
        private ToolStripButton tsbConcise;
        private ToolStripButton tsbScaleMode;
        private Panel panel1;
        private Panel pPreview;
        private Panel pRight;
        private Panel pRightTitle;
        /// <summary>
        /// The thumbnail capacity is derived from these panels' sizes at Load.
        /// </summary>
        private FlowLayoutPanel flpPreview;
        private FlowLayoutPanel flpReminder;
        private Label lblReminderTitle;
        private Panel pStatics;
        private Panel pStatistics;
        private Label lbQR;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NORVAVANMainForm));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbIRCamera = new System.Windows.Forms.ToolStripButton();
            this.tsbDCCamera = new System.Windows.Forms.ToolStripButton();
            this.tssSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMatch = new System.Windows.Forms.ToolStripButton();
            this.tssbSelectedMatch = new System.Windows.Forms.ToolStripSplitButton();
            this.tssSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbFocus = new System.Windows.Forms.ToolStripButton();
            this.tsddbPalette = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbScaleMode = new System.Windows.Forms.ToolStripButton();
            this.tsbParam = new System.Windows.Forms.ToolStripButton();
            this.tssSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbIR_DC = new System.Windows.Forms.ToolStripButton();
            this.tsbIR = new System.Windows.Forms.ToolStripButton();
            this.tsbDC = new System.Windows.Forms.ToolStripButton();
            this.tssSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbSystemConfig = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbConcise = new System.Windows.Forms.ToolStripButton();
            this.tsmiDistance2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDistance2_5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDistance3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDistanceCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.pView = new System.Windows.Forms.Panel();
            this.cmsIRCamera = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiIRFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmIRQuitFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.pbIRCamera = new System.Windows.Forms.PictureBox();
            this.pbDCCamera = new System.Windows.Forms.PictureBox();
            this.tsmiDCFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDCQuitFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.pSampleComplete = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSampleComplete = new System.Windows.Forms.Label();
            this.btnSampleComplete = new System.Windows.Forms.Button();
            this.pStatistics = new System.Windows.Forms.Panel();
            this.pbResetCount = new System.Windows.Forms.PictureBox();
            this.lblAccumulate = new System.Windows.Forms.Label();
            this.lblAccumulateNum = new System.Windows.Forms.Label();
            this.lblAlarm = new System.Windows.Forms.Label();
            this.lblAlarmNum = new System.Windows.Forms.Label();
            this.pAlarm_Threshold = new System.Windows.Forms.Panel();
            this.lblAlarm_Threshold = new System.Windows.Forms.Label();
            this.nudAlarmTemperature = new System.Windows.Forms.NumericUpDown();
            this.lblAlarmTemperature = new System.Windows.Forms.Label();
            this.lblAlarmTemperatureUnit = new System.Windows.Forms.Label();
            this.pStatics = new System.Windows.Forms.Panel();
            this.lbQR = new System.Windows.Forms.Label();
            this.pRight = new System.Windows.Forms.Panel();
            this.flpReminder = new System.Windows.Forms.FlowLayoutPanel();
            this.cmsReminderFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiOpenReminderFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRemoveReminder = new System.Windows.Forms.ToolStripMenuItem();
            this.pRightTitle = new System.Windows.Forms.Panel();
            this.pbAlarm = new System.Windows.Forms.PictureBox();
            this.lblReminderTitle = new System.Windows.Forms.Label();
            this.pPreview = new System.Windows.Forms.Panel();
            this.flpPreview = new System.Windows.Forms.FlowLayoutPanel();
            this.cmsPreviewFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiOpenPreviewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRemovePreview = new System.Windows.Forms.ToolStripMenuItem();
            this.pTop = new System.Windows.Forms.Panel();
            this.pbMin = new System.Windows.Forms.PictureBox();
            this.pbMax = new System.Windows.Forms.PictureBox();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.lblApplicationTitle = new System.Windows.Forms.Label();
            this.pbApplication = new System.Windows.Forms.PictureBox();
            this.tStatics = new System.Windows.Forms.Timer(this.components);
            this.dataMigrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMain.SuspendLayout();
            this.pView.SuspendLayout();
            this.cmsIRCamera.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbIRCamera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDCCamera)).BeginInit();
            this.pSampleComplete.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbResetCount)).BeginInit();
            this.pAlarm_Threshold.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAlarmTemperature)).BeginInit();
            this.pStatics.SuspendLayout();
            this.pRight.SuspendLayout();
            this.cmsReminderFolder.SuspendLayout();
            this.pRightTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAlarm)).BeginInit();
            this.pPreview.SuspendLayout();
            this.cmsPreviewFolder.SuspendLayout();
            this.pTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbApplication)).BeginInit();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbIRCamera,
            this.tsbDCCamera,
            this.tssSeparator1,
            this.tsbMatch,
            this.tssbSelectedMatch,
            this.tssSeparator2,
            this.tsddbFocus,
            this.tsddbPalette,
            this.tsbScaleMode,
            this.tsbParam,
            this.tssSeparator4,
            this.tsbIR_DC,
            this.tsbIR,
            this.tsbDC,
            this.tssSeparator5,
            this.tsbSearch,
            this.tsbSystemConfig,
            this.tsbHelp,
            this.tsbConcise});
            this.tsMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tsMain.Name = "tsMain";
            // 
            // tsbIRCamera
            // 
            resources.ApplyResources(this.tsbIRCamera, "tsbIRCamera");
            this.tsbIRCamera.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbIRCamera.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.IROff;
            this.tsbIRCamera.Name = "tsbIRCamera";
            this.tsbIRCamera.Click += new System.EventHandler(this.tsbIRCamera_Click);
            // 
            // tsbDCCamera
            // 
            resources.ApplyResources(this.tsbDCCamera, "tsbDCCamera");
            this.tsbDCCamera.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbDCCamera.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.DCOff;
            this.tsbDCCamera.Name = "tsbDCCamera";
            this.tsbDCCamera.Click += new System.EventHandler(this.tsbIPCamera_Click);
            // 
            // tssSeparator1
            // 
            this.tssSeparator1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.tssSeparator1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.tssSeparator1.Name = "tssSeparator1";
            resources.ApplyResources(this.tssSeparator1, "tssSeparator1");
            // 
            // tsbMatch
            // 
            resources.ApplyResources(this.tsbMatch, "tsbMatch");
            this.tsbMatch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbMatch.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Match;
            this.tsbMatch.Name = "tsbMatch";
            this.tsbMatch.Click += new System.EventHandler(this.tsbMatch_Click);
            // 
            // tssbSelectedMatch
            // 
            this.tssbSelectedMatch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            resources.ApplyResources(this.tssbSelectedMatch, "tssbSelectedMatch");
            this.tssbSelectedMatch.Name = "tssbSelectedMatch";
            // 
            // tssSeparator2
            // 
            this.tssSeparator2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.tssSeparator2.Name = "tssSeparator2";
            resources.ApplyResources(this.tssSeparator2, "tssSeparator2");
            // 
            // tsddbFocus
            // 
            this.tsddbFocus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsddbFocus.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Focus1;
            resources.ApplyResources(this.tsddbFocus, "tsddbFocus");
            this.tsddbFocus.Name = "tsddbFocus";
            this.tsddbFocus.Click += new System.EventHandler(this.tsddbFocus_Click);
            // 
            // tsddbPalette
            // 
            resources.ApplyResources(this.tsddbPalette, "tsddbPalette");
            this.tsddbPalette.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsddbPalette.Name = "tsddbPalette";
            // 
            // tsbScaleMode
            // 
            this.tsbScaleMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbScaleMode.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.AutoScale;
            this.tsbScaleMode.Name = "tsbScaleMode";
            resources.ApplyResources(this.tsbScaleMode, "tsbScaleMode");
            this.tsbScaleMode.Click += new System.EventHandler(this.tsbScaleMode_Click);
            // 
            // tsbParam
            // 
            resources.ApplyResources(this.tsbParam, "tsbParam");
            this.tsbParam.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbParam.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Human;
            this.tsbParam.Name = "tsbParam";
            this.tsbParam.Click += new System.EventHandler(this.tsbParam_Click);
            // 
            // tssSeparator4
            // 
            this.tssSeparator4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.tssSeparator4.Name = "tssSeparator4";
            resources.ApplyResources(this.tssSeparator4, "tssSeparator4");
            // 
            // tsbIR_DC
            // 
            resources.ApplyResources(this.tsbIR_DC, "tsbIR_DC");
            this.tsbIR_DC.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbIR_DC.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.IR_DC;
            this.tsbIR_DC.Name = "tsbIR_DC";
            this.tsbIR_DC.Click += new System.EventHandler(this.tsbIR_DC_Click);
            // 
            // tsbIR
            // 
            resources.ApplyResources(this.tsbIR, "tsbIR");
            this.tsbIR.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbIR.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.IR;
            this.tsbIR.Name = "tsbIR";
            this.tsbIR.Click += new System.EventHandler(this.tsbIR_Click);
            // 
            // tsbDC
            // 
            resources.ApplyResources(this.tsbDC, "tsbDC");
            this.tsbDC.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbDC.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.DC;
            this.tsbDC.Name = "tsbDC";
            this.tsbDC.Click += new System.EventHandler(this.tsbDC_Click);
            // 
            // tssSeparator5
            // 
            this.tssSeparator5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.tssSeparator5.Name = "tssSeparator5";
            resources.ApplyResources(this.tssSeparator5, "tssSeparator5");
            // 
            // tsbSearch
            // 
            this.tsbSearch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbSearch.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Search;
            resources.ApplyResources(this.tsbSearch, "tsbSearch");
            this.tsbSearch.Name = "tsbSearch";
            this.tsbSearch.Click += new System.EventHandler(this.tsbSearch_Click);
            // 
            // tsbSystemConfig
            // 
            resources.ApplyResources(this.tsbSystemConfig, "tsbSystemConfig");
            this.tsbSystemConfig.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbSystemConfig.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.SystemConfig;
            this.tsbSystemConfig.Name = "tsbSystemConfig";
            this.tsbSystemConfig.Click += new System.EventHandler(this.tsbSystemConfig_Click);
            // 
            // tsbHelp
            // 
            this.tsbHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAbout,
            this.dataMigrationToolStripMenuItem});
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbHelp.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Information2;
            this.tsbHelp.Name = "tsbHelp";
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiAbout.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.About;
            this.tsmiAbout.Name = "tsmiAbout";
            resources.ApplyResources(this.tsmiAbout, "tsmiAbout");
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tsbConcise
            // 
            this.tsbConcise.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbConcise.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.tsbConcise.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.简化窗口;
            this.tsbConcise.Name = "tsbConcise";
            resources.ApplyResources(this.tsbConcise, "tsbConcise");
            this.tsbConcise.Click += new System.EventHandler(this.tsbConcise_Click);
            // 
            // tsmiDistance2
            // 
            this.tsmiDistance2.Name = "tsmiDistance2";
            resources.ApplyResources(this.tsmiDistance2, "tsmiDistance2");
            // 
            // tsmiDistance2_5
            // 
            this.tsmiDistance2_5.Name = "tsmiDistance2_5";
            resources.ApplyResources(this.tsmiDistance2_5, "tsmiDistance2_5");
            // 
            // tsmiDistance3
            // 
            this.tsmiDistance3.Name = "tsmiDistance3";
            resources.ApplyResources(this.tsmiDistance3, "tsmiDistance3");
            // 
            // tsmiDistanceCustom
            // 
            this.tsmiDistanceCustom.Name = "tsmiDistanceCustom";
            resources.ApplyResources(this.tsmiDistanceCustom, "tsmiDistanceCustom");
            // 
            // pView
            // 
            this.pView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.pView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pView.ContextMenuStrip = this.cmsIRCamera;
            this.pView.Controls.Add(this.pbIRCamera);
            this.pView.Controls.Add(this.pbDCCamera);
            resources.ApplyResources(this.pView, "pView");
            this.pView.Name = "pView";
            this.pView.SizeChanged += new System.EventHandler(this.pView_SizeChanged);
            // 
            // cmsIRCamera
            // 
            resources.ApplyResources(this.cmsIRCamera, "cmsIRCamera");
            this.cmsIRCamera.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsIRCamera.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiIRFullScreen,
            this.tsmIRQuitFullScreen});
            this.cmsIRCamera.Name = "cmsIRCamera";
            this.cmsIRCamera.Opening += new System.ComponentModel.CancelEventHandler(this.cmsIRCamera_Opening);
            // 
            // tsmiIRFullScreen
            // 
            this.tsmiIRFullScreen.Name = "tsmiIRFullScreen";
            resources.ApplyResources(this.tsmiIRFullScreen, "tsmiIRFullScreen");
            this.tsmiIRFullScreen.Click += new System.EventHandler(this.tsmiIRFullScreen_Click);
            // 
            // tsmIRQuitFullScreen
            // 
            this.tsmIRQuitFullScreen.Name = "tsmIRQuitFullScreen";
            resources.ApplyResources(this.tsmIRQuitFullScreen, "tsmIRQuitFullScreen");
            this.tsmIRQuitFullScreen.Click += new System.EventHandler(this.tsmIRQuitFullScreen_Click);
            // 
            // pbIRCamera
            // 
            this.pbIRCamera.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbIRCamera, "pbIRCamera");
            this.pbIRCamera.Name = "pbIRCamera";
            this.pbIRCamera.TabStop = false;
            this.pbIRCamera.Paint += new System.Windows.Forms.PaintEventHandler(this.pbIRCamera_Paint);
            this.pbIRCamera.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbIRCamera_MouseDoubleClick);
            // 
            // pbDCCamera
            // 
            this.pbDCCamera.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbDCCamera, "pbDCCamera");
            this.pbDCCamera.Name = "pbDCCamera";
            this.pbDCCamera.TabStop = false;
            this.pbDCCamera.Paint += new System.Windows.Forms.PaintEventHandler(this.pbDCCamera_Paint);
            this.pbDCCamera.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbDCCamera_MouseDoubleClick);
            // 
            // tsmiDCFullScreen
            // 
            this.tsmiDCFullScreen.Name = "tsmiDCFullScreen";
            resources.ApplyResources(this.tsmiDCFullScreen, "tsmiDCFullScreen");
            // 
            // tsmiDCQuitFullScreen
            // 
            this.tsmiDCQuitFullScreen.Name = "tsmiDCQuitFullScreen";
            resources.ApplyResources(this.tsmiDCQuitFullScreen, "tsmiDCQuitFullScreen");
            // 
            // pSampleComplete
            // 
            this.pSampleComplete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(119)))), ((int)(((byte)(116)))));
            this.pSampleComplete.Controls.Add(this.panel1);
            this.pSampleComplete.Controls.Add(this.btnSampleComplete);
            resources.ApplyResources(this.pSampleComplete, "pSampleComplete");
            this.pSampleComplete.Name = "pSampleComplete";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblSampleComplete);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblSampleComplete
            // 
            resources.ApplyResources(this.lblSampleComplete, "lblSampleComplete");
            this.lblSampleComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lblSampleComplete.Name = "lblSampleComplete";
            // 
            // btnSampleComplete
            // 
            resources.ApplyResources(this.btnSampleComplete, "btnSampleComplete");
            this.btnSampleComplete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.btnSampleComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.btnSampleComplete.Name = "btnSampleComplete";
            this.btnSampleComplete.UseVisualStyleBackColor = false;
            this.btnSampleComplete.Click += new System.EventHandler(this.btnSampleComplete_Click);
            // 
            // pStatistics
            // 
            resources.ApplyResources(this.pStatistics, "pStatistics");
            this.pStatistics.Controls.Add(this.pbResetCount);
            this.pStatistics.Controls.Add(this.lblAccumulate);
            this.pStatistics.Controls.Add(this.lblAccumulateNum);
            this.pStatistics.Controls.Add(this.lblAlarm);
            this.pStatistics.Controls.Add(this.lblAlarmNum);
            this.pStatistics.Name = "pStatistics";
            // 
            // pbResetCount
            // 
            this.pbResetCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbResetCount.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Clear;
            resources.ApplyResources(this.pbResetCount, "pbResetCount");
            this.pbResetCount.Name = "pbResetCount";
            this.pbResetCount.TabStop = false;
            this.pbResetCount.Click += new System.EventHandler(this.pbResetCount_Click);
            this.pbResetCount.MouseLeave += new System.EventHandler(this.pbResetCount_MouseLeave);
            this.pbResetCount.MouseHover += new System.EventHandler(this.pbResetCount_MouseHover);
            // 
            // lblAccumulate
            // 
            resources.ApplyResources(this.lblAccumulate, "lblAccumulate");
            this.lblAccumulate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lblAccumulate.Name = "lblAccumulate";
            // 
            // lblAccumulateNum
            // 
            resources.ApplyResources(this.lblAccumulateNum, "lblAccumulateNum");
            this.lblAccumulateNum.ForeColor = System.Drawing.Color.White;
            this.lblAccumulateNum.Name = "lblAccumulateNum";
            // 
            // lblAlarm
            // 
            resources.ApplyResources(this.lblAlarm, "lblAlarm");
            this.lblAlarm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lblAlarm.Name = "lblAlarm";
            // 
            // lblAlarmNum
            // 
            resources.ApplyResources(this.lblAlarmNum, "lblAlarmNum");
            this.lblAlarmNum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblAlarmNum.Name = "lblAlarmNum";
            // 
            // pAlarm_Threshold
            // 
            this.pAlarm_Threshold.Controls.Add(this.lblAlarm_Threshold);
            this.pAlarm_Threshold.Controls.Add(this.nudAlarmTemperature);
            this.pAlarm_Threshold.Controls.Add(this.lblAlarmTemperature);
            this.pAlarm_Threshold.Controls.Add(this.lblAlarmTemperatureUnit);
            resources.ApplyResources(this.pAlarm_Threshold, "pAlarm_Threshold");
            this.pAlarm_Threshold.Name = "pAlarm_Threshold";
            // 
            // lblAlarm_Threshold
            // 
            resources.ApplyResources(this.lblAlarm_Threshold, "lblAlarm_Threshold");
            this.lblAlarm_Threshold.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lblAlarm_Threshold.Name = "lblAlarm_Threshold";
            // 
            // nudAlarmTemperature
            // 
            this.nudAlarmTemperature.DecimalPlaces = 1;
            resources.ApplyResources(this.nudAlarmTemperature, "nudAlarmTemperature");
            this.nudAlarmTemperature.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.nudAlarmTemperature.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudAlarmTemperature.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudAlarmTemperature.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            -2147483648});
            this.nudAlarmTemperature.Name = "nudAlarmTemperature";
            this.nudAlarmTemperature.Value = new decimal(new int[] {
            380,
            0,
            0,
            65536});
            this.nudAlarmTemperature.ValueChanged += new System.EventHandler(this.nudAlarmTemperature_ValueChanged);
            this.nudAlarmTemperature.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudAlarmTemperature_KeyPress);
            // 
            // lblAlarmTemperature
            // 
            resources.ApplyResources(this.lblAlarmTemperature, "lblAlarmTemperature");
            this.lblAlarmTemperature.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lblAlarmTemperature.Name = "lblAlarmTemperature";
            // 
            // lblAlarmTemperatureUnit
            // 
            resources.ApplyResources(this.lblAlarmTemperatureUnit, "lblAlarmTemperatureUnit");
            this.lblAlarmTemperatureUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lblAlarmTemperatureUnit.Name = "lblAlarmTemperatureUnit";
            // 
            // pStatics
            // 
            this.pStatics.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(119)))), ((int)(((byte)(116)))));
            this.pStatics.Controls.Add(this.lbQR);
            this.pStatics.Controls.Add(this.pStatistics);
            this.pStatics.Controls.Add(this.pAlarm_Threshold);
            resources.ApplyResources(this.pStatics, "pStatics");
            this.pStatics.Name = "pStatics";
            // 
            // lbQR
            // 
            resources.ApplyResources(this.lbQR, "lbQR");
            this.lbQR.BackColor = System.Drawing.Color.Transparent;
            this.lbQR.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lbQR.Name = "lbQR";
            // 
            // pRight
            // 
            this.pRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(212)))), ((int)(((byte)(233)))));
            this.pRight.Controls.Add(this.flpReminder);
            this.pRight.Controls.Add(this.pRightTitle);
            resources.ApplyResources(this.pRight, "pRight");
            this.pRight.Name = "pRight";
            // 
            // flpReminder
            // 
            this.flpReminder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.flpReminder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpReminder.ContextMenuStrip = this.cmsReminderFolder;
            resources.ApplyResources(this.flpReminder, "flpReminder");
            this.flpReminder.Name = "flpReminder";
            // 
            // cmsReminderFolder
            // 
            resources.ApplyResources(this.cmsReminderFolder, "cmsReminderFolder");
            this.cmsReminderFolder.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsReminderFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenReminderFolder,
            this.tsmiRemoveReminder});
            this.cmsReminderFolder.Name = "cmsReminderFolder";
            // 
            // tsmiOpenReminderFolder
            // 
            this.tsmiOpenReminderFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiOpenReminderFolder.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.DirectoryFolder;
            this.tsmiOpenReminderFolder.Name = "tsmiOpenReminderFolder";
            resources.ApplyResources(this.tsmiOpenReminderFolder, "tsmiOpenReminderFolder");
            this.tsmiOpenReminderFolder.Click += new System.EventHandler(this.tsmiOpenReminderFolder_Click);
            // 
            // tsmiRemoveReminder
            // 
            this.tsmiRemoveReminder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiRemoveReminder.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Clear;
            this.tsmiRemoveReminder.Name = "tsmiRemoveReminder";
            resources.ApplyResources(this.tsmiRemoveReminder, "tsmiRemoveReminder");
            this.tsmiRemoveReminder.Click += new System.EventHandler(this.tsmiRemoveReminder_Click);
            // 
            // pRightTitle
            // 
            this.pRightTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.pRightTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pRightTitle.Controls.Add(this.pbAlarm);
            this.pRightTitle.Controls.Add(this.lblReminderTitle);
            resources.ApplyResources(this.pRightTitle, "pRightTitle");
            this.pRightTitle.Name = "pRightTitle";
            // 
            // pbAlarm
            // 
            this.pbAlarm.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Alarm;
            resources.ApplyResources(this.pbAlarm, "pbAlarm");
            this.pbAlarm.Name = "pbAlarm";
            this.pbAlarm.TabStop = false;
            // 
            // lblReminderTitle
            // 
            resources.ApplyResources(this.lblReminderTitle, "lblReminderTitle");
            this.lblReminderTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lblReminderTitle.Name = "lblReminderTitle";
            // 
            // pPreview
            // 
            this.pPreview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(212)))), ((int)(((byte)(233)))));
            this.pPreview.Controls.Add(this.flpPreview);
            resources.ApplyResources(this.pPreview, "pPreview");
            this.pPreview.Name = "pPreview";
            // 
            // flpPreview
            // 
            this.flpPreview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.flpPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpPreview.ContextMenuStrip = this.cmsPreviewFolder;
            resources.ApplyResources(this.flpPreview, "flpPreview");
            this.flpPreview.Name = "flpPreview";
            // 
            // cmsPreviewFolder
            // 
            resources.ApplyResources(this.cmsPreviewFolder, "cmsPreviewFolder");
            this.cmsPreviewFolder.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsPreviewFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenPreviewFolder,
            this.tsmiRemovePreview});
            this.cmsPreviewFolder.Name = "cmsPreviewFolder";
            // 
            // tsmiOpenPreviewFolder
            // 
            this.tsmiOpenPreviewFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiOpenPreviewFolder.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.DirectoryFolder;
            this.tsmiOpenPreviewFolder.Name = "tsmiOpenPreviewFolder";
            resources.ApplyResources(this.tsmiOpenPreviewFolder, "tsmiOpenPreviewFolder");
            this.tsmiOpenPreviewFolder.Click += new System.EventHandler(this.tsmiOpenPreviewFolder_Click);
            // 
            // tsmiRemovePreview
            // 
            this.tsmiRemovePreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiRemovePreview.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Clear;
            this.tsmiRemovePreview.Name = "tsmiRemovePreview";
            resources.ApplyResources(this.tsmiRemovePreview, "tsmiRemovePreview");
            this.tsmiRemovePreview.Click += new System.EventHandler(this.tsmiRemovePreview_Click);
            // 
            // pTop
            // 
            this.pTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.pTop.Controls.Add(this.pbMin);
            this.pTop.Controls.Add(this.pbMax);
            this.pTop.Controls.Add(this.pbClose);
            this.pTop.Controls.Add(this.lblApplicationTitle);
            this.pTop.Controls.Add(this.pbApplication);
            resources.ApplyResources(this.pTop, "pTop");
            this.pTop.Name = "pTop";
            this.pTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pTop_MouseDown);
            // 
            // pbMin
            // 
            resources.ApplyResources(this.pbMin, "pbMin");
            this.pbMin.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.formMin;
            this.pbMin.Name = "pbMin";
            this.pbMin.TabStop = false;
            this.pbMin.Click += new System.EventHandler(this.pbMin_Click);
            this.pbMin.MouseLeave += new System.EventHandler(this.pbMin_MouseLeave);
            this.pbMin.MouseHover += new System.EventHandler(this.pbMin_MouseHover);
            // 
            // pbMax
            // 
            resources.ApplyResources(this.pbMax, "pbMax");
            this.pbMax.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.formMax;
            this.pbMax.Name = "pbMax";
            this.pbMax.TabStop = false;
            this.pbMax.Click += new System.EventHandler(this.pbMax_Click);
            this.pbMax.MouseLeave += new System.EventHandler(this.pbMax_MouseLeave);
            this.pbMax.MouseHover += new System.EventHandler(this.pbMax_MouseHover);
            // 
            // pbClose
            // 
            resources.ApplyResources(this.pbClose, "pbClose");
            this.pbClose.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.close_white;
            this.pbClose.Name = "pbClose";
            this.pbClose.TabStop = false;
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            this.pbClose.MouseLeave += new System.EventHandler(this.pbClose_MouseLeave);
            this.pbClose.MouseHover += new System.EventHandler(this.pbClose_MouseHover);
            // 
            // lblApplicationTitle
            // 
            resources.ApplyResources(this.lblApplicationTitle, "lblApplicationTitle");
            this.lblApplicationTitle.ForeColor = System.Drawing.Color.White;
            this.lblApplicationTitle.Name = "lblApplicationTitle";
            // 
            // pbApplication
            // 
            this.pbApplication.Image = global::NORVAVAN.WLIR_IR.Properties.Resources.Application;
            resources.ApplyResources(this.pbApplication, "pbApplication");
            this.pbApplication.Name = "pbApplication";
            this.pbApplication.TabStop = false;
            // 
            // dataMigrationToolStripMenuItem
            // 
            this.dataMigrationToolStripMenuItem.Name = "dataMigrationToolStripMenuItem";
            resources.ApplyResources(this.dataMigrationToolStripMenuItem, "dataMigrationToolStripMenuItem");
            this.dataMigrationToolStripMenuItem.Click += new System.EventHandler(this.dataMigrationToolStripMenuItem_Click);
            // 
            // NORVAVANMainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(119)))), ((int)(((byte)(116)))));
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pSampleComplete);
            this.Controls.Add(this.pView);
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.pStatics);
            this.Controls.Add(this.pPreview);
            this.Controls.Add(this.pRight);
            this.Controls.Add(this.pTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NORVAVANMainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NORVAVANMainForm_FormClosing);
            this.Load += new System.EventHandler(this.NORVAVANMainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NORVAVANMainForm_KeyDown);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.pView.ResumeLayout(false);
            this.cmsIRCamera.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbIRCamera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDCCamera)).EndInit();
            this.pSampleComplete.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pStatistics.ResumeLayout(false);
            this.pStatistics.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbResetCount)).EndInit();
            this.pAlarm_Threshold.ResumeLayout(false);
            this.pAlarm_Threshold.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAlarmTemperature)).EndInit();
            this.pStatics.ResumeLayout(false);
            this.pStatics.PerformLayout();
            this.pRight.ResumeLayout(false);
            this.cmsReminderFolder.ResumeLayout(false);
            this.pRightTitle.ResumeLayout(false);
            this.pRightTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAlarm)).EndInit();
            this.pPreview.ResumeLayout(false);
            this.cmsPreviewFolder.ResumeLayout(false);
            this.pTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbApplication)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Runs the main window of a paired infrared and visible-light temperature screening station.
 * Toolbar handlers log in both cameras, and frame events keep IRFrame, IRImage, IsStable and
 * DCImage current. After the visible camera connects, a background thread detects faces in each
 * visible frame, maps those inside the selected match rectangle onto the IR frame, judges their
 * temperature and publishes FaceDrawInfoList to both Paint handlers. The marker collection's
 * events start tasks that save snapshots, fill the side lists, write rows, send mail, sound alarms
 * and, in AI mode, refit a linear correction. DCImage is shared under LockDCImage and the samples
 * under LockSampleMap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using ArcFaceSDK;
using ArcFaceSDK.Entity;
using ArcFaceSDK.SDKModels;
using NORVAVAN.DCCamera;
using NORVAVAN.Drawing;
using NORVAVAN.IRVision;
using NORVAVAN.Palette;
using NORVAVAN.UsbSDK;
using NORVAVAN.Utility;
using NORVAVAN.Windows.Controls;
using NORVAVAN.Windows.Forms;
using NORVAVAN.WLIR_IR.Database;
using NORVAVAN.WLIR_IR.Properties;
using NORVAVAN.ZUsbSDK;

namespace NORVAVAN.WLIR_IR
{
    public partial class NORVAVANMainForm : Form
    {
        #region 常量

        private const int DETECT_FACE_SCALE = 32;

        /// <summary>
        /// 最大可检测人脸个数。
        /// </summary>
        private const int DETECT_FACE_MAXNUM = 10;

        /// <summary>
        /// 检测帧间隔，间隔n帧检测一次。
        /// </summary>
        private const int DETECT_FRAME_SPAN = 10;

        /// <summary>
        /// 报警时间间隔。
        /// </summary>
        private const int DETECT_ALARM_SPAN = 500;

        /// <summary>
        /// 黑体校正时间间隔。
        /// </summary>
        private const int BLACK_CALI_SPAN = 60 * 1000;

        /// <summary>
        /// 绘制矩形的偏移量。
        /// </summary>
        private const int DRAW_RECT_MARGIN = 40;

        /// <summary>
        /// 最小采样数。
        /// </summary>
        private const int MIN_SAMPLE_COUNT = 10;

        /// <summary>
        /// 采样温度值最小值。
        /// </summary>
        private const float SAMPLE_RANGE_MIN = 36;

        /// <summary>
        /// 采样温度值最大值。
        /// </summary>
        private const float SAMPLE_RANGE_MAX = 37.3f;

        /// <summary>
        /// 差值。
        /// </summary>
        private const float DIFF_VALUE = 0.5f;

        /// <summary>
        /// 有效测温范围的最小值（开尔文）。
        /// </summary>
        private const float VALID_KELVIN_MIN = 299.15f;

        /// <summary>
        /// 有效测温范围的最大值（开尔文）。
        /// </summary>
        private const float VALID_KELVIN_MAX = 318.15f;

        private const int COLUMN_HAPPENTIME = 0;

        private const int COLUMN_MAXT = 1;

        /// <summary>
        /// Only the height is used: RefreshViewItemSize divides flpReminder's height by it to get
        /// how many reminder thumbnails the list keeps. A 660-pixel-high list holds 660 / 110 = 6.
        /// </summary>
        private static Size REMINDER_VIEWITEM_SIZE = new Size(278, 110);

        /// <summary>
        /// Only the width is used: flpPreview's width divided by it gives how many preview
        /// thumbnails are kept. A 1600-pixel-wide strip holds 1600 / 158 = 10 with integer
        /// division.
        /// </summary>
        private static Size PREVIEW_VIEWITEM_SIZE = new Size(158, 177);
        /// <summary>
        /// Added to the moment the IR camera logs in to give StableTime, the point the unstable
        /// banner on the IR view counts down to. The banner itself stays until the camera reports
        /// stable, whether or not the countdown has run out.
        /// </summary>
        private readonly TimeSpan MAX_STABLE_TIME_SPAN = new TimeSpan(0, 10, 0);

        /// <summary>
        /// 黑体温度的匹配范围。
        /// </summary>
        private const float BLACK_RANGE = 2.7f;

        /// <summary>
        /// AI摄氏温度最小值。
        /// </summary>
        private const float AI_MIN_RANGE = 1.3f;

        /// <summary>
        /// 如果机芯不稳定显示 “Calibration...”
        /// </summary>
        private static string UNSTABLE_TEXT = Properties.Resources.UnstableText;

        /// <summary>
        /// 未采样0/10
        /// </summary>
        private static string UNSAMPLE_COUNT_TEXT = Properties.Resources.UnSampleCountText;

        /// <summary>
        /// 语音播报alarm
        /// </summary>
        private static string ALARM_SPEECH_TEXT = Properties.Resources.AlarmSpeechText;

        /// <summary>
        /// JPG文件后缀名。
        /// </summary>
        private const string JPG_EXTENSION = ".JPG";

        /// <summary>
        /// From DCCamera的文件前缀。
        /// </summary>
        private const string DC_PREFIX = "DC_";

        /// <summary>
        /// From DCCamera的文件前缀。
        /// </summary>
        private const string FACE_DC_PREFIX = "FACE_DC_";

        /// <summary>
        /// Alarm From IRCamera的文件前缀。
        /// </summary>
        private const string ALARM_IR_PREFIX = "ALARM_IR_";

        /// <summary>
        /// Alarm From DCCamera的文件前缀。
        /// </summary>
        private const string ALARM_DC_PREFIX = "ALARM_DC_";

        /// <summary>
        /// 模版文件的名称。
        /// </summary>
        private const string PREFERENCE_FILE = "~Preference.xml";

        /// <summary>
        /// 红外参数模版文件的名称。
        /// </summary>
        private const string IR_PREFERENCE_FILE = "~IRPreference.xml";

        /// <summary>
        /// With HTCAPTION, sending this message from pTop_MouseDown makes Windows treat a press on
        /// the custom title panel as a press on a caption bar, so it starts moving the borderless
        /// window.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xa1;//定义鼠标左键单击
        private const int HTCAPTION = 0x0002;//定义鼠标在标题栏

        #endregion


        #region Win32 DllImport

        /// <summary>
        /// 向目标窗口发送消息
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="wMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(int hwnd, int wMsg, int wParam, int lParam);//移动窗口必须用到
        /// <summary>
        ///  释放鼠标的捕获
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern int ReleaseCapture();

        #endregion

        #region 字段

        /// <summary>
        /// Receives every detection pass and raises the Reminder, Preview, Sample, Leave and
        /// Statics events, whose handlers the constructor subscribes. Its running totals are seeded
        /// from the preference file at load.
        /// </summary>
        private NORVAVANFaceMarkerCollection _FaceMarkerCollection;
        /// <summary>
        /// AI-mode histogram. The key is a kelvin reading times ten, rounded, so 309.84 K is stored
        /// under 3098; the value is how many samples fell into that bin. Every read or write holds
        /// LockSampleMap.
        /// </summary>
        private Dictionary<int, int> _CurrentSampleMap;
        /// <summary>
        /// Refreshed from IRCamera.IsCameraStable on every IR frame and whenever the IR buttons are
        /// refreshed. While it is false, no faces reach the marker collection, no samples are
        /// taken, and boxes and labels draw orange.
        /// </summary>
        private bool _IsStable;
        private DateTime _StableTime;
        /// <summary>
        /// Set only after the user confirms in PrepareSample. Cleared by BuildAIAlarmParam once
        /// MIN_SAMPLE_COUNT samples exist, when either camera disconnects, or when threshold mode
        /// is applied. While it is set, AI mode raises no alarms.
        /// </summary>
        private bool _IsSample;
        /// <summary>
        /// Total sample count in the histogram as last summed by BuildAIAlarmParam, or reset by
        /// PrepareSample. The overlays show MIN_SAMPLE_COUNT minus this value as the samples still
        /// needed.
        /// </summary>
        private int _SampleCount;
        /// <summary>
        /// Held in the current display unit, not in kelvin. Every comparison converts it with
        /// NORVAVANTemperature(AlarmTemperature, Unit).Kelvin.
        /// </summary>
        private float _AlarmTemperature;
        private float _PreThresholdTemperature;
        /// <summary>
        /// Four kelvin values for the AI correction. [0] and [1] are the target range, 36 °C and
        /// 37.3 °C; [2] and [3] are the measured source range that BuildAIAlarmParam derives from
        /// samples. DetectTaskCallback maps each reading linearly from source onto target.
        /// </summary>
        private float[] _OffsetArray;
        /// <summary>
        /// Subtracted from each AI-corrected reading. BuildAIAlarmParam keeps it between 0 and
        /// DIFF_VALUE.
        /// </summary>
        private float _AlarmTemperatureOffset;
        /// <summary>
        /// Last accepted nose-patch reading, shared by every face in every pass. A new reading
        /// within 0.15 K of it is replaced by it, so a steady face shows a steady value.
        /// </summary>
        private float _PreTemperature;
        /// <summary>
        /// Polled once per loop pass by DetectTaskCallback, so setting it alone ends the loop only
        /// after the current pass.
        /// </summary>
        private bool _DetectTaskCanceled;
        /// <summary>
        /// Held once a detection thread has been started. StartDetectTaskThread starts a new thread
        /// only while this is null.
        /// </summary>
        private Thread _DetectTaskThread;
        /// <summary>
        /// Polled by BlackCaliCallback before each calibration round. Each round ends with a
        /// 60-second sleep.
        /// </summary>
        private bool _BlackCaliCanceled;
        private Thread _BlackCaliThread;
        private bool _FromIRCamera;
        /// <summary>
        /// Created once in the constructor and set to null at the end of FormClosing.
        /// </summary>
        private OWBIRCameraAdapter _IRCamera;
        /// <summary>
        /// Latest IR frame from FrameChanged; null before a login and after a disconnect. The
        /// detection thread copies it at the start of each pass, and the black-body thread reads it
        /// directly.
        /// </summary>
        private OWBIRFrame _IRFrame;
        /// <summary>
        /// Palette-rendered form of IRFrame. pbIRCamera_Paint stretches it over its box, and
        /// tsbMatch_Click passes it to the match dialog.
        /// </summary>
        private Image _IRImage;
        /// <summary>
        /// Starts as an RTSP camera. ConnectIP replaces it with a camera class matching the
        /// configured device type for USB and network devices, and keeps it for phone devices.
        /// </summary>
        private OWBDCCamera _DCCamera;
        /// <summary>
        /// Latest visible frame, set by DCCamera_Play. The detection thread, the match button and
        /// the paint handler copy or draw it while holding LockDCImage.
        /// </summary>
        private Image _DCImage;
        /// <summary>
        /// Faces inside the match scope from the latest detection pass. The thread replaces the
        /// whole list rather than editing it, and each Paint handler reads the reference once. A
        /// pass that finishes during a paint therefore leaves that paint's list intact.
        /// </summary>
        private List<NORVAVANFaceDrawInfo> _FaceDrawInfoList;
        /// <summary>
        /// Changed through the ViewType property, whose setter also syncs the toolbar check marks
        /// and re-lays out the picture boxes.
        /// </summary>
        private MainViewType _ViewType;
        private SoundPlayer _ReminderSoundPlayer;
        /// <summary>
        /// A new window is created and shown each time RefreshScaleModeItem sees FixedScale; the
        /// other scale modes set this field to null.
        /// </summary>
        private NORVAVANHighLowForm _HighLowForm;
        /// <summary>
        /// A new parameter window is created on each click of tsbParam; the field keeps only the
        /// latest one.
        /// </summary>
        private NORVAVANParamForm _ParamForm;
        /// <summary>
        /// Set when pView moves into the full-screen window and cleared by DoQuitIRFullScreen.
        /// cmsIRCamera_Opening uses it to choose between the enter and quit menu items.
        /// </summary>
        private NORVAVANFullScreenForm _FullScreenForm;

        /// <summary>
        /// 已弹出的报警窗口。
        /// </summary>
        private List<DialogControlEx> dialogControls;

        /// <summary>
        /// Voice目录下自定义的报警声音。
        /// </summary>
        private SoundPlayer player;

        /// <summary>
        /// Each handler keeps only the task it started last. FormClosing, which waits up to 200 ms
        /// on each field, therefore waits only for the most recent reminder, preview and sampling
        /// work.
        /// </summary>
        Task ReminderTask = null;
        Task PreviewTask = null;
        Task SampleTask = null;

        /// <summary>
        /// Computed by RefreshViewItemSize from the reminder list's height. AddReminder disposes
        /// the oldest item once the list holds this many.
        /// </summary>
        private int _ReminderItemMaxCount = 0;

        /// <summary>
        /// Computed from the preview list's width; AddPreview applies the same capacity rule.
        /// </summary>
        private int _PreviewItemMaxCount = 0;


        /// <summary>
        /// Taken only by TryInvoke, with Monitor.TryEnter. While one thread is inside TryInvoke, a
        /// UI update posted from another thread at the same moment is dropped instead of waiting.
        /// </summary>
        private object LockObject = new object();

        /// <summary>
        /// 多个线程通过采样计算校正温度。
        /// </summary>
        private object LockSampleMap = new object();


        /// <summary>
        /// 保护DCImage访问的锁。
        /// </summary>
        private object LockDCImage = new object();

        /// <summary>
        /// 报警的语音播报
        /// </summary>
        SpeechSynthesizer speechSyn = null;
        /// <summary>
        /// 报警的声音。
        /// </summary>
        private SoundPlayer alarmSoundPlayer = new SoundPlayer(Resources.SoundAlarm);

        /// <summary>
        /// Created at load with a voice matching the current culture. It announces each new QR code
        /// found by DCCamera_Play.
        /// </summary>
        SpeechSynthesizer speechQRCode = null;

        /// <summary>
        /// Replaced by InitEngine when it creates the video engine. If NORVAVANGlobal.EnginePtr was
        /// already set, this instance is kept.
        /// </summary>
        FaceEngine faceEngine = new FaceEngine();
        /// <summary>
        /// Text of the last QR code announced. A frame that decodes to the same text is not
        /// announced again, even after frames without a code in between.
        /// </summary>
        string lastQRCode = string.Empty;

        /// <summary>
        /// Set when a QR popup is queued. The first later frame without a code clears it and
        /// schedules the popup's close.
        /// </summary>
        bool isQRCodePopupShown = false;
        /// <summary>
        /// Popup from the latest QR announcement, closed by the delayed task that DCCamera_Play
        /// schedules.
        /// </summary>
        NORVAVANMessageBox messageBox = null;
        #endregion


        #region 构造函数

        /// <summary>
        /// 实例化一个NORVAVANMainForm对象。
        /// </summary>
        public NORVAVANMainForm()
        {
            this.Icon = Resources.WLIR;

            // Subscribed before any camera can connect, so the first detection pass already has
            // listeners for every event.
            FaceMarkerCollection = new NORVAVANFaceMarkerCollection();
            FaceMarkerCollection.ReminderTrigger += FaceMarkerCollection_ReminderTrigger;
            FaceMarkerCollection.PreviewTrigger += FaceMarkerCollection_PreviewTrigger;
            FaceMarkerCollection.SampleTrigger += FaceMarkerCollection_SampleTrigger;
            FaceMarkerCollection.LeaveTrigger += FaceMarkerCollection_LeaveTrigger;

            FaceMarkerCollection.StaticsTrigger += FaceMarkerCollection_StaticsTrigger;


            // The threads and the data task start later: the detection thread after a
            // visible-camera login, the calibration thread from the settings, and the data task at
            // load.
            DetectTaskCanceled = false;
            DetectTaskThread = null;

            BlackCaliCanceled = false;
            BlackCaliThread = null;

            DataTask = null;

            // The IR adapter lives for the whole life of the form and is logged in later by
            // tsbIRCamera_Click. Layout code reached from pView.SizeChanged reads its Width and
            // Height, so the adapter is created before InitializeComponent.
            this.IRCamera = new OWBIRCameraAdapter(0);
            this.IRCamera.FrameChanged += IRCamera_FrameChanged;
            this.IRCamera.ScaleModeChanged += IRCamera_ScaleModeChanged;
            this.IRFrame = null;
            this.IRImage = null;

            // A default visible camera object, so IsConnected can be checked before any login.
            // ConnectIP replaces it for USB and network devices.
            this.DCCamera = new OWBRTSPDCCamera(0);
            this.DCImage = null;

            FaceDrawInfoList = new List<NORVAVANFaceDrawInfo>();

            InitializeComponent();
            lblApplicationTitle.Text = "LANROREL WLIR SYSTEM";


            // Starts empty; PrepareSample clears it again when a sampling run is confirmed.
            CurrentSampleMap = new Dictionary<int, int>();

            // The target range, 36 °C and 37.3 °C, is 309.15 K and 310.45 K. Both source bounds
            // start at 0 °C, 273.15 K, so their difference is zero and DetectTaskCallback uses raw
            // readings until BuildAIAlarmParam has fitted a source range.
            OffsetArray = new float[4] { NORVAVANTemperature.CelsiurToKelvin(SAMPLE_RANGE_MIN), NORVAVANTemperature.CelsiurToKelvin(SAMPLE_RANGE_MAX), NORVAVANTemperature.CelsiurToKelvin(0), NORVAVANTemperature.CelsiurToKelvin(0) };

            string paletteName = null;
            // Adds one drop-down item per palette, with a 30 by 30 thumbnail. paletteItem_Click
            // uses the item's text as the palette name, so the text must stay equal to that name.
            for (int index = 0; index < NORVAVANPalettes.PaletteNames.Count; index++)
            {
                paletteName = NORVAVANPalettes.PaletteNames[index];
                ToolStripMenuItem paletteItem = new ToolStripMenuItem(paletteName, NORVAVANPalettes.GetPalette(paletteName).ToImage(30, 30, false).GetThumbnailImage(30, 30, null, IntPtr.Zero));
                paletteItem.Click += new EventHandler(paletteItem_Click);
                tsddbPalette.DropDownItems.Add(paletteItem);
            }

            // Fills the match drop-down from the database; the check mark is placed at load once
            // the global match is known.
            LoadMatchItems();


            IsSample = false;
            IsStable = false;
            // StableTime starts at DateTime.MinValue, so the IR banner shows no countdown until a
            // login sets it.
            StableTime = DateTime.MinValue;
            SampleCount = 0;

            _AlarmTemperatureOffset = 0;

            // 38 °C expressed in the current display unit, because AlarmTemperature is held in
            // that unit. RefreshByTemplate at load may replace it through nudAlarmTemperature's
            // ValueChanged.
            this.AlarmTemperature = new NORVAVANTemperature(38f, TemperatureUnit.C).CurTemperature;

            PreThresholdTemperature = AlarmTemperature;

            // The Tag doubles as an idle flag. SoundAlarm plays only when it is true and clears it
            // while playing, so alarms that arrive during playback are skipped.
            alarmSoundPlayer.Tag = true;
            FromIRCamera = false;
            HighLowForm = null;
            ParamForm = null;

            ReminderSoundPlayer = new SoundPlayer(Resources.Reminder);
            // Alarm dialogs opened by the reminder task are tracked here so LeaveTrigger can close
            // them when their face leaves.
            dialogControls = new List<DialogControlEx>();

            // The Voice folder sits next to the executable. If it holds exactly one file with a
            // .wav extension, in any letter case, that file is loaded as the alarm sound
            // SpeechAlarm plays instead of speaking. Zero or several files, or another extension,
            // leave speech in use. A missing folder is created.
            var fPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Voice");
            if (Directory.Exists(fPath))
            {
                var files = Directory.GetFiles(fPath);
                if (files.Count()==1)
                {
                    var ext = Path.GetExtension(files[0]);
                    if (ext.ToLower()==".wav")
                    {
                        this.player = new SoundPlayer();
                        this.player.SoundLocation = files[0];
                        this.player.Load();
                    }

                }
            }
            else
            {
                System.IO.Directory.CreateDirectory(fPath);
            }
        }


        #endregion


        #region 属性

        /// <summary>
        /// 正在操作FromIRCamera对象，还是在操作FromIPCamera。
        /// </summary>
        private bool FromIRCamera
        {
            get { return _FromIRCamera; }
            set { _FromIRCamera = value; }
        }

        /// <summary>
        /// 一个IRCamera的对象。
        /// </summary>
        private OWBIRCameraAdapter IRCamera
        {
            get { return _IRCamera; }
            set { _IRCamera = value; }
        }

        /// <summary>
        /// 当前红外图像的IRFrame。
        /// </summary>
        private OWBIRFrame IRFrame
        {
            get { return _IRFrame; }
            set { _IRFrame = value; }
        }


        /// <summary>
        /// 当前红外图像的Bitmap图像。
        /// </summary>
        private Image IRImage
        {
            get { return _IRImage; }
            set { _IRImage = value; }
        }

        /// <summary>
        /// 一个DCCamera的对象。
        /// </summary>
        private OWBDCCamera DCCamera
        {
            get { return _DCCamera; }
            set { _DCCamera = value; }
        }

        /// <summary>
        /// 当前可见光图像的Bitmap图像。
        /// </summary>
        private Image DCImage
        {
            get { return _DCImage; }
            set { _DCImage = value; }
        }

        /// <summary>
        /// 数据库刷新任务
        /// </summary>
        private NORVAVANDataTask DataTask { get; set; }

        /// <summary>
        /// 提醒用户检查到Objects的SoundPlayer对象。
        /// </summary>
        private SoundPlayer ReminderSoundPlayer
        {
            get { return _ReminderSoundPlayer; }
            set { _ReminderSoundPlayer = value; }
        }

        private NORVAVANHighLowForm HighLowForm
        {
            get { return _HighLowForm; }
            set { _HighLowForm = value; }
        }

        /// <summary>
        /// 参数窗体。
        /// </summary>
        private NORVAVANParamForm ParamForm
        {
            get { return _ParamForm; }
            set { _ParamForm = value; }
        }

        /// <summary>
        /// 全屏窗口。
        /// </summary>
        private NORVAVANFullScreenForm FullScreenForm
        {
            get { return _FullScreenForm; }
            set { _FullScreenForm = value; }
        }

        /// <summary>
        /// 当前显示界面类型。
        /// </summary>
        private MainViewType ViewType
        {
            get { return _ViewType; }
            set
            {
                _ViewType = value;
                // IR_DC_V matches none of these cases, so the three view buttons keep their
                // previous check marks. The boxes are still re-laid out for every assigned value,
                // including the current one.
                switch (value)
                {
                    case MainViewType.IR_DC:
                        tsbIR_DC.Checked = true;
                        tsbIR.Checked = false;
                        tsbDC.Checked = false;
                        break;
                    case MainViewType.IR:
                        tsbIR_DC.Checked = false;
                        tsbIR.Checked = true;
                        tsbDC.Checked = false;
                        break;
                    case MainViewType.DC:
                        tsbIR_DC.Checked = false;
                        tsbIR.Checked = false;
                        tsbDC.Checked = true;
                        break;
                }
                RefreshViewSize();
            }
        }

        /// <summary>
        /// 是否取消检测任务。
        /// </summary>
        private bool DetectTaskCanceled
        {
            get { return _DetectTaskCanceled; }
            set { _DetectTaskCanceled = value; }
        }

        /// <summary>
        /// 检测任务对应的线程。
        /// </summary>
        private Thread DetectTaskThread
        {
            get { return _DetectTaskThread; }
            set { _DetectTaskThread = value; }
        }

        /// <summary>
        /// 报警温度。
        /// </summary>
        private float AlarmTemperature
        {
            get { return _AlarmTemperature; }
            set { _AlarmTemperature = value; }
        }

        /// <summary>
        /// 偏移量。
        /// </summary>
        private float[] OffsetArray
        {
            get { return _OffsetArray; }
            set { _OffsetArray = value; }
        }

        /// <summary>
        /// 用于进行黑体点校正的线程。
        /// </summary>
        private Thread BlackCaliThread
        {
            get { return _BlackCaliThread; }
            set { _BlackCaliThread = value; }
        }

        /// <summary>
        /// 取消进行黑体点校正线程。
        /// </summary>
        private bool BlackCaliCanceled
        {
            get { return _BlackCaliCanceled; }
            set { _BlackCaliCanceled = value; }
        }

        /// <summary>
        /// 通过采样后得到的推理数据集合。
        /// </summary>
        public Dictionary<int, int> CurrentSampleMap
        {
            // The accessors take no lock; any code that reads or changes the map holds
            // LockSampleMap itself.
            get { return _CurrentSampleMap; }
            set { _CurrentSampleMap = value; }
        }

        /// <summary>
        /// 集合。
        /// </summary>
        private NORVAVANFaceMarkerCollection FaceMarkerCollection
        {
            get { return _FaceMarkerCollection; }
            set { _FaceMarkerCollection = value; }
        }

        /// <summary>
        /// 图像上人脸信息的集合。
        /// </summary>
        private List<NORVAVANFaceDrawInfo> FaceDrawInfoList
        {
            get { return _FaceDrawInfoList; }
            set { _FaceDrawInfoList = value; }
        }

        /// <summary>
        /// 图像是否稳定。
        /// </summary>
        public bool IsStable
        {
            get { return _IsStable; }
            set { _IsStable = value; }
        }

        /// <summary>
        /// 预计图像稳定的时间。
        /// </summary>
        private DateTime StableTime
        {
            get { return _StableTime; }
            set { _StableTime = value; }
        }

        /// <summary>
        /// 是否在进行测温采样。
        /// </summary>
        public bool IsSample
        {
            get { return _IsSample; }
            set { _IsSample = value; }
        }

        /// <summary>
        /// 当前采样的次数。
        /// </summary>
        public int SampleCount
        {
            get { return _SampleCount; }
            set { _SampleCount = value; }
        }

        public float PreThresholdTemperature
        {
            get { return _PreThresholdTemperature; }
            set { _PreThresholdTemperature = value; }
        }

        #endregion 属性

        #region 事件

        /// <summary>
        /// 窗体Load后初始化工作。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NORVAVANMainForm_Load(object sender, EventArgs e)
        {
            // Maximizing within the primary screen's working area keeps the borderless window from
            // covering the taskbar.
            this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
            this.WindowState = FormWindowState.Maximized;

            // Started before the rest of the UI refreshes. tsbSystemConfig_Click stops it and
            // starts a replacement when the Modbus address changes.
            DataTask = new NORVAVANDataTask(NORVAVANGlobal.Admin.ModbusIP);
            DataTask.StartTask();

            // Item capacities of both thumbnail lists are computed only here, from the sizes the
            // lists have at this point of loading.
            RefreshViewItemSize();

            // Installs the flat gray hover, separator and border drawing on the main toolbar.
            tsMain.Renderer = new CustomRenderer();

            tStatics.Enabled = true;
            // Privacy runs first because it fixes ViewType before the boxes are sized. Then come
            // the button states for both cameras, the saved threshold and counters, the saved USB
            // address and match, and finally the check mark for the current match, which needs
            // NORVAVANGlobal.Match to be set.
            RefreshByPrivacy();
            RefreshViewSize();
            RefreshAutoFocusStatus();

            RefreshByUnit();
            RefreshIRItems();
            RefreshDCItems();
            RefreshByTemplate();
            RefreshByIPTemplate();
            SetToolStripMenuItemCheckStatus(tssbSelectedMatch, NORVAVANGlobal.Match.Name);

            // InitEngine shows its own message and returns false when the engine cannot be
            // created; loading continues either way.
            this.InitEngine();

            LoadedInitStyle();
            // The QR voice is the first installed voice whose culture, or its parent culture, has
            // the current culture's name. When none matches, the synthesizer's default voice
            // stays. Volume is set to full and rate to normal.
            speechQRCode = new SpeechSynthesizer();
            string voiceName = string.Empty;
            foreach (var voice in speechQRCode.GetInstalledVoices())
            {
                if (voice.VoiceInfo.Culture.Name == System.Globalization.CultureInfo.CurrentCulture.Name ||
                     voice.VoiceInfo.Culture.Parent.Name == System.Globalization.CultureInfo.CurrentCulture.Name)
                {
                    voiceName = voice.VoiceInfo.Name;
                    break;
                }
            }
            speechQRCode.Volume = 100;  // 设置音量（0~100）
            speechQRCode.Rate = 0;     // 设置说话速度（-10~10）
            
            if (!string.IsNullOrEmpty(voiceName))
            {
                speechQRCode.SelectVoice(voiceName);
            }

        }

        /// <summary>
        /// The focus button is shown only while the IR adapter exists and reports auto-focus
        /// support. RefreshItemsStatus runs this again on every connection change.
        /// </summary>
        private void RefreshAutoFocusStatus()
        {
            if (IRCamera != null)
            {
                //检查是否支持自动聚焦
                if (IRCamera.IsSupportAutoFocus())
                {
                    tsddbFocus.Visible = true;
                }
                else
                {
                    tsddbFocus.Visible = false;
                }
            }
            else
            {
                tsddbFocus.Visible = false;
            }
        }

        /// <summary>
        /// Integer division drops partial items, so a 700-pixel-high reminder list keeps six
        /// 110-pixel items.
        /// </summary>
        private void RefreshViewItemSize()
        {
            _PreviewItemMaxCount = (flpPreview.Width / PREVIEW_VIEWITEM_SIZE.Width);
            _ReminderItemMaxCount = (flpReminder.Height / REMINDER_VIEWITEM_SIZE.Height);
        }

        /// <summary>
        /// Shows the unit symbol beside the threshold box; runs again after the system settings
        /// change the unit.
        /// </summary>
        private void RefreshByUnit()
        {
            lblAlarmTemperatureUnit.Text = NORVAVANTemperature.ToString(NORVAVANTemperature.Unit);
        }

        #region Match

        /// <summary>
        /// Rebuilds the split button's drop-down from the match rows in the database, one item per
        /// row, with the row object in Tag. Any exception is swallowed, leaving the list cleared or
        /// partly filled.
        /// </summary>
        private void LoadMatchItems()
        {
            try
            {
                tssbSelectedMatch.DropDownItems.Clear();

                List<NORVAVANMatchObject> allMatchObjs = NORVAVANMatchObject.GetMatchObjectList(NORVAVANGlobal.Connection);
                for (int index = 0; index < allMatchObjs.Count; index++)
                {
                    string name = allMatchObjs[index].Name;

                    ToolStripMenuItem matchItem = new ToolStripMenuItem(name);
                    matchItem.Tag = allMatchObjs[index];
                    matchItem.Click += matchedNameItem_Click;
                    tssbSelectedMatch.DropDownItems.Add(matchItem);
                }
            }
            catch (Exception)
            {
            }
        }

        private void matchedNameItem_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem matchItem = sender as ToolStripMenuItem;

            // The selection becomes global at once; the detection loop and the DC paint pick up
            // NORVAVANGlobal.Match on their next pass.
            NORVAVANGlobal.Match = matchItem.Tag as NORVAVANMatchObject;

            SetToolStripMenuItemCheckStatus(tssbSelectedMatch, matchItem.Text);
        }

        /// <summary>
        /// Checks every item whose text equals selectedName and unchecks the rest. Two rows with
        /// the same name are both checked, and an unknown name leaves none checked.
        /// </summary>
        private void SetToolStripMenuItemCheckStatus(ToolStripSplitButton menu, string selectedName)
        {
            foreach (ToolStripMenuItem item in menu.DropDownItems)
            {
                if (item.Text == selectedName)
                {
                    item.CheckState = CheckState.Checked;
                }
                else
                {
                    item.CheckState = CheckState.Unchecked;
                }
            }
        }
        #endregion


        /// <summary>
        /// Forwarded to the IR adapter, which FormClosing sets to null.
        /// </summary>
        public void SetAutoPowerOffMode(bool enabled)
        {
            IRCamera.SetAutoPowerOffMode(enabled);
        }

        public bool GetAutoPowerOffMode()
        {
            return IRCamera.GetAutoPowerOffMode();
        }

        /// <summary>
        /// 窗体大小改变时触发的事件处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pView_SizeChanged(object sender, EventArgs e)
        {
            RefreshViewSize();
        }

        /// <summary>
        /// 更新窗体的大小。
        /// </summary>
        private void RefreshViewSize()
        {
            // IR_DC splits pView's width between the two boxes, and IR_DC_V splits its height with
            // IR on top. The single views give the whole panel to one box and hide the other.
            switch (ViewType)
            {
                case MainViewType.IR_DC:
                    pbDCCamera.Visible = true;
                    pbIRCamera.Visible = true;
                    // With a 1900 by 1000 panel, each half is a 950 by 1000 slot: the IR slot
                    // starts at x 0 and the visible slot at x 950.
                    RefreshPictureBoxSize(new Rectangle(0, 0, pView.Width / 2, pView.Height), pbIRCamera);
                    RefreshPictureBoxSize(new Rectangle(pView.Width / 2, 0, pView.Width / 2, pView.Height), pbDCCamera);
                    break;
                case MainViewType.IR:
                    pbDCCamera.Visible = false;
                    pbIRCamera.Visible = true;
                    RefreshPictureBoxSize(new Rectangle(0, 0, pView.Width, pView.Height), pbIRCamera);
                    break;
                case MainViewType.DC:
                    pbDCCamera.Visible = true;
                    pbIRCamera.Visible = false;
                    RefreshPictureBoxSize(new Rectangle(0, 0, pView.Width, pView.Height), pbDCCamera);
                    break;
                case MainViewType.IR_DC_V:
                    pbDCCamera.Visible = true;
                    pbIRCamera.Visible = true;
                    RefreshPictureBoxSize(new Rectangle(0, 0, pView.Width, pView.Height / 2), pbIRCamera);
                    RefreshPictureBoxSize(new Rectangle(0, pView.Height / 2, pView.Width, pView.Height / 2), pbDCCamera);
                    break;
            }
        }

        /// <summary>
        /// 根据窗体大小更新pbIRCamera和pbDCCamera的大小。
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="pb"></param>
        private void RefreshPictureBoxSize(Rectangle rect, System.Windows.Forms.PictureBox pb)
        {
            // Both boxes take the IR sensor's aspect ratio, the visible box included, and are
            // centred along the spare axis. The cross-multiplied test avoids division. For a 960
            // by 1000 slot and a 384 by 288 sensor, 960×288 is below 1000×384, so the box becomes
            // 960 by 720 with its top at (1000 − 720) / 2 = 140.
            if (rect.Width * IRCamera.Height > rect.Height * IRCamera.Width)
            {
                pb.Height = rect.Height;
                pb.Width = IRCamera.Width * rect.Height / IRCamera.Height;
                pb.Left = rect.X + (rect.Width - pb.Width) / 2;
                pb.Top = rect.Y;
            }
            else
            {
                pb.Width = rect.Width;
                pb.Height = IRCamera.Height * rect.Width / IRCamera.Width;
                pb.Left = rect.X;
                pb.Top = rect.Y + (rect.Height - pb.Height) / 2;
            }
        }

        /// <summary>
        /// 根据当前摄像头连接状态更新对应的菜单项。
        /// </summary>
        private void RefreshIRItems()
        {
            // The button shows the action the next click performs: disconnect while connected,
            // connect otherwise.
            if (IRCamera.IsConnected)
            {
                tsbIRCamera.Text = Resources.IRCameraDisconnect;
                tsbIRCamera.Image = Resources.IROn;
            }
            else
            {
                tsbIRCamera.Text = Resources.IRCameraConnect;
                tsbIRCamera.Image = Resources.IROff;
            }

            // FromIRCamera is true only while these two refreshes run.
            FromIRCamera = true;
            IsStable = IRCamera.IsCameraStable();
            RefreshPaletteItem();
            RefreshScaleModeItem();
            FromIRCamera = false;

            // RefreshItemsStatus then applies the connect-time defaults and enables or disables
            // the IR controls.
            RefreshItemsStatus();
        }

        /// <summary>
        /// 根据当前的ScaleMode来更新对应的菜单项。
        /// </summary>
        private void RefreshScaleModeItem()
        {
            // FixedScale opens a new high and low limits window under the scale button, owned by
            // this form. The other modes only clear the field.
            switch (IRCamera.ScaleMode)
            {
                case ScaleMode.FixedScale:
                    tsbScaleMode.Text = Resources.FixedScale2;
                    tsbScaleMode.Image = Resources.手动;
                    HighLowForm = new NORVAVANHighLowForm(HighLowType.FixedScale, IRCamera);
                    HighLowForm.Owner = this;
                    HighLowForm.Show(tsMain, new Point(tsbScaleMode.Bounds.Left, tsbScaleMode.Bounds.Bottom + 1));
                    break;
                case ScaleMode.AutoScale:
                    tsbScaleMode.Text = Resources.AutoScale2;
                    tsbScaleMode.Image = Resources.自动;
                    HighLowForm = null;
                    break;
                case ScaleMode.IntelligentScale:
                    tsbScaleMode.Text = Resources.IntelligentScale2;
                    tsbScaleMode.Image = Resources.IntelligentScale;
                    HighLowForm = null;
                    break;
            }
        }

        /// <summary>
        /// 根据当前摄像头连接状态更新对应的菜单项。
        /// </summary>
        private void RefreshDCItems()
        {
            // On disconnect the picture box's Image is cleared. pbDCCamera_Paint draws from
            // DCImage, which the disconnect handler clears separately.
            if (DCCamera.IsConnected)
            {
                tsbDCCamera.Text = Resources.DCCameraDisconnect;
                tsbDCCamera.Image = Resources.DCOn;
            }
            else
            {
                tsbDCCamera.Text = Resources.DCCameraConnect;
                tsbDCCamera.Image = Resources.DCOff;

                pbDCCamera.Image = null;
            }

            RefreshItemsStatus();
        }



        /// <summary>
        /// 弹出“关于”的窗体。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            NORVAVANAboutForm aboutForm = new NORVAVANAboutForm();
            aboutForm.ShowDialog();
        }

        /// <summary>
        /// Creates the video face engine once per process, tracked by NORVAVANGlobal.EnginePtr. The
        /// detect scale comes from the DetectFaceScaleVal app setting and falls back to 16 when
        /// that setting is missing or not an integer. Returns false after showing the SDK return
        /// code.
        /// </summary>
        private bool InitEngine()
        {
            //获取初始化引擎所需的参数
            int detectScale;
            string detectScaleVal = System.Configuration.ConfigurationManager.AppSettings["DetectFaceScaleVal"];
            if (!int.TryParse(detectScaleVal, out detectScale))
            {
                detectScale = 16;
            }

            if (NORVAVANGlobal.EnginePtr == IntPtr.Zero)
            {
                int engineRet = 0;
                faceEngine = FaceUtil.CreateVideoFaceEngine(detectScale, ref engineRet);
                if (faceEngine == null)
                {
                    NORVAVANMessageBox.ShowMessage(this, Properties.Resources.Warn_InitEngine + "(" + engineRet + ")", Properties.Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                NORVAVANGlobal.EnginePtr = faceEngine.GetEngine();
            }
            return true;
        }

        /// <summary>
        /// 建立可见光图像的检测任务线程。
        /// </summary>
        private void StartDetectTaskThread()
        {
            // Starts a thread only while DetectTaskThread is null, with a 512 KB stack. The cancel
            // flag is reset first so an earlier stop does not end the new loop at once.
            if (DetectTaskThread == null)
            {
                DetectTaskCanceled = false;

                DetectTaskThread = new Thread(DetectTaskCallback, 512 * 1024);
                DetectTaskThread.Start();
            }
        }

        /// <summary>
        /// Sets the flag the loop polls, then aborts the thread rather than waiting for the loop to
        /// notice the flag.
        /// </summary>
        private void StopDetectTaskThread()
        {
            if (DetectTaskThread != null)
            {
                DetectTaskCanceled = true;
                DetectTaskThread.Abort();
            }
        }



        /// <summary>
        /// 检测任务执行方法
        /// </summary>
        private void DetectTaskCallback()
        {
            // While both cameras are connected, the loop runs pass after pass with no pause, so
            // detection time sets the pass rate. Otherwise it empties the draw list and checks
            // again once a second.
            while (!DetectTaskCanceled)
            {
                if (IRCamera.IsConnected && DCCamera.IsConnected)
                {
                    //防止IRFrame被释放了。
                    OWBIRFrame ifm = new OWBIRFrame(IRFrame, true);

                    //防止DCImage被释放了。
                    Image dcImage = null;
                    // The copy is made under LockDCImage, the lock that pbDCCamera_Paint and the
                    // disconnect handler also hold, so this pass works on its own bitmap however
                    // DCImage changes afterwards.
                    lock (LockDCImage)
                    {
                        if (DCImage != null)
                        {
                            dcImage = new Bitmap(DCImage);
                        }
                    }


                    // An unusable IR frame also drops the visible copy, so either both inputs are
                    // present or the pass finds no faces.
                    if (dcImage == null || !ifm.IsValid())
                    {
                        if (dcImage != null)
                        {
                            dcImage.Dispose();
                            dcImage = null;
                        }
                    }

                    // The ranged list feeds the on-screen overlay; the other list feeds the marker
                    // collection and the data task.
                    List<NORVAVANFaceDrawInfo> rangedFaceDrawInfoList = new List<NORVAVANFaceDrawInfo>();
                    List<NORVAVANFaceDrawInfo> allFaceDrawInfoList = new List<NORVAVANFaceDrawInfo>();

                    if (dcImage != null && ifm.IsValid())
                    {
                        // The match object is read once so the whole pass uses one scope. Its
                        // fractions become pixels: PInPX 0.25, PInPY 0.2, PInPWidth 0.5 and
                        // PInPHeight 0.6 on a 1920 by 1080 frame give the scope (480, 216, 960,
                        // 648).
                        NORVAVANMatchObject matchObject = NORVAVANGlobal.Match;
                        Rectangle ScopeRect = new Rectangle((int)(dcImage.Width * matchObject.PInPX), (int)(dcImage.Height * matchObject.PInPY), (int)(dcImage.Width * matchObject.PInPWidth), (int)(dcImage.Height * matchObject.PInPHeight));

                        MultiFaceInfo faceInfoList = FaceUtil.DetectFace(faceEngine, dcImage);
                        // faceRects and faceID are parallel arrays with faceNum entries.
                        for (int index = 0; index < faceInfoList.faceNum; index++)
                        {
                            MRECT rect = faceInfoList.faceRects[index];
                            int faceID = faceInfoList.faceID[index];


                            RectangleF rectF = new RectangleF();
                            // drawRect is the face's rectangle in visible-frame pixels, as the
                            // detector reported it.
                            Rectangle drawRect = new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);

                            float temperature = 0;
                            float correctedTemperature = 0;
                            bool isLive = true;
                            bool isReminder = false;
                            bool isRanged = false;

                            // A face counts as in range only when both its top-left and
                            // bottom-right corners lie inside the scope. A face outside keeps an
                            // empty RectF and zero temperatures, and reaches only
                            // allFaceDrawInfoList.
                            if (ScopeRect.Contains(new Point(rect.left, rect.top)) && ScopeRect.Contains(new Point(rect.right, rect.bottom)))
                            {
                                isRanged = true;
                                {
                                    // Converts to fractions of the scope. With the scope above, a
                                    // face whose left edge is at x = 720 gives (720 / 1920 − 0.25)
                                    // / 0.5 = 0.25, a quarter of the way across the IR image. Only
                                    // X and Y are clamped to 0..1.
                                    rectF.X = ((float)rect.left / dcImage.Width - matchObject.PInPX) / matchObject.PInPWidth;
                                    rectF.Y = ((float)rect.top / dcImage.Height - matchObject.PInPY) / matchObject.PInPHeight;
                                    rectF.Width = ((float)(rect.right - rect.left) / dcImage.Width) / matchObject.PInPWidth;
                                    rectF.Height = ((float)(rect.bottom - rect.top) / dcImage.Height) / matchObject.PInPHeight;
                                    if (rectF.X < 0)
                                    {
                                        rectF.X = 0;
                                    }
                                    if (rectF.X > 1)
                                    {
                                        rectF.X = 1;
                                    }
                                    if (rectF.Y < 0)
                                    {
                                        rectF.Y = 0;
                                    }
                                    if (rectF.Y > 1)
                                    {
                                        rectF.Y = 1;
                                    }

                                    if (ifm.IsValid())
                                    {
                                        NORVAVANMarkerADPoint frameInfo = new NORVAVANMarkerADPoint();
                                        // The face is scaled into IR pixels, and the temperature
                                        // is read from the middle 40 % of its width and the upper
                                        // half of its height. A 100 by 120 face at (50, 40) is
                                        // read in (80, 40, 40, 60).
                                        Rectangle irFaceRect = new Rectangle((int)(rectF.X * IRCamera.Width), (int)(rectF.Y * IRCamera.Height), (int)(rectF.Width * IRCamera.Width), (int)(rectF.Height * IRCamera.Height));
                                        Rectangle noseRect = new Rectangle((int)(irFaceRect.Width * 0.3 + irFaceRect.X), irFaceRect.Y, (int)(irFaceRect.Width * 0.4), (int)(irFaceRect.Height * 0.5));
                                        // The maximum AD value in that patch is converted to
                                        // kelvin. If the patch cannot be read, temperature stays
                                        // 0, which both modes below treat as out of range.
                                        if (ifm.GetRectangleAD(noseRect, ref frameInfo))
                                        {

                                            temperature = IRCamera.ADToTemperature(frameInfo.Max.Value);

                                            // A change of 0.15 K or less is replaced by the
                                            // previous reading. The result is then rounded to 0.1
                                            // K, so 309.46 becomes 309.5.
                                            if (Math.Abs(_PreTemperature - temperature) > 0.15)
                                            {
                                                _PreTemperature = temperature;
                                            }
                                            else
                                            {
                                                temperature = _PreTemperature;
                                            }

                                            temperature = (float)(Math.Round(temperature * 10) / 10);
                                        }
                                        correctedTemperature = temperature;

                                        // The alarm decision follows the global alarm mode, read
                                        // anew for each face.
                                        switch (NORVAVANGlobal.Admin.AlarmMode)
                                        {
                                            case AlarmMode.Threshold:
                                                // In threshold mode, only readings strictly between
                                                // 299.15 K and 318.15 K (26 °C to 45 °C) can alarm.
                                                // Within that range, a reading alarms when it is
                                                // above AlarmTemperature converted from the display
                                                // unit to kelvin.
                                                if (temperature < VALID_KELVIN_MAX && temperature > VALID_KELVIN_MIN)//避免千度情况，但是不解决预警
                                                {
                                                    if (temperature > new NORVAVANTemperature(AlarmTemperature, NORVAVANTemperature.Unit).Kelvin)
                                                    {
                                                        isReminder = true;
                                                    }
                                                    else
                                                    {
                                                        isReminder = false;
                                                    }
                                                }
                                                else
                                                {
                                                    isReminder = false;
                                                }
                                                break;
                                            case AlarmMode.AI:
                                                // AI mode raises no alarm while a sampling run is
                                                // under way.
                                                if (!IsSample)
                                                {
                                                    // A zero source span means no correction has been
                                                    // fitted yet, so the raw reading is judged and no
                                                    // offset is subtracted.
                                                    if (NORVAVANMath.Equals(OffsetArray[3] - OffsetArray[2], 0))
                                                    {
                                                        correctedTemperature = temperature;
                                                    }
                                                    else
                                                    {

                                                        // Maps the source range [2]..[3] onto the target
                                                        // [0]..[1]. With a source of 306.0..308.0 K, a 307.0
                                                        // K reading gives 1.3 × 1.0 / 2.0 + 309.15 = 309.80
                                                        // K, and an offset of 0.2 leaves 309.60 K.
                                                        correctedTemperature = (OffsetArray[1] - OffsetArray[0]) * (temperature - OffsetArray[2]) / (OffsetArray[3] - OffsetArray[2]) + OffsetArray[0];
                                                        correctedTemperature -= _AlarmTemperatureOffset;
                                                    }

                                                    // The corrected value, not the raw one, must lie in
                                                    // the valid range and exceed the threshold.
                                                    if (correctedTemperature < VALID_KELVIN_MAX && correctedTemperature > VALID_KELVIN_MIN)//避免千度情况，但是不解决预警
                                                    {
                                                        if (correctedTemperature > new NORVAVANTemperature(AlarmTemperature, NORVAVANTemperature.Unit).Kelvin)
                                                        {
                                                            isReminder = true;
                                                        }
                                                        else
                                                        {
                                                            isReminder = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        isReminder = false;
                                                    }
                                                }
                                                else
                                                {
                                                    isReminder = false;
                                                }
                                                break;
                                        }
                                    }
                                }

                                // In-range faces go to the list drawn on screen whether or not
                                // their rectangle passes IsValidRect.
                                rangedFaceDrawInfoList.Add(new NORVAVANFaceDrawInfo(faceInfoList.faceID[index], rectF, drawRect, temperature, correctedTemperature, isLive, isReminder, isRanged));
                            }

                            // Every detected face, in range or not, joins the list handed to the
                            // marker collection and the data task, provided IsValidRect accepts
                            // it.
                            NORVAVANFaceDrawInfo info = new NORVAVANFaceDrawInfo(faceID, rectF, drawRect, temperature, correctedTemperature, isLive, isReminder, isRanged);
                            if (info.IsValidRect())
                            {
                                allFaceDrawInfoList.Add(info);
                            }

                        }
                    }

                    // The reference is replaced in one assignment; a paint handler holding the
                    // previous list keeps drawing that list.
                    FaceDrawInfoList = rangedFaceDrawInfoList.ToList();

                    // The marker collection and the data task are fed only while the IR camera
                    // reports stable and both images are valid. The collection receives its own
                    // copy of the sample histogram, taken under LockSampleMap.
                    if (IsStable  && ifm.IsValid() && dcImage != null)
                    {
                        Dictionary<int, int> sampleMap;
                        lock (LockSampleMap)
                        {
                            sampleMap = new Dictionary<int, int>(CurrentSampleMap);
                        }
                        FaceMarkerCollection.AddFaceMarker(allFaceDrawInfoList, dcImage, ifm, sampleMap);
                        // The data task receives the same list as the marker collection.
                        DataTask.RefreshFaceDetectData(allFaceDrawInfoList);
                    }
                    else
                    {
                        // Not handed on, so this pass's copy is released here.
                        dcImage?.Dispose();
                    }
                }
                else
                {
                    // A pass that was under way at a disconnect may have put its list back.
                    FaceDrawInfoList = new List<NORVAVANFaceDrawInfo>();
                    Thread.Sleep(1000);
                }
            }
        }


        /// <summary>
        /// Runs all of its work on a thread-pool task, so the thread raising the event is not held
        /// up by file, database, mail or sound work. The task is kept in ReminderTask for
        /// FormClosing.
        /// </summary>
        private void FaceMarkerCollection_ReminderTrigger(object sender, ReminderEventArgs e)
        {
            ReminderTask = Task.Factory.StartNew(() =>
           {
               DateTime nowDateTime = DateTime.Now;

               // Files go under SavePath, then Reminder, then the date as yyyy-MM-dd. A failure to
               // create the folder is ignored; the snapshot save below then fails inside
               // SaveImageFile's own catch.
               string reminderFilePath = Path.Combine(NORVAVANGlobal.Admin.SavePath, "Reminder");
               // The folder name uses the invariant culture, so its form does not depend on the
               // system locale.
               String ymdPath = Path.Combine(reminderFilePath, nowDateTime.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));

               if (!System.IO.Directory.Exists(ymdPath))
               {
                   try
                   {
                       System.IO.Directory.CreateDirectory(ymdPath);
                   }
                   catch
                   {
                   }
               }

               // Without IsSaveReminder, nothing is saved, recorded or mailed; only the sound or
               // speech at the end runs.
               if (e.IsSaveReminder)
               {
                   string detectFilePath = Path.Combine(NORVAVANConfig.Config.DetectFolder, nowDateTime.ToString("yyyy-MM-dd_HHmmss", System.Globalization.CultureInfo.InvariantCulture)
                       + JPG_EXTENSION);

                   // The raw dump goes to DetectFolder only when one is configured; ToDetectFile
                   // writes the visible JPEG followed by the IR values.
                   if (!string.IsNullOrEmpty(NORVAVANConfig.Config.DetectFolder))
                   {
                       ToDetectFile(e.DCImage, e.IRFrame, detectFilePath);
                   }
                   List<NORVAVANAlarmInfo> alarmList = new List<NORVAVANAlarmInfo>();
                   string temperatureStr = string.Empty;
                   // temperatureStr joins every face's temperature, each with a leading
                   // underscore. Two faces reading 37.8 and 38.2 give file names ending in
                   // _37.8_38.2.JPG.
                   for (int index = 0; index < e.FaceDrawInfoList.Count; index++)
                   {
                       temperatureStr += "_" + e.FaceDrawInfoList[index].GetTemperature();
                   }
                   string alarmRawFilePath = Path.Combine(ymdPath, ALARM_IR_PREFIX + nowDateTime.ToString("yyyy-MM-dd_HHmmss", System.Globalization.CultureInfo.CurrentCulture) + temperatureStr + JPG_EXTENSION);
                   string alarmDcFilePath = Path.Combine(ymdPath, ALARM_DC_PREFIX + nowDateTime.ToString("yyyy-MM-dd_HHmmss", System.Globalization.CultureInfo.CurrentCulture) + temperatureStr + JPG_EXTENSION);
                   string sendMailPath = string.Empty;

                   // With AlarmSnapshot on, one annotated full frame is saved: the visible frame,
                   // unless privacy is on or no visible image came with the event, in which case
                   // the IR frame. sendMailPath stays empty when snapshots are off.
                   if (NORVAVANGlobal.Admin.AlarmSnapshot)
                   {
                       if (!NORVAVANGlobal.Admin.IsPrivacy && e.DCImage != null)
                       {
                           // The visible snapshot uses the reminder logo and the faces' pixel
                           // rectangles.
                           SaveImageFile(false, e.DCImage, e.FaceDrawInfoList, NORVAVANGlobal.ReminderPictureLogo, alarmDcFilePath);
                           sendMailPath = alarmDcFilePath;
                       }
                       else
                       {
                           // The IR frame is rendered from its raw values with the live palette
                           // and the scale limits turned into AD values, so the colours match the
                           // screen.
                           SaveImageFile(true, OWBIRFrame.ToImage(this.IRCamera.Palette, this.IRCamera.TemperatureToMaxAD(this.IRCamera.ScaleMax), IRCamera.TemperatureToMinAD(IRCamera.ScaleMin), 0xFF, e.IRFrame.GetValues()), e.FaceDrawInfoList, NORVAVANGlobal.ReminderPictureLogo, alarmRawFilePath);
                           sendMailPath = alarmRawFilePath;
                       }
                   }

                   for (int index = 0; index < e.FaceDrawInfoList.Count; index++)
                   {
                       NORVAVANFaceDrawInfo faceDrawInfo = e.FaceDrawInfoList[index];

                       Image faceImage = null;
                       if (!NORVAVANGlobal.Admin.IsPrivacy && e.DCImage != null)
                       {
                           // The crop adds DRAW_RECT_MARGIN, 40 pixels, on every side and is then
                           // clipped. A face at (20, 100, 120, 150) gives (−20, 60, 200, 230), and
                           // X then becomes 0. Moving X or Y to 0 keeps the width and height, so
                           // the crop shifts rather than shrinks.
                           Rectangle cutRect = new Rectangle(faceDrawInfo.RawRect.X - DRAW_RECT_MARGIN, faceDrawInfo.RawRect.Y - DRAW_RECT_MARGIN, faceDrawInfo.RawRect.Width + DRAW_RECT_MARGIN * 2, faceDrawInfo.RawRect.Height + DRAW_RECT_MARGIN * 2);
                           if (cutRect.X < 0)
                           {
                               cutRect.X = 0;
                           }
                           if (cutRect.Y < 0)
                           {
                               cutRect.Y = 0;
                           }
                           if (cutRect.X + cutRect.Width > e.DCImage.Width)
                           {
                               cutRect.Width = e.DCImage.Width - cutRect.X;
                           }
                           if (cutRect.Y + cutRect.Height > e.DCImage.Height)
                           {
                               cutRect.Height = e.DCImage.Height - cutRect.Y;
                           }
                           // The cropped thumbnail is used both for the reminder list and for the
                           // alarm dialog below.
                           faceImage = NORVAVANImageUtil.Cut(e.DCImage, cutRect);

                           // Added to the reminder list on the UI thread. TryInvoke may drop it if
                           // another thread is inside TryInvoke at that instant.
                           TryInvoke(new Action<ReminderFaceInfo>(AddReminder), new ReminderFaceInfo(faceImage, faceDrawInfo.GetTemperature(),
                                       nowDateTime.ToString("MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture),
                                       alarmDcFilePath));
                           
                       }
                       else
                       {
                           // With privacy on or no visible image, the RectF fractions are scaled
                           // to the IR frame and the same 40-pixel margin is applied.
                           Rectangle tempImageRect = new Rectangle((int)(faceDrawInfo.RectF.X * e.IRFrame.Width), (int)(faceDrawInfo.RectF.Y * e.IRFrame.Height), (int)(faceDrawInfo.RectF.Width * e.IRFrame.Width), (int)(faceDrawInfo.RectF.Height * e.IRFrame.Height));
                           Rectangle cutRect = new Rectangle(tempImageRect.X - DRAW_RECT_MARGIN, tempImageRect.Y - DRAW_RECT_MARGIN, tempImageRect.Width + DRAW_RECT_MARGIN * 2, tempImageRect.Height + DRAW_RECT_MARGIN * 2);
                           if (cutRect.X < 0)
                           {
                               cutRect.X = 0;
                           }
                           if (cutRect.Y < 0)
                           {
                               cutRect.Y = 0;
                           }
                           if (cutRect.X + cutRect.Width > e.IRFrame.Width)
                           {
                               cutRect.Width = e.IRFrame.Width - cutRect.X;
                           }
                           if (cutRect.Y + cutRect.Height > e.IRFrame.Height)
                           {
                               cutRect.Height = e.IRFrame.Height - cutRect.Y;
                           }
                           // The IR image is rendered again for every face before cropping.
                           faceImage = NORVAVANImageUtil.Cut(OWBIRFrame.ToImage(this.IRCamera.Palette, IRCamera.TemperatureToMaxAD(IRCamera.ScaleMax), IRCamera.TemperatureToMinAD(IRCamera.ScaleMin), 0xFF, e.IRFrame.GetValues()), cutRect);
                           TryInvoke(new Action<ReminderFaceInfo>(AddReminder), new ReminderFaceInfo(faceImage, faceDrawInfo.GetTemperature(), nowDateTime.ToString("MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture), alarmRawFilePath));
                           
                       }
                       #region 报警弹窗
                       // One alarm dialog per face, posted with BeginInvoke rather than TryInvoke,
                       // so it is never dropped. Each dialog stays in dialogControls until
                       // LeaveTrigger closes those whose AlarmName is among the departing face
                       // IDs.
                       if (NORVAVANGlobal.Admin.AutoAlarmEnable)
                       {
                           this.BeginInvoke(new Action(() =>
                           {
                               // The dialog text is VoiceText, or the built-in alarm text when
                               // VoiceText is empty.
                               var dialog = DialogControlEx.ShowAlarm(string.IsNullOrEmpty(NORVAVANGlobal.Admin.VoiceText) ? ALARM_SPEECH_TEXT : NORVAVANGlobal.Admin.VoiceText, faceImage, faceDrawInfo.FaceID);
                               dialogControls.Add(dialog);                             
                           }));
                       }
                       #endregion

                       // One database row per face, holding the raw and corrected kelvin readings,
                       // the threshold converted to kelvin, the reminder flag, the time and the
                       // saved snapshot path.
                       NORVAVANGlobal.FaceDetectToDB(faceDrawInfo.FaceID, faceDrawInfo.Temperature, faceDrawInfo.CorrectedTemperature, new NORVAVANTemperature(AlarmTemperature, NORVAVANTemperature.Unit).Kelvin, faceDrawInfo.IsReminder, nowDateTime, sendMailPath);
                       // Both temperatures are converted from kelvin to the display unit for the
                       // mail body. The count is the running alarm total from the last Statics
                       // event.
                       SendAlarmMail(new NORVAVANTemperature(faceDrawInfo.CorrectedTemperature, TemperatureUnit.K).CurTemperature, sendMailPath, nowDateTime, NORVAVANGlobal.All_AlarmCount, new NORVAVANTemperature(faceDrawInfo.Temperature, TemperatureUnit.K).CurTemperature, NORVAVANTemperature.Unit);
                   }
               }

               //语音提示
               if (NORVAVANGlobal.Admin.VoiceAlarmEnabled)
               {
                   // VoiceAlarmEnabled chooses SpeechAlarm, which plays the custom wav or speaks,
                   // over the built-in alarm sound. Failures such as a missing audio device are
                   // swallowed.
                   try
                   {
                       SpeechAlarm();
                   }
                   catch (Exception)
                   {
                       //无声音设备时发声异常
                   }
               }
               else
               {
                   try
                   {
                       SoundAlarm();
                   }
                   catch
                   {
                   }
               }
           });
        }


        /// <summary>
        /// Writes the visible frame as JPEG bytes, with no length before them, then every IR value
        /// as a little-endian ushort, row by row. A 384 by 288 frame adds 2 × 384 × 288 = 221,184
        /// bytes after the JPEG. Any exception is swallowed and can leave a partly written file.
        /// </summary>
        private void ToDetectFile(Image dcImage, OWBIRFrame irFrame, string fileName)
        {
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // The image is encoded into memory first, and those bytes are then
                            // copied into the file writer.
                            dcImage.Save(ms, ImageFormat.Jpeg);
                            Byte[] data = new Byte[ms.Length];
                            ms.Position = 0;
                            ms.Read(data, 0, (int)ms.Length);
                            ms.Close();
                            bw.Write(data);
                        }

                        int width = irFrame.Width;
                        int height = irFrame.Height;
                        ushort[,] values = irFrame.GetValues();
                        for (int y = 0; y < height; y++)
                        {
                            for (int x = 0; x < width; x++)
                            {
                                // values is indexed [x, y], so the outer loop over y writes whole
                                // rows.
                                bw.Write(values[x, y]);
                            }
                        }

                        bw.Close();
                    }
                    fs.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the reminder task and blocks it until playback or speech finishes.
        /// </summary>
        private void SpeechAlarm()
        {
            if (player != null)
            {
                // A non-null Tag marks the custom wav as playing; an alarm that arrives meanwhile
                // returns without sound.
                if (player.Tag == null)
                {
                    player.Tag = "play";
                    player.PlaySync();
                    player.Tag = null;
                }
            }
            else
            {
                // A non-null speechSyn means another alarm is speaking right now, so this one
                // stays silent.
                if (speechSyn != null)
                {
                    return;
                }
                // A fresh synthesizer is created for each spoken alarm and disposed afterwards.
                speechSyn = new SpeechSynthesizer();
                try
                {
                    string voiceName = string.Empty;
                    // Voice selection follows the QR announcer: the first installed voice whose
                    // culture, or parent culture, has the current culture's name.
                    foreach (var voice in speechSyn.GetInstalledVoices())
                    {
                        if (voice.VoiceInfo.Culture.Name == System.Globalization.CultureInfo.CurrentCulture.Name ||
                             voice.VoiceInfo.Culture.Parent.Name == System.Globalization.CultureInfo.CurrentCulture.Name)
                        {
                            voiceName = voice.VoiceInfo.Name;
                            break;
                        }
                    }
                    speechSyn.Volume = 100;  // 设置音量（0~100）
                    speechSyn.Rate = 0;     // 设置说话速度（-10~10）
                    if (!string.IsNullOrEmpty(voiceName))
                    {
                        speechSyn.SelectVoice(voiceName);
                    }
                    // Speaks VoiceText, or the built-in alarm text when VoiceText is empty, and
                    // returns only when speaking ends.
                    speechSyn.Speak(string.IsNullOrEmpty(NORVAVANGlobal.Admin.VoiceText) ? ALARM_SPEECH_TEXT : NORVAVANGlobal.Admin.VoiceText);
                }
                finally
                {
                    // Clearing the field ends the busy state, also when speaking fails.
                    speechSyn.Dispose();
                    speechSyn = null;
                }
            }          
        }
       

        /// <summary>
        /// A Tag of true means idle. PlaySync blocks the reminder task until the sound ends, and
        /// any alarm arriving in that time returns at once.
        /// </summary>
        private void SoundAlarm()
        {
            if (!((bool)alarmSoundPlayer.Tag))
            {
                return;
            }

            alarmSoundPlayer.Tag = false;
            alarmSoundPlayer.PlaySync();
            alarmSoundPlayer.Tag = true;
        }

        /// <summary>
        /// 在图像上绘制人脸框、温度和Logo后保存为文件。
        /// </summary>
        private void SaveImageFile(bool isIR, Image image, List<NORVAVANFaceDrawInfo> faceDrawInfoList, Image logo, string fileName)
        {
            // Draws onto a new bitmap of the source's size, so the source image itself is left
            // unmarked. Any exception abandons the file silently.
            try
            {
                using Bitmap canvas = new Bitmap(image.Width, image.Height);
                using Graphics g = Graphics.FromImage(canvas);
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                g.DrawImage(image, 0, 0, image.Width, image.Height);

                // Draws one box and one label per face, in list order.
                for (int index = 0; index < faceDrawInfoList.Count; index++)
                {
                    NORVAVANFaceDrawInfo tempFaceDrawInfo = faceDrawInfoList[index];

                    Rectangle tempRect = new Rectangle();
                    // IR images are addressed through the RectF fractions; visible images use the
                    // face's RawRect pixels directly.
                    if (isIR)
                    {
                        tempRect = new Rectangle((int)(tempFaceDrawInfo.RectF.X * image.Width), (int)(tempFaceDrawInfo.RectF.Y * image.Height), (int)(tempFaceDrawInfo.RectF.Width * image.Width), (int)(tempFaceDrawInfo.RectF.Height * image.Height));
                    }
                    else
                    {
                        tempRect = tempFaceDrawInfo.RawRect;
                    }

                    //画方框。
                    DrawRectangle(g, tempRect, false, true, tempFaceDrawInfo.IsReminder);

                    //画温度文字。
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Far;


                    // Passing isSample false and isStable true means saved pictures are coloured
                    // only by the reminder flag, red or green, never orange.
                    DrawHollowString(g, tempFaceDrawInfo.ToString(), tempRect.Location, NORVAVANGlobal.IRFont.ToFont(), stringFormat, false, true, tempFaceDrawInfo.IsReminder);
                }

                //画Logo。
                if (logo != null)
                {
                    // The logo sits 5 pixels from the left edge, with its bottom on the image's
                    // bottom.
                    g.DrawImage(logo, new Point(5, image.Height - logo.Height));
                }

                g.Dispose();
                canvas.Save(fileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors the reminder handler for ordinary detections. It saves into SavePath's Preview
        /// folder under PreviewSnapshot with the preview logo, adds one thumbnail per face to the
        /// preview list and writes one row per face, but raises no dialog, mail or sound. File
        /// names reuse the ALARM_ prefixes.
        /// </summary>
        private void FaceMarkerCollection_PreviewTrigger(object sender, PreviewEventArgs e)
        {
            PreviewTask = Task.Factory.StartNew(() =>
            {
                DateTime nowDateTime = DateTime.Now;

                string previewPath = Path.Combine(NORVAVANGlobal.Admin.SavePath, "Preview");
                // The date folder uses the invariant culture, as the reminder folder does.
                String ymdPath = Path.Combine(previewPath, nowDateTime.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));

                if (!System.IO.Directory.Exists(ymdPath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(ymdPath);
                    }
                    catch
                    {
                    }
                }

                string detectFilePath = Path.Combine(NORVAVANConfig.Config.DetectFolder, nowDateTime.ToString("yyyy-MM-dd_HHmmss", System.Globalization.CultureInfo.InvariantCulture)
                    + JPG_EXTENSION);
                // The raw dump is written only when DetectFolder is configured.
                if (!string.IsNullOrEmpty(NORVAVANConfig.Config.DetectFolder))
                {
                    ToDetectFile(e.DCImage, e.IRFrame, detectFilePath);
                }

                string temperatureStr = string.Empty;
                for (int index = 0; index < e.FaceDrawInfoList.Count; index++)
                {
                    temperatureStr = "_" + e.FaceDrawInfoList[index].GetTemperature();
                }

                string rawFilePath = Path.Combine(ymdPath, ALARM_IR_PREFIX + nowDateTime.ToString("yyyy-MM-dd_HHmmss", System.Globalization.CultureInfo.CurrentCulture) + temperatureStr + JPG_EXTENSION);
                string dcFilePath = Path.Combine(ymdPath, ALARM_DC_PREFIX + nowDateTime.ToString("yyyy-MM-dd_HHmmss", System.Globalization.CultureInfo.CurrentCulture) + temperatureStr + JPG_EXTENSION);
                string snapshotFilePath = string.Empty;

                // snapshotFilePath stays empty when PreviewSnapshot is off, and that empty path is
                // what each database row records.
                if (NORVAVANGlobal.Admin.PreviewSnapshot)
                {
                    if (!NORVAVANGlobal.Admin.IsPrivacy && e.DCImage != null)
                    {
                        // Visible snapshot with the preview logo.
                        SaveImageFile(false, e.DCImage, e.FaceDrawInfoList, NORVAVANGlobal.PreviewPictureLogo, dcFilePath);
                        snapshotFilePath = dcFilePath;
                    }
                    else
                    {
                        SaveImageFile(true, OWBIRFrame.ToImage(IRCamera.Palette, IRCamera.TemperatureToMaxAD(IRCamera.ScaleMax), IRCamera.TemperatureToMinAD(IRCamera.ScaleMin), 0xFF, e.IRFrame.GetValues()), e.FaceDrawInfoList, NORVAVANGlobal.PreviewPictureLogo, rawFilePath);
                        snapshotFilePath = rawFilePath;
                    }
                }

                for (int index = 0; index < e.FaceDrawInfoList.Count; index++)
                {
                    NORVAVANFaceDrawInfo faceDrawInfo = e.FaceDrawInfoList[index];


                    if (!NORVAVANGlobal.Admin.IsPrivacy && e.DCImage != null)
                    {
                        //预览快照只保存截取后的人脸图。
                        Rectangle cutRect = new Rectangle(faceDrawInfo.RawRect.X - DRAW_RECT_MARGIN, faceDrawInfo.RawRect.Y - DRAW_RECT_MARGIN, faceDrawInfo.RawRect.Width + DRAW_RECT_MARGIN * 2, faceDrawInfo.RawRect.Height + DRAW_RECT_MARGIN * 2);
                        if (cutRect.X < 0)
                        {
                            cutRect.X = 0;
                        }
                        if (cutRect.Y < 0)
                        {
                            cutRect.Y = 0;
                        }
                        if (cutRect.X + cutRect.Width > e.DCImage.Width)
                        {
                            cutRect.Width = e.DCImage.Width - cutRect.X;
                        }
                        if (cutRect.Y + cutRect.Height > e.DCImage.Height)
                        {
                            cutRect.Height = e.DCImage.Height - cutRect.Y;
                        }
                        // Uses the same 40-pixel margin and edge clipping as the reminder
                        // thumbnails.
                        Image faceImage = NORVAVANImageUtil.Cut(e.DCImage, cutRect);

                        // Posted through TryInvoke, so a thumbnail may be dropped under
                        // contention.
                        TryInvoke(new Action<PreviewFaceInfo>(AddPreview), new PreviewFaceInfo(faceImage, faceDrawInfo.GetTemperature(), dcFilePath));
                       
                    }
                    else
                    {
                        Rectangle tempImageRect = new Rectangle((int)(faceDrawInfo.RectF.X * e.IRFrame.Width), (int)(faceDrawInfo.RectF.Y * e.IRFrame.Height), (int)(faceDrawInfo.RectF.Width * e.IRFrame.Width), (int)(faceDrawInfo.RectF.Height * e.IRFrame.Height));
                        Rectangle cutRect = new Rectangle(tempImageRect.X - DRAW_RECT_MARGIN, tempImageRect.Y - DRAW_RECT_MARGIN, tempImageRect.Width + DRAW_RECT_MARGIN * 2, tempImageRect.Height + DRAW_RECT_MARGIN * 2);
                        if (cutRect.X < 0)
                        {
                            cutRect.X = 0;
                        }
                        if (cutRect.Y < 0)
                        {
                            cutRect.Y = 0;
                        }
                        if (cutRect.X + cutRect.Width > e.IRFrame.Width)
                        {
                            cutRect.Width = e.IRFrame.Width - cutRect.X;
                        }
                        if (cutRect.Y + cutRect.Height > e.IRFrame.Height)
                        {
                            cutRect.Height = e.IRFrame.Height - cutRect.Y;
                        }
                        // The IR thumbnail is cut from a freshly rendered IR image.
                        Image faceImage = NORVAVANImageUtil.Cut(OWBIRFrame.ToImage(IRCamera.Palette, IRCamera.TemperatureToMaxAD(IRCamera.ScaleMax), IRCamera.TemperatureToMinAD(IRCamera.ScaleMin), 0xFF, e.IRFrame.GetValues()), cutRect);

                        TryInvoke(new Action<PreviewFaceInfo>(AddPreview), new PreviewFaceInfo(faceImage, faceDrawInfo.GetTemperature(), rawFilePath));
                        
                    }

                    // One row per face, as in the reminder handler.
                    NORVAVANGlobal.FaceDetectToDB(faceDrawInfo.FaceID, faceDrawInfo.Temperature, faceDrawInfo.CorrectedTemperature, new NORVAVANTemperature(AlarmTemperature, NORVAVANTemperature.Unit).Kelvin, faceDrawInfo.IsReminder, nowDateTime, snapshotFilePath);
                }
            });
        }

        /// <summary>
        /// Both labels are updated through TryInvoke, so a count may miss one display update under
        /// contention; the next event shows the new totals.
        /// </summary>
        private void FaceMarkerCollection_StaticsTrigger(object sender, StaticsEventArgs e)
        {
            TryInvoke(new Action<string>(SetAlarmNum), new object[] { e.ReminderCount.ToString() });
            TryInvoke(new Action<string>(SetAccumulateNum), new object[] { e.AccCount.ToString() });

            // All_AlarmCount takes the running total, while the daily counters add this event's
            // increments. The data task receives the totals.
            NORVAVANGlobal.All_AlarmCount = e.ReminderCount;
            NORVAVANGlobal.Daily_AccCount += e.NewAccCount;
            NORVAVANGlobal.Daily_AlarmCount += e.NewReminderCount;

            DataTask.RefreshStaticsData(e.AccCount, e.ReminderCount);
        }

        /// <summary>
        /// Acts only in AI mode and while the IR image is stable. It does not check IsSample, so
        /// samples keep accumulating after a sampling run completes and the correction keeps being
        /// refitted.
        /// </summary>
        private void FaceMarkerCollection_SampleTrigger(object sender, SampleEventArgs e)
        {
            if (NORVAVANGlobal.Admin.AlarmMode != AlarmMode.AI)
            {
                return;
            }

            if (IsStable)
            {
                SampleTask = Task.Factory.StartNew(() =>
                {
                    // Each marker whose maximum temperature lies strictly inside the valid kelvin
                    // range adds one count to its 0.1 K bin; 309.84 K goes to key 3098.
                    lock (LockSampleMap)
                    {
                        float maxTemperature = 273.15f;

                        for (int index = 0; index < e.FaceMarkerList.Count; index++)
                        {
                            NORVAVANFaceMarker faceMarker = e.FaceMarkerList[index];

                            if (faceMarker.GetMaxTemperature(out maxTemperature))
                            {
                                if (maxTemperature > VALID_KELVIN_MIN && maxTemperature < VALID_KELVIN_MAX)
                                {
                                    int key = (int)Math.Round(maxTemperature * 10);

                                    if (CurrentSampleMap.ContainsKey(key))
                                    {
                                        CurrentSampleMap[key] += 1;
                                    }
                                    else
                                    {

                                        CurrentSampleMap.Add(key, 1);
                                    }
                                }
                            }
                        }
                    }

                    // Called after the lock is released; BuildAIAlarmParam takes the lock again
                    // for its own copy.
                    BuildAIAlarmParam();
                });

            }
        }

        /// <summary>
        /// Acts only when auto alarm dialogs are enabled. On the UI thread it closes and forgets
        /// every dialog whose AlarmName is in the departing face list. ToList lets the loop remove
        /// entries from dialogControls while iterating.
        /// </summary>
        private void FaceMarkerCollection_LeaveTrigger(object sender, LeaveEventArgs e)
        {
            if (NORVAVANGlobal.Admin.AutoAlarmEnable)
            {
                this.BeginInvoke(new Action(() =>
                {
                    var controlsToDispose = dialogControls
                       .Where(p => e.FaceIDList.Contains(p.AlarmName));

                    if (controlsToDispose != null)
                    {
                        foreach (var control in controlsToDispose.ToList())
                        {
                            control.Close();
                            dialogControls.Remove(control);
                        }
                    }
                }));
            }
        }
        /// <summary>
        /// 根据人脸集合采样数据来建立校正参数。
        /// </summary>
        private void BuildAIAlarmParam()
        {
            Dictionary<int, int> tmpMap = new Dictionary<int, int>();

            //把采集到的数据，根据采样次数从大到小排序。

            lock (LockSampleMap)
            {
                // Copied under the lock and ordered by count, most frequent temperature first.
                tmpMap = CurrentSampleMap.OrderByDescending(p => p.Value).ToDictionary(p => p.Key, o => o.Value);
            }

            //计算总采样个数。
            int totalSmpCount = 0;

            // The total is the sum of all bin counts.
            foreach (var kvp in tmpMap)
            {
                totalSmpCount += kvp.Value;
            }

            // A sampling run ends once the histogram holds MIN_SAMPLE_COUNT samples in total, and
            // the completion panel is then shown on the UI thread.
            if (totalSmpCount >= MIN_SAMPLE_COUNT)
            {
                if (IsSample)
                {
                    IsSample = false;


                    //全屏显示采集完成。
                    TryInvoke(new Action(() => { SetSampleCompletePanelVisible(); }));
                }
            }

            // SampleCount is updated on every call, during a run or not; the overlays read it.
            SampleCount = totalSmpCount;

            List<float> sampleTemperatures = new List<float>();

            //用前80%的样本，建立校正关系。
            int curSmpCount = 0;

            // Takes the most frequent bins until the running count exceeds 80 % of the total. The
            // test runs before each bin, so the bin that crosses the line is included. With 20
            // samples in bins of 8, 6, 4 and 2, the bins of 8, 6 and 4 are used, giving 18 values.
            foreach (var kvp in tmpMap)
            {
                if (curSmpCount > (totalSmpCount * 0.8))
                {
                    break;
                }

                for (int index = 0; index < kvp.Value; index++)
                {
                    // Turns bin keys back into kelvin: 3098 becomes 309.8.
                    sampleTemperatures.Add((float)kvp.Key / 10);
                }

                curSmpCount += kvp.Value;
            }

            // With no samples at all, nothing is changed.
            if (sampleTemperatures.Count != 0)
            {
                // The offset is the sample mean in the display unit, minus the threshold, plus
                // 0.5, clamped to 0..0.5. In °C, a mean of 37.0 with a threshold of 37.3 gives
                // 0.2, while a mean of 36.6 gives −0.2 and is clamped to 0.
                float curAlarmOffset = new NORVAVANTemperature(sampleTemperatures.Average(), TemperatureUnit.K).CurTemperature - AlarmTemperature + DIFF_VALUE;
                if (curAlarmOffset < 0)
                {
                    _AlarmTemperatureOffset = 0;
                }
                else if (curAlarmOffset > DIFF_VALUE)
                {
                    _AlarmTemperatureOffset = DIFF_VALUE;
                }
                else
                {
                    _AlarmTemperatureOffset = curAlarmOffset;
                }

                sampleTemperatures.Sort();

                // After sorting, the first and last values are the extremes.
                float minTmp = sampleTemperatures[0];
                float maxTmp = sampleTemperatures[sampleTemperatures.Count - 1];

                // When both ends lie in the valid range, a span under AI_MIN_RANGE is widened by
                // 0.65 K on each side (309.2..309.8 becomes 308.55..310.45), a zero span copies
                // the target range, and any other span uses min..max. If only one end is valid,
                // the range is 1.3 K from that end. If neither is, the target range is copied.
                if (minTmp > VALID_KELVIN_MIN && minTmp < VALID_KELVIN_MAX && maxTmp > VALID_KELVIN_MIN && maxTmp < VALID_KELVIN_MAX)
                {
                    float diffValue = maxTmp - minTmp;

                    if (diffValue < AI_MIN_RANGE && diffValue > 0)
                    {
                        OffsetArray[2] = minTmp - 0.65f;
                        OffsetArray[3] = maxTmp + 0.65f;
                    }
                    else if (diffValue <= 0)
                    {
                        OffsetArray[2] = OffsetArray[0];
                        OffsetArray[3] = OffsetArray[1];
                    }
                    else
                    {
                        OffsetArray[2] = minTmp;
                        OffsetArray[3] = maxTmp;
                    }
                }
                else if ((minTmp > VALID_KELVIN_MIN && minTmp < VALID_KELVIN_MAX) && (maxTmp <= VALID_KELVIN_MIN || maxTmp >= VALID_KELVIN_MAX))
                {
                    OffsetArray[2] = minTmp;
                    OffsetArray[3] = minTmp + AI_MIN_RANGE;
                }
                else if ((minTmp <= VALID_KELVIN_MIN || minTmp >= VALID_KELVIN_MAX) && (maxTmp > VALID_KELVIN_MIN && maxTmp < VALID_KELVIN_MAX))
                {
                    OffsetArray[2] = maxTmp - AI_MIN_RANGE;
                    OffsetArray[3] = maxTmp;
                }
                else
                {
                    OffsetArray[2] = OffsetArray[0];
                    OffsetArray[3] = OffsetArray[1];
                }

                // The upper source bound is then raised by DIFF_VALUE in every case.
                // 308.55..310.45 becomes 308.55..310.95, and a 309.75 K reading then maps to 1.3 ×
                // 1.2 / 2.4 + 309.15 = 309.80 K.
                OffsetArray[3] = OffsetArray[3] + DIFF_VALUE;
            }
        }

        private void SetAlarmNum(string count)
        {
            lblAlarmNum.Text = count;
        }

        private void SetAccumulateNum(string count)
        {
            lblAccumulateNum.Text = count;
        }

        #endregion 事件

        #region 界面访问

        /// <summary>
        /// 在锁保护下，打开一个Invoke接口。
        /// </summary>
        /// <param name="method"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private object TryInvoke(Delegate method, params object[] args)
        {
            // Never waits for the lock: if another thread is inside, the update is dropped and
            // null is returned. Otherwise BeginInvoke queues the delegate on the UI thread and its
            // IAsyncResult is returned.
            if (Monitor.TryEnter(LockObject))
            {
                try
                {
                    return this.BeginInvoke(method, args);
                }
                finally
                {
                    Monitor.Exit(LockObject);
                }
            }
            return null;
        }

        /// <summary>
        /// Entry point for settings changes. In AI mode, unless a sampling run is already going,
        /// the count is reset and the user is asked to sample again; the histogram itself is
        /// cleared only if the user confirms.
        /// </summary>
        public void RefreshCurrentSampleMap()
        {
            if (NORVAVANGlobal.Admin.AlarmMode == AlarmMode.AI)
            {
                if (!IsSample)
                {
                    SampleCount = 0;
                    PrepareSample();
                }

            }
        }

        /// <summary>
        /// When enabled, the calibration thread is restarted, even if one is running; when
        /// disabled, it is stopped.
        /// </summary>
        public void RefreshMainFormBlackCaliThread()
        {
            if (NORVAVANGlobal.Admin.BlackCaliEnabled)
            {
                StartBlackCaliThread();
            }
            else
            {
                StopBlackCaliThread();
            }
        }

        /// <summary>
        /// 建立黑体得线程和黑体点校正任务。
        /// </summary>
        private void StartBlackCaliThread()
        {
            // Any running calibration thread is aborted first, so only one calibration loop runs
            // at a time.
            if (BlackCaliThread != null)
            {
                BlackCaliCanceled = true;
                BlackCaliThread.Abort();
            }

            BlackCaliCanceled = false;
            BlackCaliThread = new Thread(BlackCaliCallback);
            BlackCaliThread.Start();
        }

        /// <summary>
        /// 取消黑体点校正任务的线程
        /// </summary>
        private void StopBlackCaliThread()
        {
            if (BlackCaliThread != null)
            {
                BlackCaliCanceled = true;
                BlackCaliThread.Abort();
            }
        }

        /// <summary>
        /// Each round, while the IR camera is connected, shows a notice and looks for a 6 by 6
        /// patch whose every pixel lies within BLACK_RANGE of the configured black-body
        /// temperature. It then sets the IR AD offset so that the patch's mean reads as that
        /// temperature. Rounds are BLACK_CALI_SPAN, 60 seconds, apart.
        /// </summary>
        private void BlackCaliCallback()
        {
            while (!BlackCaliCanceled)
            {
                if (IRCamera.IsConnected)
                {
                    TryInvoke(new Action(() => { NORVAVANPopupMessageBox.ShowMessage(Resources.BlackCaliText); }));

                    // The window is in kelvin and exclusive: a black body set to 35 °C, 308.15 K,
                    // accepts readings from 305.45 K to 310.85 K.
                    float minTemperature = new NORVAVANTemperature(NORVAVANGlobal.Admin.BlackTemperature, NORVAVANTemperature.Unit).Kelvin - BLACK_RANGE;
                    float maxTemperature = new NORVAVANTemperature(NORVAVANGlobal.Admin.BlackTemperature, NORVAVANTemperature.Unit).Kelvin + BLACK_RANGE;
                    // blackAD is the AD value the configured black-body temperature should read
                    // as.
                    ushort blackAD = IRCamera.TemperatureToAD(new NORVAVANTemperature(NORVAVANGlobal.Admin.BlackTemperature, NORVAVANTemperature.Unit).Kelvin);

                    // With no frame yet, the round is retried after one second; continue skips the
                    // 60-second wait at the end of the loop.
                    if (IRFrame == null)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    // Holds one temperature per pixel, indexed [x, y]; a null result skips the
                    // search for this round.
                    float[,] srcTValues = IRFrame.GetSrcTValues(IRCamera);
                    if (srcTValues != null)
                    {
                        int count = 5;
                        bool isPatchFound = false;
                        double matchingTotalTemperature = 0;
                        // Up to 5 passes, with a 1 s pause after each pass that finds nothing; each
                        // later pass scans the latest frame (the last one read, once disconnected).
                        for (; count > 0; count--, Thread.Sleep(1000), srcTValues = IRFrame?.GetSrcTValues(IRCamera) ?? srcTValues)
                        {
                            // Patch corners step two rows and one column at a time and stay at
                            // least 11 pixels from the far edges, which keeps the 6 by 6 patch
                            // inside the frame. The first match in scan order wins.
                            for (int y = 0; y < IRCamera.Height - 10; y += 2)
                            {
                                for (int x = 0; x < IRCamera.Width - 10; x++)
                                {
                                    // The sum restarts at every corner. A failing cell breaks out
                                    // with a partial sum, but only a corner whose 36 cells all
                                    // pass leaves isMatching true with the full sum.
                                    matchingTotalTemperature = 0;
                                    bool isMatching = false;
                                    for (int cy = 0; cy < 6; cy++)
                                    {
                                        for (int cx = 0; cx < 6; cx++)
                                        {
                                            matchingTotalTemperature += srcTValues[x + cx, y + cy];
                                            if (srcTValues[x + cx, y + cy] > minTemperature && srcTValues[x + cx, y + cy] < maxTemperature)
                                            {
                                                isMatching = true;
                                            }
                                            else
                                            {
                                                isMatching = false;
                                                break;
                                            }
                                        }
                                        if (!isMatching)
                                        {
                                            break;
                                        }
                                    }
                                    if (isMatching)
                                    {
                                        isPatchFound = true;
                                        break;
                                    }
                                }
                                if (isPatchFound)
                                {
                                    break;
                                }
                            }
                            if (isPatchFound)
                            {
                                break;
                            }
                        }

                        if (isPatchFound)
                        {
                            // Mean of the 36 cells: a sum of 11,106.0 gives 308.5 K.
                            matchingTotalTemperature /= 36;
                            ushort matchingAD = IRCamera.TemperatureToAD((float)matchingTotalTemperature);
                            // The ushort operands are promoted to int, so the difference can be
                            // negative. With the black body at AD 8,200 and the patch at 8,150,
                            // the offset is 50.
                            IRCamera.OffsetADValue = blackAD - matchingAD;
                        }
                        else
                        {
                            // When five passes find no patch, a warning is shown and the offset is
                            // left unchanged.
                            TryInvoke(new Action(() => { NORVAVANPopupMessageBox.ShowMessage(Resources.Warn_BlackNotFound); }));
                        }
                    }
                }
                Thread.Sleep(BLACK_CALI_SPAN);
            }
        }



        /// <summary>
        /// 快捷键功能。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NORVAVANMainForm_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// MainForm触发NORVAVAN.WLIR_IR.NORVAVANMainForm.FormClosing事件的事件处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NORVAVANMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The preferences are saved before anything is torn down. The first file reads the
            // threshold box and both counter labels; the IR file reads the adapter's parameters
            // while the camera is still connected.
            SaveTemplateConfig(Path.Combine(NORVAVANApplicationSettings.BaseDirectory, PREFERENCE_FILE));
            SaveIPTemplateConfig(Path.Combine(NORVAVANApplicationSettings.BaseDirectory, "~DCPreference.xml"));
            SaveIRTemplateConfig(Path.Combine(NORVAVANApplicationSettings.BaseDirectory, IR_PREFERENCE_FILE));
           
            // Each background task gets at most 200 ms to finish before the threads are stopped
            // and the cameras released.
            alarmSoundPlayer.Stop();
            if (ReminderTask != null)
            {
                ReminderTask.Wait(200);
            }

            if (SampleTask != null)
            {
                SampleTask.Wait(200);
            }

            if (PreviewTask != null)
            {
                PreviewTask.Wait(200);
            }

            // Threads and the data task are stopped before the cameras are logged out and their
            // fields set to null.
            StopDetectTaskThread();
            StopBlackCaliThread();
            DataTask.StopTask();
            tStatics.Enabled = false;

            if (DCCamera != null)
            {
                DCCamera.Play -= DCCamera_Play;
                DCCamera.LogoutCamera();
                DCCamera = null;
            }

            IRCamera.FrameChanged -= IRCamera_FrameChanged;
            IRCamera.ScaleModeChanged -= IRCamera_ScaleModeChanged;
            IRCamera.LogoutCamera();
            IRCamera = null;
        }

        /// <summary>
        /// pbIRCamera的Paint事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbIRCamera_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // IRImage is read once, so a frame arriving during the paint cannot swap the image
            // mid-draw.
            Image iri = IRImage;
            if (IRCamera == null || !IRCamera.IsConnected || iri == null)
            {
                return;
            }

            ImageAttributes imageAttributes = new ImageAttributes();
            // TileFlipXY keeps the stretched image's edges from blending with empty pixels outside
            // the source.
            imageAttributes.SetWrapMode(WrapMode.TileFlipXY);
            g.DrawImage(iri, pbIRCamera.ClientRectangle, 0, 0, iri.Width, iri.Height, GraphicsUnit.Pixel, imageAttributes);

            if (!IsStable)
            {
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Near;

                // Shows the minutes and seconds left until StableTime: 754 seconds left shows as
                // 12 and 34. Once StableTime has passed, only the text appears.
                TimeSpan timeSpan = StableTime - DateTime.Now;

                string message = UNSTABLE_TEXT;
                if (timeSpan.TotalSeconds > 0)
                {
                    message += string.Format(Resources.RemainingTime, (int)timeSpan.TotalSeconds / 60, (int)timeSpan.TotalSeconds % 60);
                }
                DrawHollowString(g, message, new Point(pbIRCamera.Width / 2, 5), NORVAVANGlobal.IRFont.ToFont(), stringFormat, Brushes.Red);
            }
            else if (IsSample)
            {
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Near;
                // Shows the samples still needed: with 3 taken, 10 − 3 = 7.
                DrawHollowString(g, string.Format(UNSAMPLE_COUNT_TEXT, MIN_SAMPLE_COUNT - SampleCount), new Point(pbIRCamera.Width / 2, 5), NORVAVANGlobal.IRFont.ToFont(), stringFormat, Brushes.Orange);
            }

            // The shared reference is read once for the whole loop.
            List<NORVAVANFaceDrawInfo> tmpFaceDrawInfoList = FaceDrawInfoList;

            for (int index = 0; index < tmpFaceDrawInfoList.Count; index++)
            {
                NORVAVANFaceDrawInfo faceDrawInfo = tmpFaceDrawInfoList[index];

                // RectF is a fraction of the match scope, which corresponds to the whole IR image,
                // so scaling it by the box size places the face on the IR view.
                Rectangle irDrawRect = new Rectangle((int)(faceDrawInfo.RectF.X * pbIRCamera.Width), (int)(faceDrawInfo.RectF.Y * pbIRCamera.Height), (int)(faceDrawInfo.RectF.Width * pbIRCamera.Width), (int)(faceDrawInfo.RectF.Height * pbIRCamera.Height));

                DrawRectangle(g, irDrawRect, IsSample, IsStable, faceDrawInfo.IsReminder);
                // Boxes are always drawn; temperature labels only when IsTempVisual is set.
                if (NORVAVANGlobal.Admin.IsTempVisual)
                {
                    string temperatureStr = faceDrawInfo.ToString();
                    Font f = NORVAVANGlobal.IRFont.ToFont();
                    SizeF sizeF = g.MeasureString(temperatureStr, f);

                    StringFormat stringFormat = new StringFormat();
              
                    // The label sits above the box, its bottom on the box's top edge, unless the
                    // box is closer to the top than the text is tall; then the label hangs below
                    // that edge.
                    if (irDrawRect.Y <= sizeF.Height)
                    {
                        stringFormat.LineAlignment = StringAlignment.Near;
                    }
                    else
                    {
                        stringFormat.LineAlignment = StringAlignment.Far;
                    }

                    stringFormat.Alignment = StringAlignment.Near;
                    DrawHollowString(g, temperatureStr, irDrawRect.Location, f, stringFormat, IsSample, IsStable, faceDrawInfo.IsReminder);
                }
            }

            if (NORVAVANGlobal.PictureLogo != null)
            {
                // The logo is drawn bottom-left, 5 pixels in.
                g.DrawImage(NORVAVANGlobal.PictureLogo, new Point(pbIRCamera.ClientRectangle.X + 5, pbIRCamera.ClientRectangle.Bottom - NORVAVANGlobal.PictureLogo.Height));
            }
        }

        /// <summary>
        /// tsbIRCamera的Click事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbIRCamera_Click(object sender, EventArgs e)
        {
            if (IRCamera.IsConnected)
            {
                this.Cursor = Cursors.WaitCursor;

                // Saved before logout because SaveIRTemplateConfig copies the parameters only
                // while the camera is connected.
                SaveIRTemplateConfig(Path.Combine(NORVAVANApplicationSettings.BaseDirectory, IR_PREFERENCE_FILE));

                IRCamera.LogoutCamera();

                // Empties the shared list in place and drops the frame and image, so the paint
                // handler stops drawing.
                FaceDrawInfoList.Clear();
                IRFrame = null;
                IRImage = null;

                // Sampling stops on disconnect; a later AI-mode refresh offers it again.
                IsSample = false;

                RefreshIRItems();

                this.Cursor = Cursors.Default;
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;

                IRCameraType type;
                // DetectIR decides the connection type and the address. An empty address means no
                // camera was found or the device record could not be loaded.
                string ipAddress = DetectIR(out type);
                if (string.IsNullOrEmpty(ipAddress))
                {
                    NORVAVANMessageBox.ShowMessage(this, Resources.Warn_IRCheck, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Cursor = Cursors.Default;
                    return;
                }

                // P2P cameras connect on port 10080, other types pass 0; the user name and
                // password are empty.
                bool isSucceedLogin = IRCamera.LoginCamera(type, ipAddress, type == IRCameraType.P2P ? 10080 : 0, string.Empty, string.Empty);
                if (isSucceedLogin)
                {
                    // After login, emissivity is set to 0.98 and streaming starts. The factory
                    // table is then dumped for DetectFolder, and StableTime is set ten minutes
                    // ahead for the countdown.
                    IRCamera.Emissivity = 0.98f;
                    IRCamera.StreamPlay();

                    // Runs after emissivity is set, so lut.dat records 0.98.
                    SaveLUTParam();

                    StableTime = DateTime.Now + MAX_STABLE_TIME_SPAN;


                    // Detection needs both cameras, so the user is told when the visible camera is
                    // not yet connected.
                    if (!DCCamera.IsConnected)
                    {
                        NORVAVANMessageBox.ShowMessage(this, Resources.Warn_IRConnect, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                else
                {
                    NORVAVANMessageBox.ShowMessage(this, Resources.Warn_IRCheck, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Runs on both success and failure. RefreshIRItems applies the connect-time
                // defaults, RefreshIRByTemplate then overwrites the measurement parameters with
                // the saved ones, and the black-body thread is started or stopped according to the
                // settings.
                RefreshIRItems();

                RefreshIRByTemplate();

                RefreshMainFormBlackCaliThread();

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// For USB devices, the first node found by the ZUsb SDK is used as MG200. If there is
        /// none, a UVC scan is repeated up to 8 times, one second apart, blocking the UI thread for
        /// up to about 8 seconds. Network devices use the stored IP as P2P. Any other type, or a
        /// failed record load, returns an empty string.
        /// </summary>
        private string DetectIR(out IRCameraType type)
        {
            type = default(IRCameraType);
            string ipAddress = string.Empty;
            NORVAVANGlobal.Device.DeviceModel = NORVAVANConst.DEVICE_IR;
            if (NORVAVANGlobal.Device.GetObjectByKey())
            {
                switch (NORVAVANGlobal.Device.Type)
                {
                    case NORVAVANConst.TYPE_USB:

                        List<OWBZUsbNode> usbNodes = OWBZUsbSDK.DetectUsbDevice();
                        for (int index = 0; index < usbNodes.Count; index++)
                        {
                            OWBZUsbNode node = usbNodes[index];
                            ipAddress = node.Address;
                            type = IRCameraType.MG200;
                            break;
                        }
                        if (string.IsNullOrEmpty(ipAddress))
                        {
                            int count = 8;
                            while (count > 0)
                            {
                                var nodes = NORVAVANUsb2Detector.GetInstance().DetectUsbDevice();
                                if (nodes.Count > 0)
                                {
                                    // A UVC device is addressed by its name.
                                    ipAddress = nodes[0].Name;
                                    type = IRCameraType.UsbUVC;
                                    break;
                                }
                                System.Threading.Thread.Sleep(1000);
                                count--;
                            }
                        }


                        break;
                    case NORVAVANConst.TYPE_NET:
                        if (string.IsNullOrEmpty(ipAddress))
                        {
                            type = IRCameraType.P2P;
                            ipAddress = NORVAVANGlobal.Device.IP;
                        }
                        break;

                }
            }
            else
            {
                NORVAVANMessageBox.ShowMessage(this, Resources.ConnectDatabaseError, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return ipAddress;
        }

        /// <summary>
        /// Only when DetectFolder is set, lut.dat there is overwritten with the factory table
        /// values, followed by the eight measurement parameters in the order written. Errors are
        /// swallowed.
        /// </summary>
        private void SaveLUTParam()
        {
            if (!string.IsNullOrEmpty(NORVAVANConfig.Config.DetectFolder))
            {
                float[] lut = IRCamera.GetFactoryLUT();
                try
                {
                    string fileName = "lut.dat";

                    using (FileStream fs = new FileStream(Path.Combine(NORVAVANConfig.Config.DetectFolder, fileName), FileMode.Create))
                    {
                        using (BinaryWriter bw = new BinaryWriter(fs))
                        {
                            for (int index = 0; index < lut.Length; index++)
                            {
                                // BinaryWriter writes little-endian, so the table's values follow
                                // one another with no header.
                                bw.Write(lut[index]);
                            }

                            bw.Write(IRCamera.Emissivity);
                            bw.Write(IRCamera.AtmosphericTemperature);
                            bw.Write(IRCamera.ReflectedTemperature);
                            bw.Write(IRCamera.Distance);
                            bw.Write(IRCamera.RelativeHumidity);
                            bw.Write(IRCamera.OffsetTemperature);
                            bw.Write(IRCamera.ExternalOpticsTemperature);
                            bw.Write(IRCamera.ExternalOpticsTransmission);
                            bw.Close();
                        }
                        fs.Close();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 保存模版文件，若保存失败，返回false。
        /// </summary>
        private bool SaveTemplateConfig(string filePath)
        {
            NORVAVANTemplateConfig template = new NORVAVANTemplateConfig(filePath);

            // The threshold is stored in the display unit, converted from the numeric box with the
            // invariant culture. The counters are parsed from the label texts, so those labels
            // must hold plain integers.
            template.AlarmTemperature = Convert.ToSingle(nudAlarmTemperature.Value, System.Globalization.CultureInfo.InvariantCulture);
            template.AccCount = Convert.ToInt32(lblAccumulateNum.Text);
            template.ReminderCount = Convert.ToInt32(lblAlarmNum.Text);

            if (template.SaveConfig())
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Requires NORVAVANGlobal.Match to be set.
        /// </summary>
        private bool SaveIPTemplateConfig(string filePath)
        {
            OWBIPTemplateConfig template = new OWBIPTemplateConfig(filePath);
            template.Address = NORVAVANGlobal.USB_ADDRESS;
            template.MatchID = NORVAVANGlobal.Match.ID;

            if (template.SaveConfig())
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// 保存红外模版文件，若保存失败，返回false。
        /// </summary>
        private bool SaveIRTemplateConfig(string filePath)
        {
            OWBIRTemplateConfig template = new OWBIRTemplateConfig(filePath);

            // When the camera is disconnected, the template is saved without any parameter being
            // set from the camera.
            if (IRCamera.IsConnected)
            {
                template.Emissivity = IRCamera.Emissivity;

                template.AtmosphericTemperature = IRCamera.AtmosphericTemperature;
                template.ReflectedTemperature = IRCamera.ReflectedTemperature;
                template.Distance = IRCamera.Distance;
                template.RelativeHumidity = IRCamera.RelativeHumidity;

                template.ExternalOpticsTemperature = IRCamera.ExternalOpticsTemperature;
                template.ExternalOpticsTransmission = IRCamera.ExternalOpticsTransmission;

                template.OffsetTemperature = IRCamera.OffsetTemperature;
            }

            if (template.SaveConfig())
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// tsbIPCamera的Click事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbIPCamera_Click(object sender, EventArgs e)
        {
            if (DCCamera.IsConnected)
            {
                this.Cursor = Cursors.WaitCursor;

                DCCamera.LogoutCamera();

                FaceDrawInfoList.Clear();
                // DCImage is cleared under LockDCImage, so a paint or detection copy already in
                // progress finishes first.
                lock (LockDCImage)
                {
                    DCImage = null;
                    pbDCCamera.Invalidate();
                }

                IsSample = false;

                RefreshDCItems();

                this.Cursor = Cursors.Default;
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;

                // ConnectIP may replace DCCamera, so the Play subscription below goes to whichever
                // object it leaves in place.
                ConnectIP();

                if (DCCamera.IsConnected)
                {
                    // Video is rendered into pbDCCamera's window handle while Play events supply
                    // DCImage. The 2-second sleep that follows blocks the UI thread before the
                    // detection thread starts.
                    DCCamera.StreamPlay(pbDCCamera.Handle, StreamType.VIDEO, PlayMode.ByTcp);
                    DCCamera.Play += DCCamera_Play;

                    Thread.Sleep(2000);
                    // Starts the detection thread only if none is held yet.
                    StartDetectTaskThread();

                    if (!IRCamera.IsConnected)
                    {
                        NORVAVANMessageBox.ShowMessage(this, Resources.Warn_DCConnect, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    RefreshDCItems();
                }
                this.Cursor = Cursors.Default;
            }
        }

        private void ConnectIP()
        {
            // Loads the visible-camera device record. USB creates an RTSP camera, shows the index
            // dialog, and logs in at the chosen USB address after OK. Network creates another
            // camera class and uses the stored IP. Phone keeps the current object and logs in at
            // RTSP_ADDRESS. Each path warns when the login fails.
            NORVAVANGlobal.Device.DeviceModel = NORVAVANConst.DEVICE_DC;

            if (NORVAVANGlobal.Device.GetObjectByKey())
            {
                switch (NORVAVANGlobal.Device.Type)
                {
                    case NORVAVANConst.TYPE_USB:
                        // A new camera object replaces the current one before the dialog opens,
                        // even if the dialog is then cancelled.
                        DCCamera = new OWBRTSPDCCamera(0);
                        OWBIPIndexForm ipForm = new OWBIPIndexForm();

                        if (ipForm.ShowDialog() == DialogResult.OK)
                        {
                            this.Cursor = Cursors.WaitCursor;

                            DCCamera.LoginCamera(NORVAVANGlobal.USB_ADDRESS, string.Empty, string.Empty);
                            if (!DCCamera.IsConnected)
                            {
                                NORVAVANMessageBox.ShowMessage(this, Resources.Warn_USBCheck, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    case NORVAVANConst.TYPE_NET:
                        DCCamera = new OWBJVSDCCamera(0);
                        this.Cursor = Cursors.WaitCursor;
                        DCCamera.LoginCamera(NORVAVANGlobal.Device.IP, string.Empty, string.Empty);
                        if (!DCCamera.IsConnected)
                        {
                            NORVAVANMessageBox.ShowMessage(this, Resources.Warn_DCCheck, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        break;
                    case NORVAVANConst.TYPE_PHONE:
                        this.Cursor = Cursors.WaitCursor;
                        DCCamera.LoginCamera(NORVAVANGlobal.RTSP_ADDRESS, string.Empty, string.Empty);
                        if (!DCCamera.IsConnected)
                        {
                            NORVAVANMessageBox.ShowMessage(this, Resources.Warn_PhoneCheck, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                }
            }
            else
            {
                NORVAVANMessageBox.ShowMessage(this, Resources.ConnectDatabaseError, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            this.Cursor = Cursors.Default;
        }


        private void DCCamera_Play(object sender, DCPlayEventArgs e)
        {
            // DCImage is replaced on every frame. The QR part runs only when the EnableQRCode
            // setting is exactly 1.
            DCImage = e.Image;

            if (System.Configuration.ConfigurationManager.AppSettings["EnableQRCode"]=="1")
            {
                lock (LockDCImage)
                {

                    using Bitmap img = new Bitmap(e.Image);
                    // The frame is decoded from a private copy while LockDCImage is held.
                    var content = NORVAVAN.Utility.BarcodeHelper.GetTextByQRCode(img);
                    // Only text that differs from lastQRCode is logged, spoken and shown on the UI
                    // thread. The same code seen again later is not announced until a different
                    // one has been.
                    if (!string.IsNullOrEmpty(content) && content!= lastQRCode)
                    {
                        LoggerHelper.Info(content);
                        lastQRCode = content;
                        this.BeginInvoke(new Action(() => {
                            speechQRCode.SpeakAsync("QR-Code scanned");
                            messageBox = NORVAVANMessageBox.ShowMessageForm("QR-Code scanned", Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            isQRCodePopupShown = true;
                        }));
                        
                    }
                    // The first frame without a code after a popup queues one close, 2 s later;
                    // isQRCodePopupShown prevents repeats.
                    if (string.IsNullOrEmpty(content) && isQRCodePopupShown)
                    {
                        isQRCodePopupShown = false;
                        // The close is posted to the UI thread two seconds later and acts on
                        // whatever popup messageBox refers to then.
                        Task.Factory.StartNew(() => {
                            System.Threading.Thread.Sleep(2000);
                            this.BeginInvoke(new Action(() => {
                                messageBox?.Close();
                            }));                            
                        });
                        
                    }
                }
            }       
            // A repaint is requested for every frame, with or without QR decoding.
            pbDCCamera.Invalidate();
        }

        /// <summary>
        /// Restores the threshold through the numeric box, whose ValueChanged sets
        /// AlarmTemperature, and seeds both counter labels and the marker collection so the totals
        /// carry over between runs. An unreadable file changes nothing; a saved value outside the
        /// box's Minimum..Maximum makes the assignment throw.
        /// </summary>
        private void RefreshByTemplate()
        {
            string filePath = Path.Combine(NORVAVANApplicationSettings.BaseDirectory, PREFERENCE_FILE);
            if (File.Exists(filePath))
            {
                NORVAVANTemplateConfig template = new NORVAVANTemplateConfig(filePath);

                if (!template.LoadObjectFromXml(template.Document))
                {
                    return;
                }

                nudAlarmTemperature.Value = Convert.ToDecimal(template.AlarmTemperature, System.Globalization.CultureInfo.InvariantCulture);
                lblAccumulateNum.Text = template.AccCount.ToString();
                lblAlarmNum.Text = template.ReminderCount.ToString();

                FaceMarkerCollection.AccCount = template.AccCount;
                FaceMarkerCollection.ReminderCount = template.ReminderCount;
            }
        }
        /// <summary>
        /// Restores the USB address and, when a match row with the saved ID loads, makes that row
        /// the global match. Otherwise NORVAVANGlobal.Match is left as it was.
        /// </summary>
        private void RefreshByIPTemplate()
        {
            OWBIPTemplateConfig template = null;
            string path = Path.Combine(NORVAVANApplicationSettings.BaseDirectory, "~DCPreference.xml");

            if (File.Exists(path))
            {
                template = new OWBIPTemplateConfig(path);
                if (template.LoadObjectFromXml(template.Document))
                {
                    NORVAVANGlobal.USB_ADDRESS = template.Address;
                    NORVAVANMatchObject matchObject = new NORVAVANMatchObject(NORVAVANGlobal.Connection);
                    matchObject.ID = template.MatchID;
                    if (matchObject.GetObjectByKey())
                    {
                        NORVAVANGlobal.Match = matchObject;
                    }
                }
            }

        }
        /// <summary>
        /// 通过模版的配置，更新对应的值。
        /// </summary>
        private void RefreshIRByTemplate()
        {
            // Applies the saved measurement parameters only to a connected camera. A missing or
            // unreadable file changes nothing.
            string filePath = Path.Combine(NORVAVANApplicationSettings.BaseDirectory, IR_PREFERENCE_FILE);
            if (File.Exists(filePath))
            {
                OWBIRTemplateConfig template = new OWBIRTemplateConfig(filePath);

                if (!template.LoadObjectFromXml(template.Document))
                {
                    return;
                }

                if (IRCamera.IsConnected)
                {
                    IRCamera.Emissivity = template.Emissivity;

                    IRCamera.AtmosphericTemperature = template.AtmosphericTemperature;
                    IRCamera.ReflectedTemperature = template.ReflectedTemperature;
                    IRCamera.RelativeHumidity = template.RelativeHumidity;
                    IRCamera.Distance = template.Distance;

                    IRCamera.ExternalOpticsTemperature = template.ExternalOpticsTemperature;
                    IRCamera.ExternalOpticsTransmission = template.ExternalOpticsTransmission;

                    IRCamera.OffsetTemperature = template.OffsetTemperature;
                }
            }
        }

        /// <summary>
        /// 更新各界面项的可用状态。
        /// </summary>
        private void RefreshItemsStatus()
        {
            // Every call while the IR camera is connected reapplies the defaults: Rain palette,
            // not inverted, automatic scale and auto-calibration. A palette picked earlier is
            // therefore reset each time either camera's buttons are refreshed.
            if (IRCamera.IsConnected)
            {
                RefreshIRCameraParam();
                IRCamera.PaletteName = "Rain";
                IRCamera.InvertedPalette = false;
                RefreshPaletteItem();
                IRCamera.ScaleMode = ScaleMode.AutoScale;

                IRCamera.AutoCalibrate = true;

                tsddbPalette.Enabled = true;
                tsbScaleMode.Enabled = true;
                tsbParam.Enabled = true;
                pbIRCamera.Enabled = true;
            }
            else
            {
                tsddbPalette.Enabled = false;
                tsbScaleMode.Enabled = false;
                tsbParam.Enabled = false;
                pbIRCamera.Enabled = false;
            }

            //检查是否支持自动聚焦
            RefreshAutoFocusStatus();

            // The visible box is enabled only while the visible camera is connected.
            if (DCCamera.IsConnected)
            {
                pbDCCamera.Enabled = true;
            }
            else
            {
                pbDCCamera.Enabled = false;
            }

            // Matching needs frames from both cameras, so its buttons are enabled only when both
            // are connected.
            if (IRCamera.IsConnected && DCCamera.IsConnected)
            {
                tsbMatch.Enabled = true;
                tssbSelectedMatch.Enabled = true;
            }
            else
            {
                tsbMatch.Enabled = false;
                tssbSelectedMatch.Enabled = false;
            }

            // The mode-dependent part, including the offer to sample in AI mode, runs on every
            // status refresh.
            RefreshItemStatusByAlarmMode();
        }

        /// <summary>
        /// 根据AlarmMode的值改变相关参数界面的可用状态。
        /// </summary>
        public void RefreshItemStatusByAlarmMode()
        {
            // Threshold mode shows the parameter button and stops sampling. AI mode hides the
            // button and, unless a run is going, offers a new sampling run. After more than
            // MIN_SAMPLE_COUNT samples, the offer needs both cameras connected and the user's
            // agreement; otherwise it is made at once, with the count reset.
            switch (NORVAVANGlobal.Admin.AlarmMode)
            {
                case AlarmMode.Threshold:
                    tsbParam.Visible = true;
                    pAlarm_Threshold.Visible = true;
                    lblAlarm_Threshold.Text = Resources.Alarm_Threshold_Text;
                    IsSample = false;
                    break;
                case AlarmMode.AI:
                    tsbParam.Visible = false;
                    pAlarm_Threshold.Visible = true;
                    lblAlarm_Threshold.Text = Resources.Alarm_AI_Text;
                    if (!IsSample)
                    {
                        if (this.SampleCount > MIN_SAMPLE_COUNT)
                        {
                            if (this.IRCamera.IsConnected && this.DCCamera.IsConnected)
                            {
                                if (NORVAVANMessageBox.ShowMessage(this, Resources.IsReSampleText, Resources.Information, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                                {
                                    PrepareSample();
                                }
                            }
                        }
                        else if (SampleCount <= MIN_SAMPLE_COUNT && SampleCount > 0)
                        {
                            SampleCount = 0;
                            PrepareSample();
                        }
                        else
                        {
                            PrepareSample();
                        }
                    }
                    break;
            }
            // Camera parameters then follow the mode, in every case.
            RefreshIRCameraParam();
        }

        /// <summary>
        /// 刷新红外机芯的相关参数。
        /// </summary>
        private void RefreshIRCameraParam()
        {
            // AI mode fixes emissivity at 0.98, external optics transmission at 1, distance at 3.2
            // and the offset at zero. Threshold mode restores the saved parameters.
            if (IRCamera.IsConnected)
            {
                switch (NORVAVANGlobal.Admin.AlarmMode)
                {
                    case AlarmMode.AI:
                        IRCamera.Emissivity = 0.98f;
                        IRCamera.ExternalOpticsTransmission = 1f;
                        IRCamera.Distance = 3.2f;
                        IRCamera.OffsetTemperature = 0;
                        break;
                    case AlarmMode.Threshold:
                        RefreshIRByTemplate();
                        break;
                }
            }
        }

        /// <summary>
        /// pbIRCamera的FrameChanged事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IRCamera_FrameChanged(object sender, FrameChangedEventArgs e)
        {
            // Stability is refreshed before the frame is stored; the frame is then rendered and
            // the IR box repainted.
            IsStable = IRCamera.IsCameraStable();

            IRFrame = e.Frame;

            IRImage = IRFrame.ToImage(IRCamera);
            pbIRCamera.Invalidate();
        }

        /// <summary>
        /// IRCamera的ScaleModeChanged事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IRCamera_ScaleModeChanged(object sender, EventArgs e)
        {
            RefreshScaleModeItem();
        }


        /// <summary>
        /// PaletteItem的Click事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void paletteItem_Click(object sender, EventArgs e)
        {
            // The item's text is the palette name; the drop-down button then shows that palette.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            IRCamera.PaletteName = item.Text;
            RefreshPaletteItem();
        }

        /// <summary>
        /// 更新Palette菜单项。
        /// </summary>
        private void RefreshPaletteItem()
        {
            // Copies the name and thumbnail of the item matching the adapter's palette onto the
            // drop-down button. If no item matches, the button is left as it was.
            for (int index = 0; index < tsddbPalette.DropDownItems.Count; index++)
            {
                ToolStripMenuItem tmpPaletteItem = tsddbPalette.DropDownItems[index] as ToolStripMenuItem;
                if (tmpPaletteItem.Text == IRCamera.PaletteName)
                {
                    tsddbPalette.Text = tmpPaletteItem.Text;
                    tsddbPalette.Image = tmpPaletteItem.Image;
                    return;
                }
            }
        }

        /// <summary>
        /// tsbParam的Click事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbParam_Click(object sender, EventArgs e)
        {
            // Opens a new parameter window on each click, given the current frame and shown just
            // under the button.
            ParamForm = new NORVAVANParamForm(this.IRCamera, IRFrame);
            ParamForm.Owner = this;
            ParamForm.Show(tsMain, new Point(this.tsbParam.Bounds.Left, this.tsbParam.Bounds.Bottom + 1));
        }

        /// <summary>
        /// tsbFont的Click事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbFont_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.ShowEffects = false;
            fontDialog.Font = NORVAVANGlobal.IRFont.ToFont();
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                pbIRCamera.Font = fontDialog.Font;
                pbIRCamera.Invalidate();

                // Persisted through IRFont.UpdateObject. The overlay text reads
                // NORVAVANGlobal.IRFont, not pbIRCamera.Font.
                NORVAVANGlobal.IRFont.Name = fontDialog.Font.Name;
                NORVAVANGlobal.IRFont.Size = fontDialog.Font.Size;
                NORVAVANGlobal.IRFont.Style = fontDialog.Font.Style;
                NORVAVANGlobal.IRFont.UpdateObject();
            }
        }

        /// <summary>
        /// tsbIR_DC的Click事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbIR_DC_Click(object sender, EventArgs e)
        {
            ViewType = MainViewType.IR_DC;
        }

        /// <summary>
        /// tsbIR的Click事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbIR_Click(object sender, EventArgs e)
        {
            ViewType = MainViewType.IR;
        }

        /// <summary>
        /// tsbDC的Click事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbDC_Click(object sender, EventArgs e)
        {
            ViewType = MainViewType.DC;
        }

        /// <summary>
        /// pbIRCamera的DoubleClick事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbIRCamera_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Toggles between the split view and IR alone. From IR_DC_V or the visible-only view,
            // a double-click does nothing.
            if (ViewType == MainViewType.IR_DC)
            {
                ViewType = MainViewType.IR;
            }
            else if (ViewType == MainViewType.IR)
            {
                ViewType = MainViewType.IR_DC;
            }
        }

        /// <summary>
        /// pbDCCamera的DoubleClick事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbDCCamera_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Toggles between the split view and the visible view alone; other views ignore the
            // double-click.
            if (ViewType == MainViewType.IR_DC)
            {
                ViewType = MainViewType.DC;
            }
            else if (ViewType == MainViewType.DC)
            {
                ViewType = MainViewType.IR_DC;
            }
        }

        /// <summary>
        /// pbDCCamera的Paint事件的处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbDCCamera_Paint(object sender, PaintEventArgs e)
        {
            // Any exception, for example from an unset NORVAVANGlobal.Match, is swallowed and that
            // frame is skipped.
            try
            {
                Graphics g = e.Graphics;

                // Drawing under LockDCImage keeps the disconnect handler from clearing DCImage
                // mid-draw, and the detection thread from copying it at the same time.
                lock (LockDCImage)
                {
                    Image dci = DCImage;
                    if (dci == null)
                    {
                        return;
                    }

                    Rectangle drawRect = new Rectangle(0, 0, pbDCCamera.ClientSize.Width, pbDCCamera.ClientSize.Height);
                    ImageAttributes imageAttributes = new ImageAttributes();
                    imageAttributes.SetWrapMode(WrapMode.TileFlipXY);

                    NORVAVANMatchObject matchObject = NORVAVANGlobal.Match;
                    // Only the match scope of the frame is drawn, stretched over the box. The
                    // visible view therefore shows the same region as the IR view, and the RectF
                    // fractions line up in both.
                    g.DrawImage(dci, drawRect, (int)(dci.Width * matchObject.PInPX), (int)(dci.Height * matchObject.PInPY), (int)(dci.Width * matchObject.PInPWidth), (int)(dci.Height * matchObject.PInPHeight), GraphicsUnit.Pixel, imageAttributes);
                }

                // While the image is unstable, the IR view shows its own banner, so the sample
                // count appears here only when stable.
                if (IsStable && IsSample)
                {
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    DrawHollowString(g, string.Format(UNSAMPLE_COUNT_TEXT, MIN_SAMPLE_COUNT - SampleCount), new Point(pbIRCamera.Width / 2, 5), NORVAVANGlobal.IRFont.ToFont(), stringFormat, Brushes.Orange);
                }

                var tmpFaceDrawInfoList = FaceDrawInfoList;

                for (int index = 0; index < tmpFaceDrawInfoList.Count; index++)
                {
                    NORVAVANFaceDrawInfo faceDrawInfo = tmpFaceDrawInfoList[index];

                    // Uses the same fraction-to-box mapping as the IR view.
                    Rectangle dcDrawRect = new Rectangle((int)(faceDrawInfo.RectF.X * pbDCCamera.Width), (int)(faceDrawInfo.RectF.Y * pbDCCamera.Height), (int)(faceDrawInfo.RectF.Width * pbDCCamera.Width), (int)(faceDrawInfo.RectF.Height * pbDCCamera.Height));

                    DrawRectangle(g, dcDrawRect, IsSample, IsStable, faceDrawInfo.IsReminder);
                    if (NORVAVANGlobal.Admin.IsTempVisual)
                    {
                        string temperatureStr = faceDrawInfo.ToString();
                        Font f = NORVAVANGlobal.IRFont.ToFont();
                        SizeF sizeF = g.MeasureString(temperatureStr, f);

                        StringFormat stringFormat = new StringFormat();

                        // Labels are placed by the IR view's rule: above the box unless it is too
                        // close to the top.
                        if (dcDrawRect.Y <= sizeF.Height)
                        {
                            stringFormat.LineAlignment = StringAlignment.Near;
                        }
                        else
                        {
                            stringFormat.LineAlignment = StringAlignment.Far;
                        }

                        stringFormat.Alignment = StringAlignment.Near;
                        DrawHollowString(g, temperatureStr, dcDrawRect.Location, f, stringFormat, IsSample, IsStable, faceDrawInfo.IsReminder);
                    }
                }

                if (NORVAVANGlobal.PictureLogo != null)
                {
                    g.DrawImage(NORVAVANGlobal.PictureLogo, new Point(pbDCCamera.ClientRectangle.X + 5, pbDCCamera.ClientRectangle.Bottom - NORVAVANGlobal.PictureLogo.Height));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 在图像上绘制方框。
        /// 橙色：正在采样或图像不稳定。
        /// 红色：人脸所对应的温度超过了报警温度。
        /// 绿色：一般状态。
        /// </summary>
        private void DrawRectangle(Graphics g, Rectangle rectangle, bool isSample, bool isStable, bool isReminder)
        {
            using (Pen blackPen = new Pen(Color.Black, 3))
            {
                Pen tmpPen = null;
                // Orange takes precedence over red: a face above the threshold still draws orange
                // while sampling or while the image is unstable.
                if (isSample || !isStable)
                {
                    tmpPen = new Pen(Color.Orange, 4);
                }
                else
                {
                    if (isReminder)
                    {
                        tmpPen = new Pen(Color.Red, 4);
                    }
                    else
                    {
                        tmpPen = new Pen(Color.Green, 4);
                    }
                }

                g.DrawRectangle(blackPen, rectangle);
                g.DrawRectangle(tmpPen, rectangle);
                tmpPen.Dispose();
            }
        }

        /// <summary>
        /// 绘制空心字。
        /// </summary>
        private void DrawHollowString(Graphics g, string s, Point point, Font font, StringFormat sf, bool isSample, bool isStable, bool isReminder)
        {
            using (Pen blackPen = new Pen(Color.Black, 3))
            {
                blackPen.LineJoin = LineJoin.MiterClipped;

                Brush brush = null;
                if (isSample || !isStable)
                {
                    brush = new SolidBrush(Color.Orange);
                }
                else
                {
                    if (isReminder)
                    {
                        brush = new SolidBrush(Color.Red);
                    }
                    else
                    {
                        brush = new SolidBrush(Color.Green);
                    }
                }

                using (GraphicsPath gp = new GraphicsPath())
                {
                    // Converts the font size from points to pixels with the surface's vertical
                    // DPI: 12 pt at 96 dpi gives 16 pixels.
                    gp.AddString(s, font.FontFamily, (int)font.Style, g.DpiY * font.Size / 72f, point, sf);
                    // The graphics state is saved and restored, so the smoothing settings do not
                    // carry over into later drawing on the same surface.
                    GraphicsState gs = g.Save();
                    g.CompositingQuality = CompositingQuality.GammaCorrected;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    // Outline first, fill second, so the black edge shows around the coloured
                    // letters on any background.
                    g.DrawPath(blackPen, gp);
                    g.FillPath(brush, gp);
                    g.Restore(gs);
                }
                brush.Dispose();
            }
        }

        /// <summary>
        /// 绘制空心字。
        /// </summary>
        private void DrawHollowString(Graphics g, string s, Point point, Font font, StringFormat sf, Brush brush)
        {
            // Same drawing with a caller-supplied brush, which the caller keeps.
            using (Pen blackPen = new Pen(Color.Black, 3))
            {
                blackPen.LineJoin = LineJoin.MiterClipped;

                using (GraphicsPath gp = new GraphicsPath())
                {
                    gp.AddString(s, font.FontFamily, (int)font.Style, g.DpiY * font.Size / 72f, point, sf);
                    GraphicsState gs = g.Save();
                    g.CompositingQuality = CompositingQuality.GammaCorrected;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.DrawPath(blackPen, gp);
                    g.FillPath(brush, gp);
                    g.Restore(gs);
                }
            }
        }

        private void PopupMessageBox_Click(object sender, PopupMessageBoxEventArgs e)
        {
            //点击弹窗迅速打开文件夹
            try
            {
                // Opens Explorer at the path the popup carries in e.Text; failures are ignored.
                Process.Start("explorer.exe", e.Text);
            }
            catch
            {
            }
        }

        private void tsbSystemConfig_Click(object sender, EventArgs e)
        {
            NORVAVANSystemConfigForm systemConfigForm = new NORVAVANSystemConfigForm();
            if (systemConfigForm.ShowDialog() == DialogResult.OK)
            {
                NORVAVANPopupMessageBox.ShowMessage(Resources.SaveParamSuccess);

                // Changes are applied only after the dialog returns OK, in this order: alarm mode,
                // resampling for the black-body setting, privacy, the data task address, then the
                // calibration thread.
                if (systemConfigForm.IsAlarmModeChanged)
                {
                    RefreshItemStatusByAlarmMode();
                }

                if (systemConfigForm.IsBlackEnabled)
                {
                    RefreshCurrentSampleMap();
                }

                if (systemConfigForm.IsPrivacyChanged)
                {
                    RefreshByPrivacy();
                }

                if (systemConfigForm.ModbusIPChanged)
                {
                    // The old data task is stopped before a new one starts on the new address.
                    DataTask.StopTask();
                    DataTask = new NORVAVANDataTask(NORVAVANGlobal.Admin.ModbusIP);
                    DataTask.StartTask();
                }

                RefreshMainFormBlackCaliThread();

                // Both temperatures are wrapped in the old unit before the unit switches, and
                // CurTemperature then reports them in the new one. A 38 °C threshold becomes 100.4
                // in °F, and setting the box raises ValueChanged, which updates AlarmTemperature.
                NORVAVANTemperature alarmTemp = new NORVAVANTemperature(AlarmTemperature, NORVAVANTemperature.Unit);
                NORVAVANTemperature blackTemp = new NORVAVANTemperature(NORVAVANGlobal.Admin.BlackTemperature, NORVAVANTemperature.Unit);
                NORVAVANTemperature.Unit = NORVAVANGlobal.Admin.TemperatureUnit;
                nudAlarmTemperature.Value = Convert.ToDecimal(alarmTemp.CurTemperature);
                NORVAVANGlobal.Admin.BlackTemperature = blackTemp.CurTemperature;

                // Decimal places and the distance unit take effect in later formatting.
                NORVAVANTemperature.Decimal = NORVAVANGlobal.Admin.TemperatureDecimal;
                NORVAVANDistance.Unit = NORVAVANGlobal.Admin.DistanceUnit;

                RefreshByUnit();

                // A language change closes the window after the message, which runs FormClosing;
                // restarting is left to the user.
                if (systemConfigForm.IsLanguageParametersChanged)
                {
                    NORVAVANMessageBox.ShowMessage(this, Resources.RestartAfterLanguageChanged, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }

                // A view direction change re-reads the layout and window size from configuration.
                if (systemConfigForm.IsViewDirectChanged)
                {
                    LoadedViewType();
                    pView.Refresh();
                }

            }
        }

        /// <summary>
        /// 根据OWBGlobal.Admin.IsPrivacy的值刷新界面。
        /// </summary>
        private void RefreshByPrivacy()
        {
            // Privacy hides every visible-camera control, forces the IR-only view and empties both
            // thumbnail lists. Leaving privacy shows the controls again and restores the
            // configured layout.
            if (NORVAVANGlobal.Admin.IsPrivacy)
            {
                this.tsbDCCamera.Visible = false;
                this.tsbMatch.Visible = false;
                this.tssbSelectedMatch.Visible = false;
                this.tssSeparator1.Visible = false;
                ViewType = MainViewType.IR;
                tsbIR.Visible = false;
                tsbDC.Visible = false;
                tsbIR_DC.Visible = false;
                tssSeparator5.Visible = false;

                this.flpPreview.Controls.Clear();
                this.flpReminder.Controls.Clear();
            }
            else
            {
                this.tsbDCCamera.Visible = true;
                this.tsbMatch.Visible = true;
                this.tssbSelectedMatch.Visible = true;
                this.tssSeparator1.Visible = true;
                this.tsbIR.Visible = true;
                this.tsbDC.Visible = true;
                this.tsbIR_DC.Visible = true;
                this.tssSeparator5.Visible = true;

                LoadedViewType();
            }
        }

        private void tsbAbout_Click(object sender, EventArgs e)
        {
            NORVAVANAboutForm aboutForm = new NORVAVANAboutForm();
            aboutForm.ShowDialog();
        }

        private void nudAlarmTemperature_ValueChanged(object sender, EventArgs e)
        {
            // The detection thread reads the new value on its next face, without a lock.
            AlarmTemperature = Convert.ToSingle(nudAlarmTemperature.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Captures the visible box as drawn, overlays included, into today's folder under
        /// SavePath's Grab folder, then shows it in a popup whose click opens that folder. A folder
        /// that cannot be created is reported and nothing is saved.
        /// </summary>
        private void tsbSnapshot_Click(object sender, EventArgs e)
        {
            if (!DCCamera.IsConnected)
            {
                return;
            }

            DateTime nowDateTime = DateTime.Now;

            string grabPath = Path.Combine(NORVAVANGlobal.Admin.SavePath, "Grab");
            String ymdPath = Path.Combine(grabPath, nowDateTime.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));

            if (!System.IO.Directory.Exists(ymdPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(ymdPath);
                }
                catch
                {
                    NORVAVANMessageBox.ShowMessage(this, Resources.CreateDirectoryFail, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            Bitmap bitmap = new Bitmap(pbDCCamera.Width, pbDCCamera.Height);
            pbDCCamera.DrawToBitmap(bitmap, new Rectangle(0, 0, pbDCCamera.Width, pbDCCamera.Height));


            string snapshotFileName = Path.Combine(ymdPath, DC_PREFIX + nowDateTime.ToString("yyyy-MM-dd_HHmmss", System.Globalization.CultureInfo.InvariantCulture) + JPG_EXTENSION);
            bitmap.Save(snapshotFileName);

            NORVAVANPopupMessageBox.ShowMessage(bitmap, ymdPath, NORVAVANGlobal.MainForm, PopupMessageBox_Click);
        }

        private void tsbCalibrate_Click(object sender, EventArgs e)
        {
            IRCamera.DoCalibrate();
        }

        private void tsmiManual_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Reminder/Preview

        private void AddReminder(ReminderFaceInfo faceInfo)
        {
            // Moves itself onto the UI thread when called from elsewhere, though TryInvoke
            // normally posts it there already.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<ReminderFaceInfo>(AddReminder), faceInfo);
            }
            else
            {
                // New items go to index 0, so the last child is the oldest, and it is disposed
                // when the list is full. In privacy mode the oldest is still removed, but nothing
                // is added.
                if (flpReminder.Controls.Count >= _ReminderItemMaxCount)
                {
                    flpReminder.Controls[flpReminder.Controls.Count - 1].Dispose();
                }

                if (!NORVAVANGlobal.Admin.IsPrivacy)
                {
                    NORVAVANReminderItem item = new NORVAVANReminderItem(faceInfo.FaceImage, faceInfo.Title, faceInfo.HappenTimeStr, faceInfo.RawFilePath);
                    flpReminder.Controls.Add(item);
                    flpReminder.Controls.SetChildIndex(item, 0);
                }
            }
        }

        private void AddPreview(PreviewFaceInfo faceInfo)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<PreviewFaceInfo>(AddPreview), faceInfo);
            }
            else
            {
                // Same capacity rule as AddReminder, using the preview list's width-based
                // capacity.
                if (flpPreview.Controls.Count >= _PreviewItemMaxCount)
                {
                    flpPreview.Controls[flpPreview.Controls.Count - 1].Dispose();
                }

                if (!NORVAVANGlobal.Admin.IsPrivacy)
                {
                    NORVAVANPreviewItem item = new NORVAVANPreviewItem(faceInfo.FaceImage, faceInfo.Title, faceInfo.RawFilePath);
                    flpPreview.Controls.Add(item);
                    flpPreview.Controls.SetChildIndex(item, 0);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before clearing the marker collection.
        /// </summary>
        private void btnResetCount_Click(object sender, EventArgs e)
        {
            if (NORVAVANMessageBox.ShowMessage(this, Resources.ResetCountText, Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                FaceMarkerCollection.Clear();
            }
        }

        #endregion

        #region Preview

        /// <summary>
        /// Opens today's preview folder in Explorer, creating it first. A creation failure is
        /// reported, and nothing opens.
        /// </summary>
        private void tsmiOpenPreviewFolder_Click(object sender, EventArgs e)
        {
            DateTime nowDateTime = DateTime.Now;

            string previewPath = Path.Combine(NORVAVANGlobal.Admin.SavePath, "Preview");
            String ymdPath = Path.Combine(previewPath, nowDateTime.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));

            if (!System.IO.Directory.Exists(ymdPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(ymdPath);
                }
                catch
                {
                    NORVAVANMessageBox.ShowMessage(this, Resources.CreateDirectoryFail, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            try
            {
                Process.Start("explorer.exe", ymdPath);
            }
            catch
            {
            }
        }

        #endregion

        #region Reminder

        /// <summary>
        /// Same as the preview folder item, for today's reminder folder.
        /// </summary>
        private void tsmiOpenReminderFolder_Click(object sender, EventArgs e)
        {
            DateTime nowDateTime = DateTime.Now;

            string reminderFilePath = Path.Combine(NORVAVANGlobal.Admin.SavePath, "Reminder");
            String ymdPath = Path.Combine(reminderFilePath, nowDateTime.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));

            if (!System.IO.Directory.Exists(ymdPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(ymdPath);
                }
                catch
                {
                    NORVAVANMessageBox.ShowMessage(this, Resources.CreateDirectoryFail, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            try
            {
                Process.Start("explorer.exe", ymdPath);
            }
            catch
            {
            }
        }

        #endregion

        #region Sample

        /// <summary>
        /// 弹出吐司窗口，询问用户是否采样。
        /// </summary>
        private void PrepareSample()
        {
            // Asks only when both cameras are connected, with wording that depends on stability.
            // On OK the histogram and the count are reset and sampling starts, all under
            // LockSampleMap, so the sampling task never sees a half-reset state. Cancel leaves
            // everything as it was.
            if (IRCamera.IsConnected && DCCamera.IsConnected)
            {
                string sampleText = string.Empty;
                if (IsStable)
                {
                    sampleText = Resources.StableSampleText;
                }
                else
                {
                    sampleText = Resources.UnStableSampleText;
                }

                NORVAVANReSampleForm sampleForm = new NORVAVANReSampleForm(sampleText);
                sampleForm.StartPosition = FormStartPosition.CenterScreen;
                if (sampleForm.ShowDialog() == DialogResult.OK)
                {
                    lock (LockSampleMap)
                    {
                        CurrentSampleMap.Clear();
                        SampleCount = 0;
                        IsSample = true;
                    }
                }
            }
        }
        #endregion

        private void btnSampleComplete_Click(object sender, EventArgs e)
        {
            SetSampleCompletePanelInVisible();
        }

        /// <summary>
        /// 设置采集完成画面隐藏。
        /// </summary>
        private void SetSampleCompletePanelInVisible()
        {
            pSampleComplete.Visible = false;
            pSampleComplete.SendToBack();
        }

        /// <summary>
        /// 设置采集完成画面居中显示。
        /// </summary>
        private void SetSampleCompletePanelVisible()
        {
            // Centres the panel on the main form when the form is wider than the panel, otherwise
            // on the primary monitor, then raises it above the other controls. A 1920 by 1040 form
            // with a 600 by 300 panel gives (660, 370).
            pSampleComplete.Visible = true;

            if (NORVAVANGlobal.MainForm.Width > pSampleComplete.Width)
            {
                pSampleComplete.Location = new Point((NORVAVANGlobal.MainForm.Width - pSampleComplete.Width) / 2, (NORVAVANGlobal.MainForm.Height - pSampleComplete.Height) / 2);

            }
            else
            {
                int screenWidth = SystemInformation.PrimaryMonitorSize.Width;
                int screenHeight = SystemInformation.PrimaryMonitorSize.Height;

                pSampleComplete.Location = new Point((screenWidth - pSampleComplete.Width) / 2, (screenHeight - pSampleComplete.Height) / 2);
            }



            pSampleComplete.BringToFront();
        }

        private void tsmiRemoveReminder_Click(object sender, EventArgs e)
        {
            // Removes the thumbnails only; the saved files stay on disk.
            this.flpReminder.Controls.Clear();
        }

        private void tsmiRemovePreview_Click(object sender, EventArgs e)
        {
            // Removes the thumbnails only; the saved files stay on disk.
            this.flpPreview.Controls.Clear();
        }

        private void tsmiIRFullScreen_Click(object sender, EventArgs e)
        {
            FullScreenForm = new NORVAVANFullScreenForm();//全屏窗口
            FullScreenForm.Load += IRFullScreenForm_Load;
            FullScreenForm.FormClosing += IRFullScreenForm_FormClosing;
            FullScreenForm.KeyDown += IRFullScreenForm_KeyDown;
            // pView, which holds both picture boxes, moves into the full-screen form. That form's
            // Load docks pView to fill and turns on KeyPreview, so Escape reaches
            // IRFullScreenForm_KeyDown.
            this.pView.Parent = FullScreenForm;
            FullScreenForm.Focus();
            // Modal, so this handler returns only after the full-screen form has closed.
            FullScreenForm.ShowDialog();
        }

        void IRFullScreenForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DoQuitIRFullScreen();
            }
        }

        public void IRFullScreenForm_Load(object sender, EventArgs e)
        {
            FullScreenForm.KeyPreview = true;
            this.pView.Dock = DockStyle.Fill;
        }

        public void IRFullScreenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by any route turns key preview off and undocks pView.
            FullScreenForm.KeyPreview = false;
            this.pView.Dock = DockStyle.None;
        }
        private void tsmIRQuitFullScreen_Click(object sender, EventArgs e)
        {
            DoQuitIRFullScreen();
        }

        /// <summary>
        /// 退出全屏窗体的时间处理函数。
        /// </summary>
        private void DoQuitIRFullScreen()
        {
            // Clears the field before re-parenting, so the context menu offers full screen again.
            // pView returns to this form, docked to fill and in front of its siblings.
            if (FullScreenForm != null)
            {
                FullScreenForm.Close();
                FullScreenForm = null;
                this.pView.Parent = this;
                this.pView.Dock = DockStyle.Fill;
                this.pView.BringToFront();
            }
        }

        /// <summary>
        /// 打开右键菜单后修改菜单列表内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsIRCamera_Opening(object sender, CancelEventArgs e)
        {
            // Shows exactly one of the enter and quit items, depending on whether the full-screen
            // field is set.
            if (FullScreenForm != null)
            {
                tsmiIRFullScreen.Visible = false;
                tsmIRQuitFullScreen.Visible = true;
            }
            else
            {
                tsmiIRFullScreen.Visible = true;
                tsmIRQuitFullScreen.Visible = false;
            }
        }

        /// <summary>
        /// 打开右键菜单后修改菜单列表内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsDCCamera_Opening(object sender, CancelEventArgs e)
        {
            // Same choice for the visible camera's full-screen items.
            if (FullScreenForm != null)
            {
                tsmiDCFullScreen.Visible = false;
                tsmiDCQuitFullScreen.Visible = true;
            }
            else
            {
                tsmiDCFullScreen.Visible = true;
                tsmiDCQuitFullScreen.Visible = false;
            }
        }

        private void tsbMatch_Click(object sender, EventArgs e)
        {
            // IRImage is passed as it is. The visible frame is copied under LockDCImage, so later
            // frames do not change what the match dialog shows.
            Image irImage = IRImage;
            Image dcImageCopy = null;

            lock (LockDCImage)
            {
                if (DCImage != null)
                {
                    dcImageCopy = new Bitmap(DCImage);
                }
            }

            NORVAVANMatchForm matchForm = new NORVAVANMatchForm(irImage, dcImageCopy);
            if (matchForm.ShowDialog() == DialogResult.OK)
            {
                // After OK, reloads the list and re-checks NORVAVANGlobal.Match.
                LoadMatchItems();
                SetToolStripMenuItemCheckStatus(tssbSelectedMatch, NORVAVANGlobal.Match.Name);
            }
        }
        private void pbClose_Click(object sender, EventArgs e)
        {
            // Closing after confirmation runs FormClosing, which saves the preferences and
            // releases the cameras.
            if (NORVAVANMessageBox.ShowMessage(this, Extension.Translate("您确定要退出程序吗?"), Resources.Information, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                Close();
            }
        }
        private void pbClose_MouseHover(object sender, EventArgs e)
        {
            // The hover colour matches the toolbar's selected-button fill; leaving restores the
            // title bar colour.
            pbClose.BackColor = Color.FromArgb(100, 100, 100);
        }

        private void pbClose_MouseLeave(object sender, EventArgs e)
        {
            pbClose.BackColor = Color.FromArgb(83, 83, 83);
        }
        private void pbResetCount_Click(object sender, EventArgs e)
        {
            if (NORVAVANMessageBox.ShowMessage(this, Resources.ResetCountText, Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                FaceMarkerCollection.Clear();
            }
        }

        private void pbResetCount_MouseHover(object sender, EventArgs e)
        {
            pbResetCount.BackColor = Color.FromArgb(100, 100, 100);
        }

        private void pbResetCount_MouseLeave(object sender, EventArgs e)
        {
            // Restores the colour of the statistics panel this box sits on.
            pbResetCount.BackColor = Color.FromArgb(116, 119, 116);
        }

        private void nudAlarmTemperature_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                lblAlarmNum.Focus();
            }
        }



        private void tsbSearch_Click(object sender, EventArgs e)
        {
            NORVAVANSearchForm searchForm = new NORVAVANSearchForm();
            searchForm.ShowDialog();
        }

        private void pbMax_Click(object sender, EventArgs e)
        {
            // Toggles between maximized and normal and swaps the icon to match.
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                pbMax.Image = Resources.formNormal;
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
                pbMax.Image = Resources.formMax;
            }
        }

        private void pbMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void pTop_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing the mouse capture the panel took on the press lets the synthesised caption
            // press start a window drag.
            ReleaseCapture();
            SendMessage(Handle.ToInt32(), WM_NCLBUTTONDOWN, HTCAPTION, 0);
        }

        private void pbMax_MouseHover(object sender, EventArgs e)
        {
            pbMax.BackColor = Color.FromArgb(100, 100, 100);
        }

        private void pbMax_MouseLeave(object sender, EventArgs e)
        {
            pbMax.BackColor = Color.FromArgb(83, 83, 83);
        }

        private void pbMin_MouseHover(object sender, EventArgs e)
        {
            pbMin.BackColor = Color.FromArgb(100, 100, 100);
        }

        private void pbMin_MouseLeave(object sender, EventArgs e)
        {
            pbMin.BackColor = Color.FromArgb(83, 83, 83);
        }

        private void tsddbFocus_Click(object sender, EventArgs e)
        {
            IRCamera.DoAutoFocus();
        }

        /// <summary>
        /// 简洁模式切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbConcise_Click(object sender, EventArgs e)
        {
            // Both side panels are toggled together, based on pRight's visibility.
            if (pRight.Visible)
            {
                pRight.Visible = false;
                pPreview.Visible = false;
            }
            else
            {
                pRight.Visible = true;
                pPreview.Visible = true;
            }
        }

        /// <summary>
        /// 测温模式切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbScaleMode_Click(object sender, EventArgs e)
        {
            // Toggles only between fixed and automatic scale; in intelligent scale a click changes
            // nothing.
            switch (IRCamera.ScaleMode)
            {
                case ScaleMode.FixedScale:
                    IRCamera.ScaleMode = ScaleMode.AutoScale;
                    tsbScaleMode.Image = Resources.自动;
                    break;
                case ScaleMode.AutoScale:
                    IRCamera.ScaleMode = ScaleMode.FixedScale;
                    tsbScaleMode.Image = Resources.手动;
                    break;
            }
        }

        private void dataMigrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.DataMigration(dlg.FileName);
            }
        }
        //数据迁移内核执行函数
        private void DataMigration(string filename)
        {
            // Opens the chosen file as a database, copies five tables row by row into the current
            // database, then asks for a restart and closes the window.
            NORVAVAN.Utility.SqlHelper helper = new NORVAVAN.Utility.SqlHelper();
            helper.ConnectionString = "Data Source=" + filename + ";Foreign Keys=true;Allow User Variables=True";

            // Tables are copied in this order: admin settings, IR font, match, face detections,
            // mail.
            string commandText = "select * from RP_Admin";
            NORVAVANAdminObject admin = new NORVAVANAdminObject(NORVAVANGlobal.Connection);
            this.UpdateDb(helper, commandText, admin);

            commandText = "select * from RP_IRFont";
            OWBIRFontObject irfont = new OWBIRFontObject(NORVAVANGlobal.Connection);
            this.UpdateDb(helper, commandText, irfont);

            commandText = "select * from RP_Match";
            NORVAVANMatchObject match = new NORVAVANMatchObject(NORVAVANGlobal.Connection);
            this.UpdateDb(helper, commandText, match);

            commandText = "select * from RP_FaceDetect";
            NORVAVANFaceDetectObject faceDetect = new NORVAVANFaceDetectObject(NORVAVANGlobal.Connection);
            this.UpdateDb(helper, commandText, faceDetect);

            commandText = "select * from RP_Mail";
            NORVAVANMailObject mail = new NORVAVANMailObject(NORVAVANGlobal.Connection);
            this.UpdateDb(helper, commandText, mail);
            NORVAVANMessageBox.ShowMessage(this, Extension.Translate("数据迁移已完成,请重启软件"), Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Close();
        }
        private void UpdateDb(NORVAVAN.Utility.SqlHelper helper, string commandText, NORVAVAN.Data.NORVAVANDbObject dbObj)
        {
            try
            {
                DataTable result = helper.QueryDataTable(commandText);
                if (result.Rows.Count > 0)
                {
                    string columnName = "";
                    foreach (DataRow row in result.Rows)
                    {
                        // Every writable property whose name matches a column is copied, except
                        // DBNull values. Enums are mapped through the name of the stored number,
                        // booleans through Convert.ToBoolean, and everything else through
                        // Convert.ChangeType.
                        System.Reflection.PropertyInfo[] propertyInfos = dbObj.GetType().GetProperties();
                        foreach (System.Reflection.PropertyInfo p in propertyInfos)
                        {
                            columnName = p.Name;
                            if (result.Columns.Contains(columnName))
                            {
                                if (!p.CanWrite) continue;
                                object value = row[columnName];
                                if (value != DBNull.Value)
                                {
                                    if (p.PropertyType.IsEnum)
                                    {
                                        // A number with no enum name makes GetName return null and
                                        // Parse throw, which ends this table in the catch below.
                                        object enumValue = Enum.Parse(p.PropertyType, Enum.GetName(p.PropertyType, value));
                                        p.SetValue(dbObj, enumValue, null);
                                    }
                                    else if (p.PropertyType.Equals(typeof(Boolean)))
                                    {
                                        p.SetValue(dbObj, Convert.ToBoolean(value), null);
                                    }
                                    else
                                    {
                                        p.SetValue(dbObj, Convert.ChangeType(value, p.PropertyType), null);
                                    }
                                }
                            }
                        }

                        // Match rows are renamed by ID: 1 to 2M, 2 to 2.5M, 3 to 3M, and any other
                        // ID to custom.
                        if (dbObj is NORVAVANMatchObject)
                        {
                            NORVAVANMatchObject matchObject = (dbObj as NORVAVANMatchObject);
                            switch (matchObject.ID)
                            {
                                case 1://800*500D
                                    matchObject.Name = "2M";
                                    break;
                                case 2://1200*750
                                    matchObject.Name = "2.5M";
                                    break;
                                case 3://1600*1000
                                    matchObject.Name = "3M";
                                    break;
                                default:
                                    matchObject.Name = "custom";
                                    break;
                            }
                        }
                        // UpdateObject runs once per source row, with the values just copied.
                        dbObj.UpdateObject();
                    }
                }
            }
            catch(Exception ex)
            {
                // An exception is logged together with the query and ends this table. Rows already
                // written stay, and the next table still runs.
                LoggerHelper.Error(ex.Message + "commandText:" + commandText);
            }
        }
    }

}

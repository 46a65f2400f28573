/*
 * Runs the activation dialog. On load it fills the PC device info from the face engine. The
 * connect button finds a thermal camera and logs in to read its serial number. The activate button
 * sends both values and a MAC address to the configured activation service. When the service
 * returns a key, the face engine is activated online with it, and the key is saved under the
 * application data folder before the form closes. Activation needs the serial box filled by a
 * successful connect, and the device info box filled either on load or on retry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NORVAVAN.IRVision;
using NORVAVAN.DCCamera;
using ArcFaceSDK;
using System.IO;
using NORVAVAN.Utility;
using NORVAVAN.ZUsbSDK;
using NORVAVAN.UsbSDK;
using System.Threading;
using System.Net.NetworkInformation;

namespace NORVAVAN.WLIR_IR
{
    public partial class ActiveForm : Form
    {
        /// <summary>
        /// Output buffer for FaceEngine.ASFGetActiveDeviceInfo, shared by the load handler and the
        /// activate handler; it holds device text only after a call that returned 0.
        /// </summary>
        string str;
        /// <summary>
        /// Created on the first connect click with index 0 and kept for later clicks, so an already
        /// connected camera makes further clicks return early.
        /// </summary>
        private OWBIRCameraAdapter IRCamera;
        private FaceEngine faceEngine = new FaceEngine();

        public ActiveForm()
        {
            InitializeComponent();
        }

        private void ActiveForm_Load(object sender, EventArgs e)
        {
            this.InitLanguage();
            // A nonzero result leaves the device info box empty; btnActive_Click repeats this call
            // before it sends anything.
            int ret = FaceEngine.ASFGetActiveDeviceInfo(ref str);
            if (ret == 0)
            {
                txtDeviceInfo.Text = str;
            }
            btnConnect.Text = Properties.Resources.IRCameraConnect;

        }

        /// <summary>
        /// Windows API that returns false when the machine reports no internet connection; the
        /// activate handler ignores the flags written to conState.
        /// </summary>
        [DllImport("wininet.dll")]

        public static extern Boolean InternetGetConnectedState(out Int32 conState, Int32 reder);

        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (IRCamera == null)
            {
                IRCamera = new OWBIRCameraAdapter(0);
            }
            // An already connected camera returns at once and leaves the serial box as it was.
            if (IRCamera.IsConnected)
            {
                return;
            }
            else
            {
                Cursor = Cursors.WaitCursor;
                IRCameraType type = new IRCameraType();

                // DetectIR runs on this UI thread and may block it for about eight seconds while
                // it polls for USB2 devices.
                string deaddress = DetectIR(ref type);

                if (String.IsNullOrEmpty(deaddress))
                {
                    NORVAVANMessageBox.ShowMessage(this, Properties.Resources.Warn_IRCheck, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Cursor = Cursors.Default;
                    return;
                }
                else
                {
                    // GigE cameras log in on port 10080, and other types pass port 0; both use
                    // empty credentials. Only a successful login puts the serial number into
                    // tbDCIP, which btnActive_Click requires.
                    if (IRCamera.LoginCamera(type, deaddress, type == IRCameraType.GigE ? 10080 : 0, String.Empty, String.Empty))
                    {
                        tbDCIP.Text = IRCamera.CameraSeriesNo;
                    }
                    else
                    {
                        NORVAVANMessageBox.ShowMessage(this, Properties.Resources.Warn_IRCheck, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// 侦测热像仪
        /// </summary>
        /// <returns>热像仪地址</returns>
        private string DetectIR(ref IRCameraType type)
        {
            // Starts as invalid with an empty address. Both stay that way when the device record
            // can't be read or its Type is neither 1 nor 2, and the caller then warns the user.
            type = IRCameraType.InValid;
            String deaddress = string.Empty;

            NORVAVANGlobal.Device.DeviceModel = "IR";
            // Loads the record for the IR device model set above; on failure a database error is
            // shown and an empty address is returned.
            if (NORVAVANGlobal.Device.GetObjectByKey())
            {
                switch (NORVAVANGlobal.Device.Type)
                {
                    case "1":
                        //1-小
                        List<OWBZUsbNode> zusbNode = OWBZUsbSDK.DetectUsbDevice();
                        // The loop breaks on its first pass, so only the first detected ZUsb node
                        // is used.
                        for (int i = 0; i < zusbNode.Count; i++)
                        {
                            OWBZUsbNode node = zusbNode[i];

                            deaddress = node.Address;
                            type = IRCameraType.ZUsb;
                            break;
                        }

                        if (String.IsNullOrEmpty(deaddress))
                        {
                            // Falls back to USB2 detection and polls up to 8 times, sleeping one
                            // second after each empty result; for example, a device found on the
                            // third poll costs about two seconds.
                            int trycount = 8;
                            while (trycount > 0)
                            {
                                List<NORVAVANUsb2Node> usbNode = NORVAVANUsb2Detector.GetInstance().DetectUsbDevice();
                                if (usbNode.Count != 0)
                                {
                                    deaddress = usbNode[0].Name;
                                    type = IRCameraType.Usb2;
                                    break;
                                }
                                else
                                {
                                    Thread.Sleep(1000);
                                    trycount--;
                                }
                            }
                        }
                        break;
                    case "2":
                        // deaddress is still empty at this point, so type 2 always takes the IP
                        // address stored in the device record.
                        if (String.IsNullOrEmpty(deaddress))
                        {
                            type = IRCameraType.GigE;
                            deaddress = NORVAVANGlobal.Device.IP;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                NORVAVANMessageBox.ShowMessage(this, Properties.Resources.ConnectDatabaseError, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return deaddress;
        }



        #region 激活
        private static string apiAdress = "http://activation.example:10080/reg/api.php/ActiveKey.get";

        private void btnActive_Click(object sender, EventArgs e)
        {
            // Network reach is checked first; the device info and camera serial checks run only
            // when a connection is reported.
            bool result = InternetGetConnectedState(out int conState, 0);
            if (!result)
            {
                NORVAVANMessageBox.ShowMessage(this, "请连接网络，再激活".Translate(), Properties.Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (String.IsNullOrEmpty(txtDeviceInfo.Text))
            {
                int ret = FaceEngine.ASFGetActiveDeviceInfo(ref str);
                if (ret != 0)
                {
                    NORVAVANMessageBox.ShowMessage(this, "电脑设备信息获取失败".Translate(), Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                txtDeviceInfo.Text = str;
            }
            if (string.IsNullOrEmpty(tbDCIP.Text))
            {
                NORVAVANMessageBox.ShowMessage(this, "请连接热像仪再激活".Translate(), Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Sent as the third request value, after the camera serial and the PC device info.
            var macAddress = GetMacAddress();
            Dictionary<string, string> keyValues = new Dictionary<string, string>();
            keyValues.Add("IRCameraNo", tbDCIP.Text);//热像仪序列号
            keyValues.Add("PCDeviceInfo", txtDeviceInfo.Text);//电脑设备
            keyValues.Add("Mac", macAddress);
            List<KeyValuePair<string, string>> advanceHeaders = new List<KeyValuePair<string, string>>()
            {                //用户身份认证秘钥
                new KeyValuePair<string, string>("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("USERNAME:PASSWORD")))
            };

            // The request goes to the URL from configuration and carries the three values and a
            // Basic Authorization header; the JSON reply is read into ApiReurnModel.
            string adress = NORVAVANConfig.Config.ActiveUrl;
            ApiReurnModel returnItem = null;
            try
            {
                returnItem = HttpRequestClient.JsonGet<ApiReurnModel>(adress, keyValues, advanceHeaders);

                // Code 1 means the service issued a key; any other code shows the service's
                // Message. Any exception in this block, including a null reply, goes to the catch.
                if (returnItem.Code == 1)
                {
                    string activeKey = returnItem.ActiveKey;
                    int ret = faceEngine.ASFOnlineActivation(NORVAVANConfig.Config.AppID, NORVAVANConfig.Config.SDKKey32, returnItem.ActiveKey); 
                    // Both 0 and 90114 are accepted as success; any other code is shown to the
                    // user with the code number.
                    if (ret == 0 || ret == 90114)
                    {
                        // The key is written only after the engine accepts it, and it replaces any
                        // earlier key file; the user is then told to restart.
                        string keyFilePath = Path.Combine(NORVAVANGlobal.GetApplicationDataPath(), "ArcFacePro32_Key.dat");
                        File.WriteAllText(keyFilePath, activeKey);
                        NORVAVANMessageBox.ShowMessage(this, "注册成功，请重启软件".Translate(), Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Close();
                    }
                    else
                    {
                        NORVAVANMessageBox.ShowMessage(this, "激活失败,请联系供应商；错误码：".Translate() + ret.ToString() , Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    NORVAVANMessageBox.ShowMessage(this, "激活失败,".Translate() + returnItem.Message, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            }
            catch (Exception qw)
            {
                // Every exception is reported to the user as a network problem, and the exception
                // message is logged.
                NORVAVANMessageBox.ShowMessage(this, "请连接网络，再激活".Translate(), Properties.Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                LoggerHelper.Error(qw.Message);
            }
        }

        /// <summary>
        /// Scans interfaces in system order and returns the address of the first one whose
        /// Description is en0 or whose physical address text is non-empty; returns an empty string
        /// when no interface qualifies.
        /// </summary>
        string GetMacAddress()
        {
            string addr = "";
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface item in interfaces)
            {
                if (item.Description == "en0")
                {
                    addr = item.GetPhysicalAddress().ToString();
                    break;
                }
                else
                {
                    addr = item.GetPhysicalAddress().ToString();
                    if (addr != "") break;
                }
            }
            return addr;
        }


        #endregion

        private void pbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }

    /// <summary>
    /// Reply body of the activation service: Code 1 comes with ActiveKey, and other codes come with
    /// a Message for display.
    /// </summary>
    public class ApiReurnModel
    {
        public int Code { get; set; }
        public string Message { get; set; }

        public string ActiveKey { get; set; }
    }
}

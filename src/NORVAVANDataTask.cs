/*
 * Publishes face detection results and running totals to Modbus holding registers over TCP/IP.
 * StartTask starts a NORVAVANModbus for ConnectString and sizes the register store, and StopTask
 * releases it. The Refresh methods write into NORVAVANRegisterData on background tasks whether or
 * not a Modbus session is running.
 */
using System;
using System.Collections.Generic;
using NORVAVAN.Modbus;
using System.Threading.Tasks;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 获取侦测数据,将数据写Modbus
    /// </summary>
    public class NORVAVANDataTask
    {
        /// <summary>
        /// 最大缓存容量
        /// </summary>
        private const int HOLDING_REGISTER_COUNT = 1024;

        /// <summary>
        /// 温度放大倍数
        /// </summary>
        private const int MAGNIFICATION = 10;

        /// <summary>
        /// 总地址位置
        /// </summary>
        private const int STATICS_ADDRESS = 0;

        /// <summary>
        /// 接近人脸信息地址位置
        /// </summary>
        private const int PREVIEW_ADDRESS = 8;

        /// <summary>
        /// 
        /// </summary>
        private string ConnectString { get; set; }

        /// <summary>
        /// 
        /// </summary>
        private NORVAVANModbus Modbus { get; set; }

        /// <summary>
        /// 
        /// </summary>
        private bool IsStart { get; set; }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="connectString"></param>
        public NORVAVANDataTask(string connectString)
        {
            ConnectString = connectString;
            Modbus = null;
            IsStart = false;
        }
        /// <summary>
        /// 
        /// </summary>
        public void StartTask()
        {
            // Calling StartTask again restarts from scratch: the previous session is stopped
            // before a new one is created.
            if (IsStart)
            {
                StopTask();
            }

            IsStart = false;

            // A null or empty connection string leaves the task stopped with Modbus null.
            if (!string.IsNullOrEmpty(ConnectString))
            {
                Modbus = new NORVAVANModbus();
                // The register store is sized to 1024 entries before the session starts.
                NORVAVANRegisterData.SetHoldingRegister(HOLDING_REGISTER_COUNT);
                Modbus.Start(ModbusType.TCPIP, ConnectString);
                // A failed start is stopped and dropped, so IsStart is true only while a started
                // session is held.
                if (!Modbus.IsStarted)
                {
                    Modbus.Stop();
                    Modbus = null;
                }
                else
                    IsStart = true;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public void StopTask()
        {
            if (Modbus != null)
            {
                Modbus.Stop();
                Modbus = null;
            }
            IsStart = false;
        }
        /// <summary>
        /// 刷新侦测地址
        /// </summary>
        /// <param name="faceInfoList"></param>
        public void RefreshFaceDetectData(List<NORVAVANFaceDrawInfo> faceInfoList)
        {
            // Runs on a thread-pool task, so the caller returns before the registers are written,
            // and the list is read at that later time.
            Task.Factory.StartNew(() =>
            {
                short size = (short)faceInfoList.Count;
                // Address 8 holds the face count, and face i takes addresses 10+6i (ID), 12+6i
                // (temperature) and 14+6i (type), with 10 taken from MAGNIFICATION; the second
                // face uses 16, 18 and 20.
                NORVAVANRegisterData.UpdateHoldingRegister(PREVIEW_ADDRESS, size);

                int offset = MAGNIFICATION;
                for (int i = 0; i < faceInfoList.Count; i++)
                {
                    NORVAVANFaceDrawInfo faceInfo = faceInfoList[i];

                    short faceID = (short)faceInfo.FaceID;
                    NORVAVANTemperature temperature = new NORVAVANTemperature(faceInfo.CorrectedTemperature, TemperatureUnit.K);
                    // The temperature is stored as an integer in tenths: a CurTemperature of 36.57
                    // becomes 366.
                    short tem = (short)(Math.Round(temperature.CurTemperature * MAGNIFICATION));
                    short type = faceInfo.IsReminder ? (short)NORVAVANFaceType.NearUnWear : (short)NORVAVANFaceType.Normal;
                    NORVAVANRegisterData.UpdateHoldingRegister(offset + i * 6, faceID);
                    NORVAVANRegisterData.UpdateHoldingRegister(offset + i * 6 + 2, tem);
                    NORVAVANRegisterData.UpdateHoldingRegister(offset + i * 6 + 4, type);

                }
            });
        }
        /// <summary>
        /// 刷新统计地址
        /// </summary>
        /// <param name="accCount"></param>
        /// <param name="alarmCount"></param>
        public void RefreshStaticsData(int accCount, int alarmCount)
        {
            Task.Factory.StartNew(() =>
            {
                // The total count goes to address 0 and the alarm count to address 4.
                NORVAVANRegisterData.UpdateHoldingRegister(STATICS_ADDRESS, accCount);
                NORVAVANRegisterData.UpdateHoldingRegister(STATICS_ADDRESS + 4, alarmCount);
            });
        }
    }
}

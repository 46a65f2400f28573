/*
 * Carries a frame with reminder faces to ReminderEventHandler subscribers. It has the same fields
 * as PreviewEventArgs, plus a flag that says whether to save files.
 */
using NORVAVAN.IRVision;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NORVAVAN.WLIR_IR
{
    public delegate void ReminderEventHandler(Object sender, ReminderEventArgs e);

    public class ReminderEventArgs : EventArgs
    {
        private List<NORVAVANFaceDrawInfo> _FaceDrawInfoList;
        private Image _DCImage;

        private Boolean _IsSaveReminder;

        public ReminderEventArgs(List<NORVAVANFaceDrawInfo> faceDrawInfoList, Image dcImage, OWBIRFrame irFrame,Dictionary<Int32,Int32> sampleMap)
        {
            FaceDrawInfoList = faceDrawInfoList;
            // This object owns the cloned image; the face list and the sample map stay shared with
            // the sender.
            DCImage = (Image)dcImage.Clone();
            IRFrame = irFrame;
            SampleMap = sampleMap;
        }

        public List<NORVAVANFaceDrawInfo> FaceDrawInfoList
        {
            private set { _FaceDrawInfoList = value; }
            get { return _FaceDrawInfoList; }
        }

        public Image DCImage
        {
            get { return _DCImage; }
            private set { _DCImage = value; }
        }

        public OWBIRFrame IRFrame { set; get; }

        public Dictionary<Int32, Int32> SampleMap { set; get; }

        /// <summary>
        /// 是否保存文件
        /// </summary>
        public Boolean IsSaveReminder
        {
            // True whenever the face list has at least one entry; a null list makes this getter
            // throw.
            get { return _FaceDrawInfoList.Count > 0; }
        }
    }
}

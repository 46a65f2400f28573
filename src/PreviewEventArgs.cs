/*
 * Carries one preview frame to PreviewEventHandler subscribers: the face draw list, a copy of the
 * camera image, the IR frame and a sample map.
 */
using NORVAVAN.IRVision;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NORVAVAN.WLIR_IR
{
    public delegate void PreviewEventHandler(Object sender, PreviewEventArgs e);

    public class PreviewEventArgs : EventArgs
    {
        private List<NORVAVANFaceDrawInfo> _FaceDrawInfoList;
        private Image _DCImage;

        public PreviewEventArgs(List<NORVAVANFaceDrawInfo> faceDrawInfoList, Image dcImage, OWBIRFrame irFrame,Dictionary<Int32,Int32> sampleMap)
        {
            FaceDrawInfoList = faceDrawInfoList;
            // The image is cloned, so the handler owns its own copy, and a null dcImage throws
            // here. The list and the map stay shared references with the sender.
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
    }
}

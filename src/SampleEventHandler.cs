/*
 * Passes a list of face markers to SampleEventHandler subscribers and keeps the same list instance
 * the sender passed.
 */
using NORVAVAN.IRVision;
using System;
using System.Collections.Generic;

namespace NORVAVAN.WLIR_IR
{
    public delegate void SampleEventHandler(Object sender, SampleEventArgs e);

    public class SampleEventArgs : EventArgs
    {
        private List<NORVAVANFaceMarker> _FaceMarkerList;

        /// <summary>
        /// No null check is made, so a null list is stored as it is.
        /// </summary>
        public SampleEventArgs(List<NORVAVANFaceMarker> faceMarkerList)
        {
            FaceMarkerList = faceMarkerList;
        }

        public List<NORVAVANFaceMarker> FaceMarkerList
        {
            private set { _FaceMarkerList = value; }
            get { return _FaceMarkerList; }
        }
    }
}

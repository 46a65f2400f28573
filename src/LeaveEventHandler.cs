/*
 * Carries the list of face IDs for a leave event to LeaveEventHandler subscribers; the list is
 * stored as passed, not copied.
 */
using NORVAVAN.IRVision;
using System;
using System.Collections.Generic;

namespace NORVAVAN.WLIR_IR
{
    public delegate void LeaveEventHandler(Object sender, LeaveEventArgs e);

    public class LeaveEventArgs : EventArgs
    {
        private List<Int32> _FaceIDList;

        public LeaveEventArgs(List<Int32> faceIDList)
        {
            FaceIDList = faceIDList;
        }

        public List<Int32> FaceIDList
        {
            private set { _FaceIDList = value; }
            get { return _FaceIDList; }
        }
    }
}

/*
 * Tracks faces across frames and turns each frame's detection list into events. AddFaceMarker is
 * called once per frame and keeps one NORVAVANFaceMarker per face ID in Map. It counts faces and
 * reminder faces the first time they appear and compares this frame's IDs with earlier ones to
 * find faces that have left. ReminderTrigger, PreviewTrigger, LeaveTrigger, SampleTrigger and
 * StaticsTrigger are raised directly on the caller's thread, in that order.
 */
using System.Collections.Generic;
using NORVAVAN.IRVision;
using System.Linq;
using System.Drawing;
using NORVAVAN.WLIR_IR;
using System.Collections.Concurrent;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 
    /// </summary>
    public class NORVAVANFaceMarkerCollection
    {
        /// <summary>
        /// 
        /// </summary>
        private ConcurrentDictionary<int, NORVAVANFaceMarker> _Map;
        /// <summary>
        /// 
        /// </summary>
        private List<int> _ReminderFaceIDList;
        /// <summary>
        /// 
        /// </summary>
        private List<int> _CurrentFaceIDList;

        /// <summary>
        /// 
        /// </summary>
        public event PreviewEventHandler PreviewTrigger = null;
        /// <summary>
        /// 
        /// </summary>
        public event ReminderEventHandler ReminderTrigger = null;
        /// <summary>
        /// 
        /// </summary>
        public event SampleEventHandler SampleTrigger = null;
        /// <summary>
        /// 
        /// </summary>
        public event LeaveEventHandler LeaveTrigger = null;
        /// <summary>
        /// 
        /// </summary>
        public event StaticsEventHandler StaticsTrigger = null;

        /// <summary>
        /// 
        /// </summary>
        private int _AccCount;
        /// <summary>
        /// 
        /// </summary>
        private int _ReminderCount;

        /// <summary>
        /// 
        /// </summary>
        private const int MAXSIZE = 100;

        /// <summary>
        /// 
        /// </summary>
        public NORVAVANFaceMarkerCollection()
        {
            Map = new ConcurrentDictionary<int, NORVAVANFaceMarker>();
            // _ReminderFaceIDList holds IDs already reported as reminders; _CurrentFaceIDList
            // holds IDs that are present and not yet reported as leaving.
            _ReminderFaceIDList = new List<int>();
            _CurrentFaceIDList = new List<int>();
        }

        /// <summary>
        /// 
        /// </summary>
        public ConcurrentDictionary<int, NORVAVANFaceMarker> Map
        {
            get { return _Map; }
            set { _Map = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public NORVAVANFaceMarker this[int key]
        {
            // The getter throws KeyNotFoundException for an unknown ID, whereas IsLive returns
            // false for one.
            get { return Map[key]; }
            set { Map[key] = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public int Count
        {
            get { return Map.Count; }
        }
        /// <summary>
        /// 
        /// </summary>
        public int AccCount
        {
            get { return _AccCount; }
            set { _AccCount = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public int ReminderCount
        {
            get { return _ReminderCount; }
            set { _ReminderCount = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int NewAccCount
        {
            // The number of new faces found by the latest AddFaceMarker call made outside sampling
            // mode; Clear sets it to 0.
            get;
            private set;
        }

        /// <summary>
        /// 
        /// </summary>
        public int NewReminderCount
        {
            get;
            private set;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(int key)
        {
            return Map.ContainsKey(key);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="faceInfoList"></param>
        /// <param name="dcImage"></param>
        /// <param name="irFrame"></param>
        /// <param name="sampleMap"></param>
        public void AddFaceMarker(List<NORVAVANFaceDrawInfo> faceInfoList, Image dcImage,
                                 OWBIRFrame irFrame, Dictionary<int, int> sampleMap)
        {
            // A face counts toward reminders only when its IsReminder, IsLive and IsInIRRect are
            // all true.
            List<NORVAVANFaceDrawInfo> liveReminderFaceInfoList = faceInfoList.Where(t => t.IsReminder && t.IsLive && t.IsInIRRect).ToList();
            List<NORVAVANFaceDrawInfo> reminderFaceInfoList = new List<NORVAVANFaceDrawInfo>();
            for (int i = 0; i < liveReminderFaceInfoList.Count; i++)
            {
                // IDs already in _ReminderFaceIDList are skipped, so a face is reported as a
                // reminder once: ID 5 flagged on three frames yields one entry.
                if (!_ReminderFaceIDList.Contains(liveReminderFaceInfoList[i].FaceID))
                {
                    reminderFaceInfoList.Add(liveReminderFaceInfoList[i]);
                    _ReminderFaceIDList.Add(liveReminderFaceInfoList[i].FaceID);
                }
            }
            // Only the single oldest ID is dropped per call, so the list stays near 100 entries
            // and a long-forgotten ID can be reported again.
            if (_ReminderFaceIDList.Count > MAXSIZE)
            {
                _ReminderFaceIDList.RemoveAt(0);
            }
            // In sampling mode the counts stay unchanged and no reminder event fires, though the
            // IDs above are still recorded.
            if (!NORVAVANGlobal.MainForm.IsSample)
            {
                ReminderCount += reminderFaceInfoList.Count;
                NewReminderCount = reminderFaceInfoList.Count;
                // Fires when any live reminder face is present, even if all were reported before,
                // in which case the list passed is empty; nothing fires without dcImage.
                if (liveReminderFaceInfoList.Count > 0)
                {
                    if (ReminderTrigger != null && dcImage != null)
                    {
                        ReminderTrigger(this, new ReminderEventArgs(reminderFaceInfoList, dcImage, irFrame, sampleMap));
                    }
                }
            }

            // Faces that fail IsLive or IsInIRRect are ignored from here on, so they never enter
            // Map or count as present.
            var liveList = faceInfoList.Where(t => t.IsLive && t.IsInIRRect).ToList();
            var newFaceList = new List<NORVAVANFaceDrawInfo>();
            for (int i = 0; i < liveList.Count; i++)
            {
                int faceID = liveList[i].FaceID;
                // A first sighting creates a marker and counts as new; later sightings add an item
                // to the existing marker.
                if (!Map.ContainsKey(faceID))
                {
                    newFaceList.Add(liveList[i]);
                    Map.TryAdd(faceID, new NORVAVANFaceMarker(liveList[i]));
                }
                else
                {
                    Map[faceID].AddFaceMarkerItem(liveList[i]);
                }
                if (!_CurrentFaceIDList.Contains(faceID))
                {
                    _CurrentFaceIDList.Add(faceID);
                }
            }

            // When Map holds more than 100 markers, the one with the smallest face ID is removed,
            // one per call.
            if (Map.Count > MAXSIZE)
            {
                int key = Map.Select(x => x.Key).ToList().Min();
                if (Map.ContainsKey(key))
                {
                    NORVAVANFaceMarker faceMarker = null;
                    Map.TryRemove(key, out faceMarker);
                }
            }

            // Map was already updated above, so a face first seen during sampling is known by now
            // and is not counted as new once sampling ends.
            if (!NORVAVANGlobal.MainForm.IsSample)
            {
                AccCount += newFaceList.Count;
                NewAccCount = newFaceList.Count;
                if (newFaceList.Count > 0)
                {
                    if (PreviewTrigger != null && dcImage != null)
                    {
                        PreviewTrigger(this, new PreviewEventArgs(newFaceList, dcImage, irFrame, sampleMap));
                    }
                }
            }

            List<int> faceIDList = liveList.Select(x => x.FaceID).ToList();

            List<int> leaveFaceIDList = new List<int>();
            // An ID from earlier frames that is absent from this frame's live IDs has left: with
            // earlier IDs 3 and 5 and this frame's 5 and 8, only 3 is reported.
            foreach (var faceID in _CurrentFaceIDList)
            {
                if (!faceIDList.Contains(faceID))
                {
                    leaveFaceIDList.Add(faceID);
                }
            }

            if (leaveFaceIDList.Count > 0)
            {
                // Leave events fire even in sampling mode and without dcImage.
                if (LeaveTrigger != null)
                {
                    LeaveTrigger(this, new LeaveEventArgs(leaveFaceIDList));
                }
            }

            List<NORVAVANFaceMarker> sampleMarkerList = new List<NORVAVANFaceMarker>();
            for (int i = 0; i < leaveFaceIDList.Count; i++)
            {
                NORVAVANFaceMarker sampleMarker = null;
                Map.TryGetValue(leaveFaceIDList[i], out sampleMarker);
                // Leaving faces keep their markers in Map, so a face returning with the same ID is
                // not counted again; markers whose IsReminder is true are left out of the sample
                // list.
                if (sampleMarker != null)
                {
                    if (!sampleMarker.IsReminder)
                    {
                        sampleMarkerList.Add(sampleMarker);
                    }
                }
                // Removing the ID from _CurrentFaceIDList means the same departure is reported
                // only once.
                _CurrentFaceIDList.Remove(leaveFaceIDList[i]);
            }
            if (sampleMarkerList.Count > 0)
            {
                if (SampleTrigger != null && dcImage != null)
                {
                    SampleTrigger(this, new SampleEventArgs(sampleMarkerList));
                }
            }

            // This check does not look at IsSample, so it can fire during sampling with the totals
            // unchanged; it needs a new reminder or a new face in this frame.
            if (StaticsTrigger != null && (reminderFaceInfoList.Count != 0 || newFaceList.Count != 0))
            {
                StaticsTrigger(this, new StaticsEventArgs(AccCount, ReminderCount, NewAccCount, NewReminderCount));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public KeyValuePair<int, NORVAVANFaceMarker>[] ToArray()
        {
            // ConcurrentDictionary.ToArray returns a point-in-time copy of the entries.
            return Map.ToArray();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="faceID"></param>
        /// <returns></returns>
        public bool IsLive(int faceID)
        {
            if (Map.ContainsKey(faceID))
            {
                return Map[faceID].IsLive;
            }
            else
                return false;
        }

        /// <summary>
        /// 
        /// </summary>
        public void Clear()
        {
            // Resets the totals and the new counts, and forgets reported IDs and markers, so faces
            // still in view are counted as new on the next frame.
            AccCount = 0;
            ReminderCount = 0;
            NewAccCount = 0;
            NewReminderCount = 0;
            Map.Clear();
            _ReminderFaceIDList.Clear();
            // Raised unconditionally here, with all four values at zero.
            if (StaticsTrigger != null)
            {
                StaticsTrigger(this, new StaticsEventArgs(AccCount, ReminderCount, NewAccCount, NewReminderCount));
            }
        }
    }
}

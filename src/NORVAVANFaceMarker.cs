/*
 * Tracks one face across frames: the constructor seeds it from a draw info, and AddFaceMarkerItem
 * folds in later ones. Rectangle, corrected temperature and reminder follow the latest item, while
 * temperatures accumulate in a list. Once the live flag becomes true, it stays true.
 * GetMaxTemperature reports the highest reading only when it falls in a set kelvin range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANFaceMarker
    {
        private Int32 _FaceID;
        private RectangleF _Rect;

        private List<Single> _TemperatureList;
        private Single _CorrectedTemperature;
        private Boolean _IsSnapshot;
        private Boolean _IsLive;
        private Boolean _IsReminder;

        public NORVAVANFaceMarker(NORVAVANFaceDrawInfo item)
        {
            FaceID = item.FaceID;
            Rect = item.RectF;
            // The list starts with one reading, so GetMaxTemperature sees a non-empty list unless
            // the property is replaced.
            TemperatureList = new List<Single>() { item.Temperature };
            CorrectedTemperature = item.CorrectedTemperature;
            IsSnapshot = false;
            IsLive = item.IsLive;
            IsReminder = item.IsReminder;
        }

        public Int32 FaceID
        {
            get { return _FaceID; }
            set { _FaceID = value; }
        }

        public RectangleF Rect
        {
            set { _Rect = value; }
            get { return _Rect; }
        }

        public List<Single> TemperatureList
        {
            set { _TemperatureList = value; }
            get { return _TemperatureList; }
        }

        /// <summary>
        /// 活体
        /// </summary>
        public Boolean IsLive
        {
            get { return _IsLive; }
            set { _IsLive = value; }
        }

        /// <summary>
        /// 提醒
        /// </summary>
        public Boolean IsReminder
        {
            get { return _IsReminder; }
            set { _IsReminder = value; }
        }

        /// <summary>
        /// 校正温度
        /// </summary>
        public Single CorrectedTemperature
        {
            set { _CorrectedTemperature = value; }
            get
            {
                return _CorrectedTemperature;
            }
        }

        public Boolean IsSnapshot
        {
            get { return _IsSnapshot; }
            set { _IsSnapshot = value; }
        }

        /// <summary>
        /// 添加人脸检测信息
        /// </summary>
        /// <param name="item"></param>
        public void AddFaceMarkerItem(NORVAVANFaceDrawInfo item)
        {
            Rect = item.RectF;
            TemperatureList.Add(item.Temperature);
            CorrectedTemperature = item.CorrectedTemperature;
            // Live latches: once set, a later non-live frame cannot clear it.
            if (!IsLive)
            {
                IsLive = item.IsLive;
            }
            IsReminder = item.IsReminder;
        }

        public bool GetMaxTemperature(out Single temperature)
        {
            // Defaults to 273.15 K, which stays the output value for a reminder face or an empty
            // list.
            temperature = 273.15f;

            if (!IsReminder)
            {
                if (TemperatureList.Count() > 0)
                {
                    temperature = TemperatureList.Max();
                    // Accepts only a maximum strictly between 299.15 K and 318.15 K. For example,
                    // readings 305.2 and 309.8 give 309.8 and true, while a maximum of 320 is
                    // still written out but returns false.
                    if (temperature < 318.15f && temperature > 299.15f)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

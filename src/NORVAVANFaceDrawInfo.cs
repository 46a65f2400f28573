/*
 * Holds one detected face for drawing: its rectangles, raw and corrected temperatures in kelvin,
 * and the live, reminder and in-IR-rect flags. The rectangle area test in IsValidRect controls
 * both the reminder flag and the text from ToString. The temperature text uses the corrected value
 * only for live faces outside sample mode.
 */
using System;
using System.Drawing;
using NORVAVAN;
using NORVAVAN.IRVision;
using System.Drawing.Drawing2D;

namespace NORVAVAN.WLIR_IR
{
    public class NORVAVANFaceDrawInfo
    {
        private const Int32 RECT_VALID_SCALE = 100;

        private Int32 _FaceID;
        private RectangleF _RectF;
        private Rectangle _RawRect;

        private Single _Temperature;
        private Single _CorrectedTemperature;
        private bool _IsLive;
        private Boolean _IsReminder;
        private Boolean _IsInIRRect;

        public NORVAVANFaceDrawInfo(Int32 faceID, RectangleF rectF, Rectangle rawRect, Single temperature
            , Single correctedTemperature, Boolean isLive, Boolean isReminder, bool isInIRRect)
        {
            FaceID = faceID;
            RectF = rectF;
            RawRect = rawRect;
            Temperature = temperature;
            CorrectedTemperature = correctedTemperature;
            IsLive = isLive;
            IsReminder = isReminder;
            IsInIRRect = isInIRRect;
        }

        public Int32 FaceID
        {
            get { return _FaceID; }
            set { _FaceID = value; }
        }

        public RectangleF RectF
        {
            get { return _RectF; }
            set { _RectF = value; }
        }

        /// <summary>
        /// 温度
        /// </summary>
        public Single Temperature
        {
            get { return _Temperature; }
            set { _Temperature = value; }
        }

        /// <summary>
        /// 校正后温度
        /// </summary>
        public Single CorrectedTemperature
        {
            get { return _CorrectedTemperature; }
            set { _CorrectedTemperature = value; }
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
            set { _IsReminder = value; }
            // A reminder counts only when the rectangle passes IsValidRect; otherwise the getter
            // returns false, whatever value was stored.
            get
            {
                if (IsValidRect())
                {
                    return _IsReminder;
                }
                else
                {
                    return false;
                }
            }
        }

        public Rectangle RawRect
        {
            get { return _RawRect; }
            set { _RawRect = value; }
        }

        public bool IsInIRRect
        {
            get => _IsInIRRect;
            set => _IsInIRRect = value;
        }

        public bool IsValidRect()
        {
            // The rectangle is valid only when Width×Height is strictly between 0.01 and 0.4. For
            // example, 0.2×0.3 = 0.06 passes, while 0.05×0.1 = 0.005 and 0.7×0.7 = 0.49 fail.
            if (RectF.Width * RectF.Height > 0.01f && RectF.Width * RectF.Height < 0.4f)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override string ToString()
        {
            // Returns empty text for an invalid rectangle or for a temperature equal to 0.
            if(IsValidRect())
            {
                if (NORVAVANMath.Equals(Temperature, 0f)) return string.Empty;

                // The corrected temperature is shown only when the main form is not in sample mode
                // and the face is live; the kelvin value is converted to the configured unit and
                // decimal format.
                if (!NORVAVANGlobal.MainForm.IsSample && IsLive)
                {
                    return (new NORVAVANTemperature(CorrectedTemperature, TemperatureUnit.K)).CurTemperature.ToString(NORVAVANTemperature.DecimalFormat) + NORVAVANTemperature.ToString(NORVAVANTemperature.Unit);
                }
                else
                {
                    return (new NORVAVANTemperature(Temperature, TemperatureUnit.K)).CurTemperature.ToString(NORVAVANTemperature.DecimalFormat) + NORVAVANTemperature.ToString(NORVAVANTemperature.Unit);
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Chooses the value the same way as ToString but skips the rectangle and zero checks, so
        /// it always returns text.
        /// </summary>
        public String GetTemperature()
        {
            if (!NORVAVANGlobal.MainForm.IsSample && IsLive)
            {
                return (new NORVAVANTemperature(CorrectedTemperature, TemperatureUnit.K)).CurTemperature.ToString(NORVAVANTemperature.DecimalFormat) + NORVAVANTemperature.ToString(NORVAVANTemperature.Unit);
            }
            else
            {
                return (new NORVAVANTemperature(Temperature, TemperatureUnit.K)).CurTemperature.ToString(NORVAVANTemperature.DecimalFormat) + NORVAVANTemperature.ToString(NORVAVANTemperature.Unit);
            }
        }

        /// <summary>
        /// Builds exactly the same string as GetTemperature.
        /// </summary>
        public String GetFileTemperature()
        {
            if (!NORVAVANGlobal.MainForm.IsSample && IsLive)
            {
                return (new NORVAVANTemperature(CorrectedTemperature, TemperatureUnit.K)).CurTemperature.ToString(NORVAVANTemperature.DecimalFormat) + NORVAVANTemperature.ToString(NORVAVANTemperature.Unit);
            }
            else
            {
                return (new NORVAVANTemperature(Temperature, TemperatureUnit.K)).CurTemperature.ToString(NORVAVANTemperature.DecimalFormat) + NORVAVANTemperature.ToString(NORVAVANTemperature.Unit);
            }
        }
    }
}

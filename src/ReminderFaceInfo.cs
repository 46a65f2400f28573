/*
 * Holds a reminder face image with its title, a time kept as text rather than parsed, and an
 * optional raw file path. The three-argument constructor forwards to the four-argument one.
 */
using System.Drawing;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 
    /// </summary>
    public class ReminderFaceInfo
    {
        /// <summary>
        /// 
        /// </summary>
        private Image _FaceImage;
        /// <summary>
        /// 
        /// </summary>
        private string _Title;

        /// <summary>
        /// 
        /// </summary>
        private string _HappenTimeStr;

        /// <summary>
        /// Empty rather than null when the three-argument constructor is used; the setter accepts
        /// any value, including null.
        /// </summary>
        private string _RawFilePath;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="faceImage"></param>
        /// <param name="title"></param>
        /// <param name="happenTimeStr"></param>
        public ReminderFaceInfo(Image faceImage, string title, string happenTimeStr)
            : this(faceImage, title, happenTimeStr, string.Empty)
        {

        }

        public ReminderFaceInfo(Image faceImage, string title, string happenTimeStr, string rawFilePath)
        {
            // Stores the image reference itself; this class never disposes it, so whoever created
            // the image remains responsible for it.
            FaceImage = faceImage;
            Title = title;
            HappenTimeStr = happenTimeStr;
            RawFilePath = rawFilePath;
        }
        /// <summary>
        /// 
        /// </summary>
        public Image FaceImage
        {
            get { return _FaceImage; }
            set { _FaceImage = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string RawFilePath
        {
            get { return _RawFilePath; }
            set { _RawFilePath = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string HappenTimeStr
        {
            get { return _HappenTimeStr; }
            set { _HappenTimeStr = value; }
        }
    }
}

/*
 * Holds a face image, a title and an optional raw file path; the two-argument constructor forwards
 * to the three-argument one.
 */
using System.Drawing;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 
    /// </summary>
    public class PreviewFaceInfo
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
        /// Empty rather than null when the two-argument constructor is used; the setter accepts any
        /// value.
        /// </summary>
        private string _RawFilePath;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="faceImage"></param>
        /// <param name="title"></param>
        public PreviewFaceInfo(Image faceImage, string title)
            : this(faceImage, title, string.Empty)
        {

        }

        public PreviewFaceInfo(Image faceImage, string title, string rawFilePath)
        {
            // Stores the image reference itself; this class never disposes it, so whoever created
            // the image remains responsible for it.
            FaceImage = faceImage;
            Title = title;
            RawFilePath=rawFilePath;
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
    }
}

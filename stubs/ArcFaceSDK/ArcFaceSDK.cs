// Stand-in for the face SDK (ArcFaceSDK).
using System;
using System.Drawing;
using ArcFaceSDK.Entity;

namespace ArcFaceSDK.SDKModels
{
    public struct MRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}

namespace ArcFaceSDK.Entity
{
    using ArcFaceSDK.SDKModels;

    public class MultiFaceInfo
    {
        public int faceNum;
        public MRECT[] faceRects;
        public int[] faceID;
    }
}

namespace ArcFaceSDK
{
    public class FaceEngine
    {
        public IntPtr GetEngine() => throw new NotImplementedException();
        public static int ASFGetActiveDeviceInfo(ref string deviceInfo) => throw new NotImplementedException();
        public int ASFOnlineActivation(string appId, string sdkKey, string activeKey) => throw new NotImplementedException();
    }

    public static class FaceUtil
    {
        public static FaceEngine CreateVideoFaceEngine(int detectScale, ref int ret) => throw new NotImplementedException();
        public static MultiFaceInfo DetectFace(FaceEngine engine, Image image) => throw new NotImplementedException();
    }
}

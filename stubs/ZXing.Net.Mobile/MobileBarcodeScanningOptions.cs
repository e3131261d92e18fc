// Stand-in for ZXing.Mobile.MobileBarcodeScanningOptions: the options the app sets on its scanner.
// AutoRotate is handed on to the decoder; the stand-in camera has no front lens to choose and sees one
// picture at a time, so the other two are only kept.
namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool AutoRotate { get; set; }

        public int DelayBetweenContinuousScans { get; set; }

        public bool UseFrontCameraIfAvailable { get; set; }
    }
}

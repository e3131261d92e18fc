// Stand-in for ZXing.Net.Mobile.Forms.ZXingScannerView, the camera view. The camera is the device: the
// phone stand-in shows it a picture file (SeePicture, on `scan FILE`), SixLabors.ImageSharp reads the
// picture (PNG, JPEG, BMP, GIF...) and the served ZXing.Net decodes it (QR and every 1D/2D format it knows).
// While the view is scanning and analyzing, a decoded code goes to Result, OnScanResult and
// ScanResultCommand; a picture with no code in it gives nothing, as a camera would.
using System;
using System.Windows.Input;
using SixLabors.ImageSharp.PixelFormats;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty IsAnalyzingProperty =
            BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

        public static readonly BindableProperty IsTorchOnProperty =
            BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(ZXingScannerView), false,
                propertyChanged: (view, oldValue, newValue) => Console.WriteLine("[flashlight] " + ((bool)newValue ? "on" : "off")));

        public static readonly BindableProperty ResultProperty =
            BindableProperty.Create(nameof(Result), typeof(Result), typeof(ZXingScannerView), null, BindingMode.TwoWay);

        public static readonly BindableProperty ScanResultCommandProperty =
            BindableProperty.Create(nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView), null);

        public event Action<Result> OnScanResult;

        public MobileBarcodeScanningOptions Options { get; set; }

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public bool IsAnalyzing
        {
            get => (bool)GetValue(IsAnalyzingProperty);
            set => SetValue(IsAnalyzingProperty, value);
        }

        public bool IsTorchOn
        {
            get => (bool)GetValue(IsTorchOnProperty);
            set => SetValue(IsTorchOnProperty, value);
        }

        public Result Result
        {
            get => (Result)GetValue(ResultProperty);
            set => SetValue(ResultProperty, value);
        }

        public ICommand ScanResultCommand
        {
            get => (ICommand)GetValue(ScanResultCommandProperty);
            set => SetValue(ScanResultCommandProperty, value);
        }

        public void SeePicture(string path)
        {
            if (!IsScanning || !IsAnalyzing)
            {
                return;
            }
            var result = Decode(path);
            if (result == null)
            {
                return;
            }
            Result = result;
            OnScanResult?.Invoke(result);
            if (ScanResultCommand != null && ScanResultCommand.CanExecute(result))
            {
                ScanResultCommand.Execute(result);
            }
        }

        // One picture is all the camera gets, so the decoder tries hard on it.
        Result Decode(string path)
        {
            using (var image = SixLabors.ImageSharp.Image.Load<L8>(path))
            {
                var pixels = new byte[image.Width * image.Height];
                image.CopyPixelDataTo(pixels);
                var reader = new BarcodeReaderGeneric { AutoRotate = Options?.AutoRotate ?? false };
                reader.Options.TryHarder = true;
                return reader.Decode(pixels, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.Gray8);
            }
        }
    }
}

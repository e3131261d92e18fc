// Stand-in for ZXing.Net.Mobile.Forms.ZXingScannerPage: a page holding the camera view
// (ZXingScannerView.cs) under the app's overlay. As on the phone, the camera scans while the page is
// shown; the phone stand-in hands it what the camera sees with SeePicture(path) on `scan FILE`.
using System;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        readonly ZXingScannerView scanner;

        public ZXingScannerPage(MobileBarcodeScanningOptions options, View customOverlay)
        {
            scanner = new ZXingScannerView { Options = options };
            scanner.OnScanResult += result => OnScanResult?.Invoke(result);
            var grid = new Grid();
            grid.Children.Add(scanner);
            if (customOverlay != null)
            {
                grid.Children.Add(customOverlay);
            }
            Content = grid;
        }

        public event Action<Result> OnScanResult;

        public bool IsScanning
        {
            get => scanner.IsScanning;
            set => scanner.IsScanning = value;
        }

        public bool IsAnalyzing
        {
            get => scanner.IsAnalyzing;
            set => scanner.IsAnalyzing = value;
        }

        public bool IsTorchOn => scanner.IsTorchOn;

        public void ToggleTorch()
        {
            scanner.IsTorchOn = !scanner.IsTorchOn;
        }

        public void SeePicture(string path)
        {
            scanner.SeePicture(path);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            scanner.IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            scanner.IsScanning = false;
            base.OnDisappearing();
        }
    }
}

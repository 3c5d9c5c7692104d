// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerPage, the camera scanner (a device): in place of the
// camera the page holds an Entry and a button; the button raises OnScanResult with the Entry's text as
// a QR code. Empty text is no scan. As on the real page, it scans while shown (IsScanning).
using System;
using Xamarin.Forms;
using ZXing;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning { get; set; }

        /// <summary>
        /// Holds the text that the camera would read.
        /// </summary>
        public Entry CodeEntry { get; } = new Entry { Placeholder = "Text QR kódu" };

        public ZXingScannerPage()
        {
            Content = new StackLayout { Children = { CodeEntry, new Button { Text = "Zosnímať", Command = new Command(Scan) } } };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }

        private void Scan()
        {
            if (!IsScanning || string.IsNullOrEmpty(CodeEntry.Text))
                return;
            OnScanResult?.Invoke(new Result(CodeEntry.Text, null, Array.Empty<ResultPoint>(), BarcodeFormat.QR_CODE));
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using AndroidHost;
using Dallatia.Mobile.EAM.Core;
using Gateway;
using Microsoft.AspNetCore.Builder;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xamarin.Forms;
using Xunit;
using Xunit.Sdk;
using ZXing;
using ZXing.Common;

// One phone and one gateway at a time: the app's state is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DallatiaMobileEAM.Tests
{
    /// <summary>
    /// Runs the app as the program joins it: the gateway stand-in on its port in this process, and the phone
    /// stand-in starting the Android head (MainApplication, MainActivity, App and its pages), with the app's data
    /// in a folder of its own.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        // Device files (device.txt) of a phone that knows where it is.
        public const string InMilan = "location 45.4642 9.1900\nplace IT|Milano|Milan\n";
        public const string InSpringfield = "location 39.78 -89.65\nplace US|Sangamon|Springfield\n";

        static readonly Regex Element = new Regex(@"^\s*(\d+) +(.*)$", RegexOptions.Multiline);

        readonly WebApplication gateway;

        /// <summary>
        /// Starts the app on the data folder (a new one by default); with a device, its lines are written to the
        /// folder's device.txt before the phone starts.
        /// </summary>
        public AppRun(string dataFolder = null, string device = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "eam-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            if (device != null)
            {
                File.WriteAllText(Path.Combine(DataFolder, "device.txt"), device);
            }
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            // App's process-wide state (the user, the token, the database opened once a process) starts empty each run,
            // as in a new process.
            foreach (var field in typeof(App).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            // So do the message subscriptions pages and view models of an earlier run made.
            var clear = typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            clear.Invoke(clear.IsStatic ? null : MessagingCenter.Instance, null);
            gateway = GatewayServer.Start();
            Phone = Phone.Start();
        }

        public Phone Phone { get; }

        public string DataFolder { get; }

        public static GatewayState Gateway => GatewayServer.State;

        public string Screen => Phone.Screen;

        public string Do(string command) => Phone.Do(command);

        /// <summary>
        /// Taps the first numbered element whose line holds the text.
        /// </summary>
        public string Tap(string text) => Do("tap " + Number(text));

        public string Type(string text, string value) => Do("type " + Number(text) + " " + value);

        /// <summary>
        /// Taps the last numbered element whose line holds the text (a popup lies over the page: its elements come last).
        /// </summary>
        public string TapLast(string text) => Do("tap " + Last(text));

        public string TypeLast(string text, string value) => Do("type " + Last(text) + " " + value);

        public int Number(string text) => Numbers(text).First();

        public int Last(string text) => Numbers(text).Last();

        /// <summary>
        /// Signs in on the login page (the seeded una by default) and returns the screen that follows.
        /// </summary>
        public string SignIn(string user = "una.one@example.com", string password = "Una#Pass1")
        {
            Type("Email / Username", user);
            Type("Password", password);
            return Tap("Sign in");
        }

        /// <summary>
        /// A PNG of the text's QR code in the data folder, as the camera would see it (for the phone's "scan FILE").
        /// </summary>
        public string QrPicture(string text)
        {
            var writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 300, Height = 300 } };
            var pixels = writer.Write(text);
            var path = Path.Combine(DataFolder, "qr" + Directory.GetFiles(DataFolder, "qr*.png").Length + ".png");
            using (var image = SixLabors.ImageSharp.Image.LoadPixelData<Bgra32>(pixels.Pixels, pixels.Width, pixels.Height))
            {
                image.SaveAsPng(path);
            }
            return path;
        }

        int[] Numbers(string text)
        {
            var screen = Screen;
            var numbers = Element.Matches(screen).Where(m => m.Groups[2].Value.Contains(text)).Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            if (numbers.Length == 0)
            {
                throw new XunitException("No element with '" + text + "' on the screen:\n" + screen);
            }
            return numbers;
        }

        public void Dispose()
        {
            Phone.Dispose();
            gateway.StopAsync().Wait();
        }
    }
}

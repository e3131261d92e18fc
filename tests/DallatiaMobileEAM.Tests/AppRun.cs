using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using AndroidHost;
using Dallatia.Mobile.EAM.Core;
using Gateway;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;
using Xunit.Sdk;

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
        static readonly Regex Element = new Regex(@"^\s*(\d+) +(.*)$", RegexOptions.Multiline);

        readonly WebApplication gateway;

        public AppRun(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "eam-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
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

        public int Number(string text)
        {
            var screen = Screen;
            foreach (Match match in Element.Matches(screen))
            {
                if (match.Groups[2].Value.Contains(text))
                {
                    return int.Parse(match.Groups[1].Value);
                }
            }
            throw new XunitException("No element with '" + text + "' on the screen:\n" + screen);
        }

        public void Dispose()
        {
            Phone.Dispose();
            gateway.StopAsync().Wait();
        }
    }
}

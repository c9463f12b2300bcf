using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solnetra.Tests
{
    /// <summary>
    /// Starts a program through its own Main in a process of its own, as its start command does,
    /// on the watch stand-in, with a data folder of its own and one gesture a line on standard
    /// input, and returns what it printed.
    /// </summary>
    public sealed class WatchRun : IDisposable
    {
        private const string WaitMark = "wait for seconds: ";

        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "solnetra-" + Guid.NewGuid().ToString("N"));

        public string DatabasePath => Path.Combine(DataFolder, "AppConfig.db3");

        /// <summary>
        /// Settings for the program, such as TIZEN_CONNECTION.
        /// </summary>
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();

        public WatchRun()
        {
            Directory.CreateDirectory(DataFolder);
        }

        /// <summary>
        /// After the last gesture, input stays open for the given time, so that timers can show
        /// their work; then it ends, and so does the program.
        /// </summary>
        public string Start(Assembly program, TimeSpan wait, params string[] gestures)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(program.Location);
            start.Environment["TIZEN_APP_DATA"] = DataFolder;
            foreach (var setting in Settings)
            {
                start.Environment[setting.Key] = setting.Value;
            }
            var output = new StringBuilder();
            using var process = Process.Start(start);
            process.OutputDataReceived += (sender, e) =>
            {
                lock (output)
                {
                    output.Append(e.Data).Append('\n');
                }
            };
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            foreach (string gesture in gestures)
            {
                if (gesture.StartsWith(WaitMark))
                {
                    process.StandardInput.Flush();
                    Thread.Sleep(TimeSpan.FromSeconds(int.Parse(gesture.Substring(WaitMark.Length))));
                    continue;
                }
                process.StandardInput.WriteLine(gesture);
            }
            process.StandardInput.Flush();
            Thread.Sleep(wait);
            process.StandardInput.Close();
            if (!process.WaitForExit(60000))
            {
                process.Kill();
            }
            process.WaitForExit();
            lock (output)
            {
                return output.ToString().TrimEnd('\n') + "\n";
            }
        }

        /// <summary>
        /// Among the gestures: no gesture for the given seconds.
        /// </summary>
        public static string Wait(int seconds)
        {
            return WaitMark + seconds;
        }

        public string Start(Assembly program, params string[] gestures)
        {
            return Start(program, TimeSpan.Zero, gestures);
        }

        /// <summary>
        /// Asserts that the screen shows the parts in this order.
        /// </summary>
        public static void AssertInOrder(string screen, params string[] parts)
        {
            int at = 0;
            foreach (string part in parts)
            {
                int found = screen.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(found >= 0, $"Expected, after position {at}:\n{part}\nin:\n{screen}");
                at = found + part.Length;
            }
        }

        public void Dispose()
        {
            Directory.Delete(DataFolder, true);
        }
    }
}

using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solnetra.Tests
{
    /// <summary>
    /// Starts a program through its own Main, as its start command does, on the watch stand-in,
    /// with a fresh data folder, the given gestures on standard input and what it prints captured.
    /// </summary>
    public sealed class WatchRun : IDisposable
    {
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "solnetra-" + Guid.NewGuid().ToString("N"));

        public string DatabasePath => Path.Combine(DataFolder, "AppConfig.db3");

        public WatchRun()
        {
            Directory.CreateDirectory(DataFolder);
        }

        /// <summary>
        /// Runs the program with one gesture a line; after the last gesture, input stays open for
        /// the given time, so that timers can show their work, then ends.
        /// </summary>
        public string Start(Assembly program, TimeSpan wait, params string[] gestures)
        {
            var saveOut = Console.Out;
            var saveIn = Console.In;
            var output = new StringWriter();
            Environment.SetEnvironmentVariable("TIZEN_APP_DATA", DataFolder);
            Console.SetOut(TextWriter.Synchronized(output));
            Console.SetIn(new GestureReader(gestures, wait));
            try
            {
                program.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetOut(saveOut);
                Console.SetIn(saveIn);
                Environment.SetEnvironmentVariable("TIZEN_APP_DATA", null);
            }
            return output.ToString().Replace("\r\n", "\n");
        }

        public string Start(Assembly program, params string[] gestures)
        {
            return Start(program, TimeSpan.Zero, gestures);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
                // A timer of the program may still hold the database open.
            }
        }

        private sealed class GestureReader : TextReader
        {
            private readonly string[] gestures;
            private readonly TimeSpan wait;
            private int next;

            public GestureReader(string[] gestures, TimeSpan wait)
            {
                this.gestures = gestures;
                this.wait = wait;
            }

            public override string ReadLine()
            {
                if (next < gestures.Length)
                {
                    return gestures[next++];
                }
                Thread.Sleep(wait);
                return null;
            }
        }
    }
}

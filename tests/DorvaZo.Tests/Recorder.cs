using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace DorvaZo.Tests
{
    /// <summary>
    /// Records what the program reports to its balloons, at once and on any thread.
    /// </summary>
    public class Recorder : IProgress<string>
    {
        public readonly ConcurrentQueue<string> Reports = new ConcurrentQueue<string>();

        public void Report(string value) => Reports.Enqueue(value);

        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        public bool WaitFor(string report, int seconds = 20) => WaitFor(() => Reports.Any(r => r.StartsWith(report)), seconds);
    }
}

/*
 * Checks three library parts against what callers rely on: PrintQueue queuing, handing out and
 * announcing jobs, also under concurrent Adds with failing subscribers; NLogTextWriter splitting
 * written text into log entries; and ClientHelper logging in through the local StandInServer. Only
 * ApiClientTests shares state: one StandIn that xUnit builds once for the class and passes to its
 * constructor.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DorvaZo.Shared;
using Evvito.API.Interface.Client;
using NLog;
using NLog.Config;
using NLog.Targets;
using PrintServer.Models;
using Xunit;

namespace DorvaZo.Tests
{
    public class PrintQueueTests
    {
        /// <summary>
        /// Stores the queue's Count at the moment of the alert; -1 means it was never alerted, and
        /// 1 after a single Add shows the job is already queued before subscribers hear of it.
        /// </summary>
        private class Watching : IPrintJobSubscriber
        {
            public PrintQueue Queue;
            public int CountWhenAlerted = -1;
            public void AlertNew() => CountWhenAlerted = Queue.Count;
        }

        /// <summary>
        /// The 1 ms sleep keeps each failing alert in progress long enough for concurrent Adds to
        /// overlap while they prune the subscriber list.
        /// </summary>
        private class Broken : IPrintJobSubscriber
        {
            public void AlertNew()
            {
                Thread.Sleep(1);
                throw new IOException("gone");
            }
        }

        [Fact]
        public void AddQueuesTheJobThenAlertsEverySubscriberAndDropsBrokenOnes()
        {
            var queue = new PrintQueue();
            var stream = new MemoryStream();
            var watching = new Watching() { Queue = queue };
            var streamed = new PrintJobSubscriberStream(stream);
            // The failing subscriber sits between two working ones, so the asserts show that its
            // exception neither escapes Add nor skips the later subscriber, and that removing it
            // keeps the others in their order.
            queue.Subscribers.AddRange(new IPrintJobSubscriber[] { streamed, new Broken(), watching });

            queue.Add(new PrintJob() { Name = "one" });

            Assert.Equal(1, watching.CountWhenAlerted);
            Assert.Equal("NewJobs\n", Encoding.UTF8.GetString(stream.ToArray()));
            Assert.Equal(new IPrintJobSubscriber[] { streamed, watching }, queue.Subscribers);
        }

        [Fact]
        public void ConcurrentAddsDropEachBrokenSubscriberOnceAndKeepTheRest()
        {
            var queue = new PrintQueue();
            var watching = new Watching() { Queue = queue };
            queue.Subscribers.Add(watching);
            // Four Adds race over 40 failing subscribers; each failing one must be removed exactly
            // once, all four jobs must be queued, and no Add may throw.
            for (int i = 0; i < 40; i++)
                queue.Subscribers.Add(new Broken());
            // An exception escaping a plain Thread would end the test process, so each thread's
            // failure is collected here and asserted empty afterwards.
            var failures = new ConcurrentQueue<Exception>();
            var adders = Enumerable.Range(0, 4).Select(i => new Thread(() =>
            {
                try { queue.Add(new PrintJob() { Name = "job" + i }); }
                catch (Exception e) { failures.Enqueue(e); }
            })).ToList();

            adders.ForEach(t => t.Start());
            adders.ForEach(t => t.Join());

            Assert.Empty(failures);
            Assert.Equal(4, queue.Count);
            Assert.Equal(new IPrintJobSubscriber[] { watching }, queue.Subscribers);
        }

        [Fact]
        public void GetHandsOutJobsInOrderThenNull()
        {
            var queue = new PrintQueue();
            queue.Add(new PrintJob() { Name = "first" });
            queue.Add(new PrintJob() { Name = "second" });

            Assert.Equal("first", queue.Get().Name);
            Assert.Equal("second", queue.Get().Name);
            // An empty queue gives null from Get rather than throwing.
            Assert.Null(queue.Get());
            Assert.False(queue.CanGet());
        }
    }

    public class NLogTextWriterTests
    {
        [Fact]
        public void CarriageReturnEndsAnEntryNewlineIsDroppedAndStringsLogWhole()
        {
            var target = new MemoryTarget() { Layout = "${message}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            var logger = new LogFactory(config).GetLogger("test");
            var writer = new NLogTextWriter(logger, LogLevel.Info);

            // Trace: '\r' ends "first" and the '\n' after it is dropped; "second\n" stays pending,
            // since '\n' alone ends nothing; Write(string) logs "whole\nline" at once with its
            // newline kept; the final '\r' flushes "second", hence that order.
            foreach (char c in "first\r\nsecond\n")
                writer.Write(c);
            writer.Write("whole\nline");
            writer.Write('\r');

            Assert.Equal(new[] { "first", "whole\nline", "second" }, target.Logs);
        }
    }

    public class ApiClientTests : IClassFixture<StandIn>
    {
        private readonly StandIn standIn;

        public ApiClientTests(StandIn _standIn)
        {
            standIn = _standIn;
        }

        [Fact]
        public async Task LoginKeepsAUtcTokenAndARefusalCarriesTheServersError()
        {
            var client = new ClientHelper(standIn.Server.BaseURL + "/api/", "test", Guid.NewGuid());
            Assert.False(client.BearerToken.IsValid());

            await client.GetBearerToken(StandIn.User, StandIn.Password);
            Assert.True(client.BearerToken.IsValid());
            // Tokens from the server last 3600 seconds; this range leaves 100 seconds for the
            // round trip, and an expiry kept in local time would miss it wherever the offset isn't
            // zero.
            Assert.InRange(client.BearerToken.TokenExpiryTime, DateTime.UtcNow.AddSeconds(3500), DateTime.UtcNow.AddSeconds(3600));
            Assert.NotNull(client.BearerToken.refreshToken);

            // The Message from the 401 body must reach the exception unchanged.
            var e = await Assert.ThrowsAsync<WebAPIException>(() => client.GetBearerToken(StandIn.User, "wrong"));
            Assert.Equal("The user name or password is incorrect.", e.Message);
        }
    }
}

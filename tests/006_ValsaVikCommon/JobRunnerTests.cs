/*
 * Exercises AbstractJobRunner through CountingRunner, whose jobs throw until they have run more
 * times than FailTimes. The tests cover ordering and retries, and dropping a job after its retries
 * or at once when the error handler says not to repeat. They also cover saving and loading the
 * queue as XML with each job's status, and Clear. RunUntil starts the runner, polls a condition
 * and stops the runner, so each test's asserts read a queue that is no longer running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Xml;
using ValsaVik.Common.Helpers;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// A job that fails its first <see cref="FailTimes"/> runs; saved with its status as a child, the way
    /// the product's jobs save theirs.
    /// </summary>
    public class CountingJob : AbstractJob
    {
        public string Name { get; set; }
        public int FailTimes { get; set; }
        public bool Fatal { get; set; }
        /// <summary>
        /// Counted by ProcessJob on the runner's thread; the tests read it only after RunUntil has
        /// stopped the runner.
        /// </summary>
        public int Runs;

        public override XmlElement GetSettings()
        {
            // The base element is imported into this document because a node from another
            // XmlDocument cannot be appended directly.
            var element = new XmlDocument().CreateElement("CountingJob");
            element.AppendChild("Name", Name);
            element.AppendChild(element.OwnerDocument.ImportNode(base.GetSettings(), true));
            return element;
        }

        public override void ApplySettings(XmlElement xmlElement)
        {
            base.ApplySettings(xmlElement);
            Name = xmlElement.GetValue("Name");
        }
    }

    public class CountingRunner : AbstractJobRunner<CountingJob>
    {
        public readonly List<CountingJob> Done = new List<CountingJob>();
        public readonly List<CountingJob> Removed = new List<CountingJob>();

        /// <summary>
        /// The retry count is the only argument the tests vary.
        /// </summary>
        public CountingRunner(int retries) : base("test", 1, retries, TimeSpan.Zero, 5, 5)
        {
        }

        /// <summary>
        /// Expose the base class's protected pending and failed lists so tests can see where loaded
        /// jobs land.
        /// </summary>
        public List<CountingJob> Pending => pendingJobs;
        public List<CountingJob> PendingFailed => pendingFailedJobs;

        protected override void ProcessJob(CountingJob job)
        {
            // Runs counts every attempt: with FailTimes 2 the first two runs throw and the third
            // lands in Done.
            if (++job.Runs <= job.FailTimes)
                throw new InvalidOperationException("run " + job.Runs);
            lock (Done) Done.Add(job);
        }

        protected override void JobProcessingError(Exception ex, CountingJob job, out bool repeatJob)
        {
            // A Fatal job answers false, so the runner drops it after one failure instead of
            // retrying.
            repeatJob = !job.Fatal;
        }

        protected override void JobRemoved(CountingJob job)
        {
            lock (Removed) Removed.Add(job);
        }

        /// <summary>Runs the queue until the condition holds (at most 10 s), then stops it.</summary>
        public void RunUntil(Func<bool> condition)
        {
            Start();
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(10))
                Thread.Sleep(20);
            Thread.Sleep(100);
            Stop();
        }
    }

    public class JobRunnerTests
    {
        [Fact]
        public void QueuedJobsRunAndAFailedJobIsRetriedUntilItSucceeds()
        {
            var runner = new CountingRunner(retries: 3);
            var flaky = new CountingJob { Name = "flaky", FailTimes = 2 };
            var plain = new CountingJob { Name = "plain" };
            runner.AddJob(flaky);
            runner.AddJob(plain);

            runner.RunUntil(() => runner.Done.Count == 2);

            // plain finishes before flaky, whose two failures are both counted in
            // ProcessingFailedCount before the third run succeeds.
            Assert.Equal(new[] { "plain", "flaky" }, runner.Done.Select(j => j.Name));
            Assert.Equal(3, flaky.Runs);
            Assert.Equal(2, flaky.JobStatus.ProcessingFailedCount);
            Assert.Equal(1, plain.Runs);
        }

        [Fact]
        public void AFailingJobIsDroppedAfterItsRetriesOrAtOnceWhenTheErrorSaysNoRepeat()
        {
            var runner = new CountingRunner(retries: 2);
            var hopeless = new CountingJob { Name = "hopeless", FailTimes = int.MaxValue };
            var fatal = new CountingJob { Name = "fatal", FailTimes = int.MaxValue, Fatal = true };
            var failed = new List<CountingJob>();
            runner.JobFailed += j => { lock (failed) failed.Add(j); };
            runner.AddJob(hopeless);
            runner.AddJob(fatal);

            runner.RunUntil(() => runner.Removed.Count == 2);

            // One run and two retries, then the job leaves the queue for good.
            Assert.Equal(3, hopeless.Runs);
            Assert.Equal(1, fatal.Runs);
            // Only the job dropped at once through repeatJob false raises JobFailed, though both
            // reach JobRemoved.
            Assert.Equal(new[] { "fatal" }, failed.Select(j => j.Name));
            Assert.Empty(runner.Done);
        }

        [Fact]
        public void SavedJobsLoadBackWithTheirStatusAndFailedOnesWaitForRetry()
        {
            var runner = new CountingRunner(retries: 3);
            var failedAt = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            runner.AddJob(new CountingJob { Name = "a" });
            var retry = new CountingJob { Name = "b" };
            runner.AddJob(retry);
            // Marking b as failed after adding it is what sends it to the failed list on load.
            retry.JobStatus.ProcessingFailed = true;
            retry.JobStatus.ProcessingFailedCount = 2;
            retry.JobStatus.LastProcessing = failedAt;

            var saved = runner.GetSettings();
            // An extra Signature element in the saved document must not stop ApplySettings from
            // loading the jobs.
            saved.DocumentElement.AppendChild(saved.CreateElement("Signature"));
            var loaded = new CountingRunner(retries: 3);
            loaded.ApplySettings(saved.OuterXml);

            Assert.Equal("a", Assert.Single(loaded.Pending).Name);
            var b = Assert.Single(loaded.PendingFailed);
            Assert.Equal("b", b.Name);
            Assert.Equal(2, b.JobStatus.ProcessingFailedCount);
            Assert.Equal(failedAt, b.JobStatus.LastProcessing);
        }

        /// <summary>
        /// The queue tabs' Clear: pending and failed jobs leave through JobRemoved.
        /// </summary>
        [Fact]
        public void ClearDropsPendingAndFailedJobs()
        {
            var runner = new CountingRunner(retries: 3);
            var saved = new CountingRunner(retries: 3);
            saved.AddJob(new CountingJob { Name = "a" });
            var failed = new CountingJob { Name = "b" };
            saved.AddJob(failed);
            failed.JobStatus.ProcessingFailed = true;
            // The jobs are loaded from saved XML so that b sits in the failed list before Clear
            // runs.
            runner.ApplySettings(saved.GetSettings().OuterXml);

            runner.Clear();

            Assert.Empty(runner.Pending);
            Assert.Empty(runner.PendingFailed);
            // Sorted, because only which jobs were removed is checked, not their order.
            Assert.Equal(new[] { "a", "b" }, runner.Removed.Select(j => j.Name).OrderBy(n => n));
        }
    }
}

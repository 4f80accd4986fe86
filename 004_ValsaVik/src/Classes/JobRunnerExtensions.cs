using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ValsaVik.Common.Helpers;

namespace ValsaVik.Classes
{
    /// <summary>
    /// The queue tabs' "Clear Queue": AbstractJobRunner offers no public way to drop its jobs, so
    /// this reaches its job lists and removal hook by reflection.
    /// </summary>
    internal static class JobRunnerExtensions
    {
        /// <summary>
        /// Removes every pending and failed job; each goes through the runner's JobRemoved, as a
        /// finished job does, and PendingJobsChanged reports the empty queue. Jobs being processed
        /// finish as usual.
        /// </summary>
        public static void Clear<T>(this AbstractJobRunner<T> runner) where T : class, IJob
        {
            var type = typeof(AbstractJobRunner<T>);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            object syncRoot = type.GetField("syncRoot", flags).GetValue(runner);
            var pending = (List<T>)type.GetField("pendingJobs", flags).GetValue(runner);
            var failed = (List<T>)type.GetField("pendingFailedJobs", flags).GetValue(runner);

            List<T> jobs;
            lock (syncRoot)
            {
                jobs = pending.Concat(failed).ToList();
                pending.Clear();
                failed.Clear();
            }

            var removed = type.GetMethod("JobRemovedInternal", flags);
            foreach (var job in jobs)
                removed.Invoke(runner, new object[] { job });
            type.GetMethod("OnPendingJobsChanged", flags).Invoke(runner, null);
        }
    }
}

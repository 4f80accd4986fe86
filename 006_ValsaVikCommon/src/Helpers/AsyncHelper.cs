/*
 * Runs an async function to completion from synchronous code: StartNew runs it on a pool thread,
 * so its awaits do not resume on the caller's synchronization context. Unwrap yields the inner
 * task, and GetResult blocks and rethrows the first exception directly, not wrapped in an
 * AggregateException.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
namespace ValsaVik.Common.Helpers
{
    public static class AsyncHelper
    {
        private static readonly TaskFactory _myTaskFactory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            return _myTaskFactory
              .StartNew<Task<TResult>>(func)
              .Unwrap<TResult>()
              .GetAwaiter()
              .GetResult();
        }

        public static void RunSync(Func<Task> func)
        {
            _myTaskFactory
              .StartNew<Task>(func)
              .Unwrap()
              .GetAwaiter()
              .GetResult();
        }
    }
}

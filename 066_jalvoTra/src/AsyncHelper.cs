/*
 * Runs async delegates to completion from synchronous code, blocking the calling thread until the
 * task they return has finished.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public static class AsyncHelper
    {
        private static readonly TaskFactory _taskFactory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            // StartNew returns a task of a task; Unwrap gives the inner one, and GetResult
            // rethrows its exception directly instead of as an AggregateException.
            return _taskFactory.StartNew<Task<TResult>>(func).Unwrap().GetAwaiter().GetResult();

        }

        public static void RunSync(Func<Task> func)
        {
            _taskFactory.StartNew<Task>(func).Unwrap().GetAwaiter().GetResult();
        }
    }
}

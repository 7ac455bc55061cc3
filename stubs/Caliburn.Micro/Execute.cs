// Stand-in for Caliburn.Micro 3: runs work on the WPF application's dispatcher where there is one.
// Under Mono (no WPF) or in a WinForms program without a WPF Application it runs the work at once.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    internal static class Execute
    {
        private static bool noWpf;

        public static void OnUIThread(Action action)
        {
            var dispatcher = UIDispatcher();
            if (dispatcher == null)
                action();
            else
                Dispatch(dispatcher, action);
        }

        public static Task OnUIThreadAsync(Action action)
        {
            var dispatcher = UIDispatcher();
            if (dispatcher != null)
                return DispatchAsync(dispatcher, action);
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        /// <summary>The application's dispatcher when the caller is not on its thread, else null.</summary>
        private static object UIDispatcher()
        {
            if (noWpf)
                return null;
            try
            {
                return OtherThreadDispatcher();
            }
            catch (Exception e) when (e is System.IO.FileNotFoundException || e is TypeLoadException)
            {
                // WPF's assemblies are not there (Mono).
                noWpf = true;
                return null;
            }
        }

        // The methods below touch WPF types; they are kept apart so that their assemblies load
        // only when called.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object OtherThreadDispatcher()
        {
            var dispatcher = Application.Current?.Dispatcher;
            return dispatcher == null || dispatcher.CheckAccess() ? null : dispatcher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Dispatch(object dispatcher, Action action)
        {
            ((Dispatcher)dispatcher).Invoke(action);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Task DispatchAsync(object dispatcher, Action action)
        {
            return ((Dispatcher)dispatcher).InvokeAsync(action).Task;
        }
    }
}

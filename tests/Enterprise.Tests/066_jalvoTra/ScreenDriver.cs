using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// Drives a shell screen as a user would under Xvfb: the screens' awaits come back to the test
    /// thread (a context whose queue PumpUntil runs with the message loop; Mono's WinForms context
    /// would post to the thread that first made it), message boxes answered and recorded, the
    /// program's error window (frmErrorShow) closed with its text kept among the errors, and the
    /// designer's private controls. The test thread's own context comes back afterwards.
    /// </summary>
    public sealed class ScreenDriver : IDisposable
    {
        private readonly SynchronizationContext previous = SynchronizationContext.Current;
        private readonly Func<RadMessageBoxForm, DialogResult> answer;
        private readonly UiContext ui;
        private readonly System.Windows.Forms.Timer errorWindows = new System.Windows.Forms.Timer { Interval = 50 };
        private int errorWindowsShown;

        private sealed class UiContext : SynchronizationContext
        {
            private const int Timeout = 0x102; // WAIT_TIMEOUT
            private readonly System.Collections.Concurrent.ConcurrentQueue<(SendOrPostCallback, object)> queue = new System.Collections.Concurrent.ConcurrentQueue<(SendOrPostCallback, object)>();
            public UiContext(bool runWhileWaiting)
            {
                if (runWhileWaiting)
                    SetWaitNotificationRequired();
            }
            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;
            public void Run() { while (queue.TryDequeue(out var work)) work.Item1(work.Item2); }

            /// <summary>
            /// Where asked, a wait of the test thread that lasts over a second runs the work posted
            /// to it meanwhile: Mono's HttpWebRequest continues on its caller's context, so a
            /// synchronous SOAP call made here (the statistics screens) would otherwise wait out its
            /// timeout now and then. Shorter waits run nothing, as the program's UI thread doesn't.
            /// </summary>
            public override int Wait(IntPtr[] waitHandles, bool waitAll, int millisecondsTimeout)
            {
                var until = millisecondsTimeout < 0 ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(millisecondsTimeout);
                int result = WaitHelper(waitHandles, waitAll, millisecondsTimeout < 0 ? 1000 : Math.Min(millisecondsTimeout, 1000));
                while (result == Timeout && DateTime.Now < until)
                {
                    Run();
                    result = WaitHelper(waitHandles, waitAll, 10);
                }
                return result;
            }
        }

        /// <summary>The texts of the message boxes shown, in order.</summary>
        public List<string> Messages { get; } = new List<string>();

        private readonly List<Exception> errors = new List<Exception>();
        private bool errorsRead;

        /// <summary>
        /// Exceptions the screen left to the message loop, and the texts of the error windows it
        /// showed. A test that never reads them fails at its end with the error windows' texts.
        /// </summary>
        public List<Exception> Errors
        {
            get
            {
                errorsRead = true;
                return errors;
            }
        }

        private void Error(object sender, ThreadExceptionEventArgs e) => errors.Add(e.Exception);

        /// <param name="synchronousCalls">The screen makes synchronous SOAP calls on the test thread (see UiContext.Wait).</param>
        public ScreenDriver(ShellFixture shell, Func<RadMessageBoxForm, DialogResult> answer = null, bool synchronousCalls = false)
        {
            ui = new UiContext(synchronousCalls);
            if (Helper.loginResult?.UserLogin == null)
            {
                // The user signs in when the main window is made, as in the program.
                Helper.Username = "anna";
                Helper.Password = "secret";
                shell.MainWindow();
            }
            this.answer = answer ?? (box => box.ButtonsConfiguration == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK);
            SynchronizationContext.SetSynchronizationContext(ui);
            // The box is made again on this thread when another test's thread made it.
            if (RadMessageBox.Instance.IsHandleCreated && RadMessageBox.Instance.InvokeRequired) RadMessageBox.Instance.Dispose();
            RadMessageBox.Instance.VisibleChanged += Answer;
            Application.ThreadException += Error;
            // The error window is modal: the timer ticks in its message loop.
            errorWindows.Tick += (s, e) => Application.OpenForms.OfType<frmErrorShow>().Where(f => f.Visible).ToList().ForEach(f =>
            {
                errors.Add(new Exception(Control<RadTextBox>(f, "txtShortError").Text));
                errorWindowsShown++;
                f.DialogResult = DialogResult.Cancel;
            });
            errorWindows.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            // The box is one form shown again for each message: each showing is answered.
            var box = RadMessageBox.Instance;
            if (!box.Visible) return;
            Messages.Add(box.MessageText);
            var result = answer(box);
            box.BeginInvoke(new Action(() => box.DialogResult = result));
        }

        /// <summary>Runs the message loop until the condition holds (or fails after 20 s, or at once when an error window shows first).</summary>
        public void PumpUntil(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(20);
            var shown = errorWindowsShown;
            while (!done())
            {
                if (errorWindowsShown > shown) throw new InvalidOperationException("The screen showed an error: " + string.Join(" | ", errors.Select(e => e.Message)));
                if (DateTime.Now > until) throw new TimeoutException("The screen did not finish; messages: " + string.Join(" | ", Messages) + "; errors: " + string.Join(" | ", errors));
                ui.Run();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Control<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Answers Mono's file dialog (the form it shows) with the entries, a folder or a file: the
        /// dialog goes to the entry's folder first, as a click in its folder view does (it takes a
        /// file only while its own folder exists, and a save dialog takes a typed folder for a
        /// file's name), then a file is typed and the Open/Save button pressed.
        /// </summary>
        public static void TypeInFileDialog(Form shown, params string[] entries)
        {
            var dialog = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic).GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shown);
            var name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            var view = typeof(FileDialog).GetField("mwfFileView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            var go = view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) });
            var press = typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance);
            shown.BeginInvoke((Action)(() =>
            {
                foreach (var entry in entries)
                {
                    var folder = Directory.Exists(entry) ? entry : Path.GetDirectoryName(entry);
                    if (Path.IsPathRooted(entry) && Directory.Exists(folder))
                        go.Invoke(view, new object[] { null, folder });
                    if (folder == entry)
                        continue;
                    name.Text = entry;
                    press.Invoke(dialog, new object[] { null, EventArgs.Empty });
                }
            }));
        }

        /// <summary>
        /// A timer that hands each file dialog shown from now on the entries (TypeInFileDialog), until
        /// it is disposed.
        /// </summary>
        public static System.Windows.Forms.Timer AnswerFileDialogs(params string[] entries)
        {
            var handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && f.GetType().Name == "DialogForm" && handled.Add(f)).ToList())
                {
                    TypeInFileDialog(form, entries);
                }
            };
            timer.Start();
            return timer;
        }

        public void Dispose()
        {
            errorWindows.Dispose();
            RadMessageBox.Instance.VisibleChanged -= Answer;
            Application.ThreadException -= Error;
            SynchronizationContext.SetSynchronizationContext(previous);
            if (errorWindowsShown > 0 && !errorsRead)
                throw new InvalidOperationException("The screen showed an error: " + string.Join(" | ", errors.Select(e => e.Message)));
        }
    }
}

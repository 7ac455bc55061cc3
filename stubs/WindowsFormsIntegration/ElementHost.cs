// Stands in for the framework's WindowsFormsIntegration under Mono (which ships neither it nor
// PresentationCore): a WinForms control that holds a WPF element and raises its Loaded. Loading
// this type needs nothing from PresentationCore/PresentationFramework; only the members whose
// signatures name WPF types (Child, EnableModelessKeyboardInterop) need them, and only when they
// are called.
using System.Windows.Forms;

namespace System.Windows.Forms.Integration
{
    /// <summary>
    /// A WinForms control that hosts a WPF element (Child). Under Mono there is no WPF to render
    /// it, so the control shows its own (empty) client area and keeps the element for whoever
    /// asks for it.
    /// </summary>
    public class ElementHost : Control
    {
        // Kept as object so that the type's layout names no WPF type.
        private object child;

        public ElementHost()
        {
        }

        /// <summary>The hosted WPF element; it is loaded once the host is made (after what is under way, as WPF's dispatcher does).</summary>
        public System.Windows.UIElement Child
        {
            get { return (System.Windows.UIElement)child; }
            set
            {
                child = value;
                if (IsHandleCreated)
                    BeginInvoke(new Action(LoadChild));
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (child != null)
                BeginInvoke(new Action(LoadChild));
        }

        private void LoadChild()
        {
            if (child is System.Windows.FrameworkElement element && !element.IsLoaded)
                element.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.FrameworkElement.LoadedEvent));
        }

        /// <summary>
        /// Lets a modeless WPF window get its keyboard input while a WinForms message loop runs.
        /// Mono has no WPF input pipeline to connect the window to, so there is nothing to hook.
        /// </summary>
        public static void EnableModelessKeyboardInterop(System.Windows.Window window)
        {
        }

        /// <summary>
        /// The framework's host first offers command keys to the WPF element; there is no WPF
        /// keyboard handling under Mono, so the keys go straight to the WinForms handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}

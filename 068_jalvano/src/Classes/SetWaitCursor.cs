/*
 * Shows the WPF wait cursor for the lifetime of a using block and restores the previous override
 * on Dispose, so nested uses unwind in order.
 */
using System;

namespace jalvano.Classes
{
    class SetWaitCursor : IDisposable
    {
        private System.Windows.Input.Cursor _saveCursor;

        public SetWaitCursor()
        {
            _saveCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        }

        public void Dispose()
        {
            System.Windows.Input.Mouse.OverrideCursor = _saveCursor;
        }
    }
}

// Stand-in for DevExpress's grid (DevExpress.XtraGrid): the event raised when a grid control creates a (detail) view.
using System;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);

    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view) { View = view; }
        public BaseView View { get; }
    }
}

using System;

namespace jalvoTra
{
    public partial class RadTableEdit
    {
        /// <summary>
        /// Whether the editor loads its program's data when it is first shown. A form that fills
        /// the grid itself (with its own query) turns it off; a program marked PressF5ToRefresh is
        /// loaded only when the user refreshes.
        /// </summary>
        public bool AutoRefreshOnLoad { get; set; } = true;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (AutoRefreshOnLoad && !DesignMode && program != null && program.PressF5ToRefresh != true)
                OnRefresh(ipoRefreshReason.ByProgram);
        }
    }
}

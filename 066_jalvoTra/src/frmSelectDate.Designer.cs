namespace jalvoTra
{
    partial class frmSelectDate
    {
        private Telerik.WinControls.UI.RadLabel lblText;
        private Telerik.WinControls.UI.RadButton rbtnOK;
        private Telerik.WinControls.UI.RadButton rbtnCancel;
        public Telerik.WinControls.UI.RadDateTimePicker rdtpDate;
    }
}

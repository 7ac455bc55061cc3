using System;
using System.Windows.Forms;

namespace zalmenix.OCH.View.Transport
{
    /// <summary>
    /// The number-porting changes panel hosted by frmOCHNPChange; onClose is called when the
    /// panel is closed, which closes the hosting form. (The OCH view it shows, for
    /// zalmenix.OCH.ViewModels' NPChangesViewModel, is not among the OCH views, so the panel only
    /// offers closing.)
    /// </summary>
    public class formsNPChanges : UserControl
    {
        private readonly Button closeButton = new Button();

        public Action onClose;

        public formsNPChanges()
        {
            closeButton.Text = "Close";
            closeButton.Dock = DockStyle.Bottom;
            closeButton.Click += (s, e) => onClose?.Invoke();
            Controls.Add(closeButton);
        }
    }
}

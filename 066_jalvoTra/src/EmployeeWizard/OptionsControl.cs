/*
 * Shows a two-choice radio group for the employee wizard. The caption and option labels come from
 * the constructor and are then translated. The manual option starts checked, and callers read
 * IsManual or subscribe to OnManualChecked.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra.EmployeeWizard
{
    public partial class OptionsControl : UserControl
    {
        public event Action<bool> OnManualChecked;

        public OptionsControl(string caption, string option1, string option2)
        {
            InitializeComponent();

            radGroupBox1.Text = caption;
            radioBtnExtension.Text = option1;
            radioBtnManual.Text = option2;
            TranslationsWinForm.FormTranslations.TranslateForm(Controls);

            // Checked after translation, so a blank caption ends as a single space.
            if (string.IsNullOrWhiteSpace(caption))
            {
                radGroupBox1.Text = " ";
            }
        }

        public bool IsManual => radioBtnManual.IsChecked;

        public bool IsNotManual
        {
            // Write-only: setting true checks the extension button.
            set => radioBtnExtension.IsChecked = value;
        }

        private void RadioBtnManual_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Fires on each toggle of the manual button, on or off, and passes its new state.
            OnManualChecked?.Invoke(radioBtnManual.IsChecked);
        }
    }
}

/*
 * Code-behind for the employee details panel, which wires keyboard behaviour onto a combo box and
 * translates the panel's grid. When the grid's data context changes, the view model is resolved
 * from the control's DataContext. The view registers itself as the view model's translation target
 * and translates straight away. The view model can then call back into TranslateNow to translate
 * again.
 */
using Employees.ViewModels;
using System.Windows.Controls;
using System.Windows;
using WpfControls.Layout;
using Translations.WPF;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Employees.Views
{
    /// <summary>
    /// Interaction logic for EmployeeDetailsPanelView.xaml
    /// </summary>
    public partial class EmployeeDetailsPanelView : UserControl, ITranslateView
    {
        EmployeeDetailsPanelViewModel viewModel = null;
        /// <summary>
        /// Cached lazily: once a non-null view model is found it is never re-read, while a null
        /// result is retried on the next access.
        /// </summary>
        public EmployeeDetailsPanelViewModel ViewModel => viewModel ?? (viewModel = this.DataContext as EmployeeDetailsPanelViewModel);
        public EmployeeDetailsPanelView()
        {
            InitializeComponent();
            EmployeeGrid.DataContextChanged += EmployeeGrid_DataContextChanged;

            // Open drop down list for the combo bx when typing
            DepartmentCombo.KeyDown += Combo_KeyDown;
        }

        void Combo_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Return, Tab or Escape opens a closed drop-down, so typing shows
            // matching entries while those keys keep their confirm, move and cancel roles.
            if (sender is RadComboBox combo && !combo.IsDropDownOpen && e.Key != Key.Return && e.Key != Key.Tab && e.Key != Key.Escape)
            {
                combo.IsDropDownOpen = true;
            }
        }

        private void EmployeeGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Registered before TranslateNow so the view model can trigger later translations.
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();                
            }
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(EmployeeGrid);
        }
    }
}

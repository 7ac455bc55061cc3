/*
 * Code-behind for the task group update dialog, which hooks the main grid's events in the
 * constructor. When the data context becomes a TaskGroupUpdateViewModel, the view hands itself to
 * that view model for translation and translates at once. Escape closes the dialog, and Enter or
 * Ctrl+S calls Ok, unless one of the five combo boxes has its dropdown open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using TaskSystem.ViewModels.Dialogs;
using Translations.WPF;
using WpfControls.Layout;

namespace TaskSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for TaskGroupUpdateView.xaml
    /// </summary>
    public partial class TaskGroupUpdateView : UserControl, ITranslateView
    {
        public TaskGroupUpdateView()
        {
            InitializeComponent();
            // All three handlers are attached to mainGrid, not to the user control itself.
            mainGrid.DataContextChanged += MainGrid_DataContextChanged;
            mainGrid.Loaded += MainGrid_Loaded;
            mainGrid.KeyDown += MainGrid_KeyDown;
        }

        private void MainGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // return if any combo is open to enable the use of the Enter key in those
            if (cmbEmployees.IsDropDownOpen || cmbGroups.IsDropDownOpen || cmbPriorities.IsDropDownOpen || cmbStatus.IsDropDownOpen || cmbCompanies.IsDropDownOpen)
                return;

            // Key presses are ignored until a TaskGroupUpdateViewModel is the data context.
            if (DataContext is not TaskGroupUpdateViewModel dc)
                return;
            if (e.Key == Key.Escape)
            {
                dc.TryClose(true);
            }
            else if (e.Key == Key.Enter || (e.Key == Key.S && e.KeyboardDevice.Modifiers == ModifierKeys.Control))
            {
                dc.Ok();
            }
        }

        private void MainGrid_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void MainGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is TaskGroupUpdateViewModel dc)
            {
                // The view model gets a reference to this view through ITranslateView, and the
                // first translation runs straight away.
                dc.TranslateView = this;
                dc.TranslateNow();
            }
        }

        public void TranslateNow()
        {
            // Translates the controls under mainGrid.
            WPFFormTranslations.Translate(mainGrid);
        }
    }
}

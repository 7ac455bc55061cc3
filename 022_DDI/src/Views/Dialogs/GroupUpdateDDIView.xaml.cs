/*
 * Code-behind for a group-update dialog. Whenever the main grid's data context becomes a
 * GroupUpdateDDIViewModel, the view registers itself as that view model's translator and asks it
 * to translate at once. TranslateNow then translates the labels inside the main grid.
 */
using DDI.ViewModels.Dialogs;
using System.Windows;
using WpfControls.Layout;

namespace DDI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for GroupUpdateDDIView.xaml
    /// </summary>
    public partial class GroupUpdateDDIView : System.Windows.Controls.UserControl, ITranslateView
    {
        public GroupUpdateDDIView()
        {
            InitializeComponent();

            mainGrid.DataContextChanged += MainGrid_DataContextChanged;
        }

        private void MainGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = this.DataContext as GroupUpdateDDIViewModel;
            if (vm != null)
            {
                vm.TranslateView = this;
                vm.TranslateNow();
            }
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(this.mainGrid);
        }
    }
}

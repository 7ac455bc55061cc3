/*
 * Code-behind for the task list details view. When DetailsGrid's DataContext changes, the view
 * registers itself as the view model's TranslateView, and TranslateNow translates DetailsGrid. The
 * view model is read lazily from DataContext and then cached.
 */
using System.Windows;
using System.Windows.Controls;
using TaskSystem.ViewModels;
using WpfControls.Layout;

namespace TaskSystem.Views
{
    /// <summary>
    /// Interaction logic for TaskListDetailsView.xaml
    /// </summary>
    public partial class TaskListDetailsView : UserControl, ITranslateView
    {
        /// <summary>
        /// Cached after the first read that finds a TaskListDetailsViewModel; later DataContext
        /// changes do not replace it.
        /// </summary>
        TaskListDetailsViewModel viewModel;

        public TaskListDetailsView()
        {
            InitializeComponent();
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
            }
        }


        public TaskListDetailsViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = (this.DataContext as TaskListDetailsViewModel);
                }

                return viewModel;
            }
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(this.DetailsGrid);
        }
    }
}

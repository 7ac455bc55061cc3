using RunPrograms.ViewModels;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace RunPrograms.Views
{
    /// <summary>
    /// Interaction logic for RunProgramsListView.xaml
    /// </summary>
    public partial class RunProgramsListView : UserControl
    {
        private RunProgramsListViewModel viewModel = null;
        public RunProgramsListView()
        {
            DataContextChanged += RunProgramListView_DataContextChanged;
            InitializeComponent();
        }
        private void RunProgramListView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = this.DataContext as RunProgramsListViewModel; //Required to recatch view model each time I move away from this view and then back to it, else newly chnaged data is lost
        }
        /// <summary>
        /// Columns are generated from the item properties, so hiding one must be done per column as
        /// it is created.
        /// </summary>
        private void mobilesGrid_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var propertyDescriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            // The match is on the display name, so renaming the property or giving it a different
            // display name would make the column show again.
            if (propertyDescriptor.DisplayName == "Locations") //We do not interest ourselves in displaying mobile locations on this view
            {
                e.Column.IsVisible = false;
            }
        }
    }
}

/*
 * Grid view for release webhooks, built on the shared grid base control. After passing its XAML
 * controls to the base class, it keeps the view model's selected webhooks in step with the grid
 * and handles grid deletes itself. Every deleted webhook is flagged Deleted and the grid's own
 * removal is cancelled. A webhook with Id 0, never stored, is also taken out of the view model's
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ReleaseNotesWPF.Presentations;
using ReleaseNotesWPF.ViewModels;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI.ColorPickers;
using Telerik.Windows.Persistence;
using WpfControls;
using WpfControls.Communication;
using WpfControls.Layout;
using System.Windows.Threading;
using static WpfControls.WPFGridCommonControl;
using static WpfControls.WPFGridCommonControl;


namespace ReleaseNotesWPF.Views
{
    /// <summary>
    /// Interaction logic for ReleaseWebhookListView.xaml
    /// </summary>
    public partial class ReleaseWebhookListView : WPFGridCommonControl
    {
        private ReleaseWebhookListViewModel viewModel;

        public ReleaseWebhookListView()
        {
            InitializeComponent();
            // These controls are assigned to the base class before InitializeGrid is called.
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }

        public ReleaseWebhookListViewModel ViewModel
        {
            get
            {
                // The DataContext is cached as the view model at the first non-null read, and
                // later DataContext changes are not picked up.
                if (viewModel == null)
                {
                    viewModel = this.DataContext as ReleaseWebhookListViewModel;
                }
                return viewModel;
            }
        }


        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }
            List<ReleaseWebhook> items = new List<ReleaseWebhook>();
            foreach (var item in listGrid.SelectedItems)
            {
                ReleaseWebhook clicked = item as ReleaseWebhook;
                if (clicked == null)
                {
                    continue;
                }
                items.Add(clicked);
            }
            ViewModel.SelectedReleaseWebhooks = items;
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // ToList takes a snapshot, so removing webhooks from ReleaseWebhooks inside the loop
            // does not change the sequence being walked.
            e.Items.Cast<ReleaseWebhook>().ToList<ReleaseWebhook>().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0)
                {
                    // als het record nog nieuw is, dan mag hij uit de observable collectie
                    ViewModel.ReleaseWebhooks.Remove(m);
                }
                // A change notification is raised for each item, including ones just removed from
                // the collection.
                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });
            ((CancelRoutedEventArgs)e).Cancel = true;  // cancel physical delete
        }
    }
}

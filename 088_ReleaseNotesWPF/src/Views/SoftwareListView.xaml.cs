/*
 * Software list grid, built on the shared grid base control. It wires its XAML controls into the
 * base class and copies the grid's current selection of Software rows into the view model after
 * each selection change. It replaces physical deletes with a state flag: each deleted entry
 * becomes Deleted, and an entry with Id 0 is also removed from the view model's Softwares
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
    /// Interaction logic for SoftwareListView.xaml
    /// </summary>
    public partial class SoftwareListView : WPFGridCommonControl
    {
        private SoftwareListViewModel viewModel;

        public SoftwareListView()
        {
            InitializeComponent();
            // These are set before InitializeGrid is called, so the base class already holds these
            // controls by then.
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }

        public SoftwareListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // The view model is cached on the first read that finds a
                    // SoftwareListViewModel; until then, each read retries the cast.
                    viewModel = this.DataContext as SoftwareListViewModel;
                }
                return viewModel;
            }
        }


        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            // Selection changes made before the DataContext is set are ignored; the first change
            // after it is set fills the list.
            if (ViewModel == null)
            {
                return;
            }
            List<Software> items = new List<Software>();
            foreach (var item in listGrid.SelectedItems)
            {
                Software clicked = item as Software;
                if (clicked == null)
                {
                    continue;
                }
                items.Add(clicked);
            }
            ViewModel.SelectedSoftwares = items;
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<Software>().ToList<Software>().ForEach(m =>
            {
                // For example, an entry with Id 5 stays in Softwares flagged Deleted, while an
                // entry with Id 0 is removed.
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0)
                {
                    // als het record nog nieuw is, dan mag hij uit de observable collectie
                    ViewModel.Softwares.Remove(m);
                }
                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });
            ((CancelRoutedEventArgs)e).Cancel = true;  // cancel physical delete
        }
    }
}

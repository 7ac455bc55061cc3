/*
 * Grid view for release notes, built on the shared grid base control. It hands its named XAML
 * controls to the base class, mirrors the grid's selection into the view model, and turns grid
 * deletes into a soft delete. A deleted row keeps its place and is marked Deleted, unless it was
 * never saved; in that case it is dropped from the view model's collection.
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
    /// Interaction logic for ReleaseNoteListView.xaml
    /// </summary>
    public partial class ReleaseNoteListView : WPFGridCommonControl
    {
        private ReleaseNoteListViewModel viewModel;

        public ReleaseNoteListView()
        {
            InitializeComponent();
            // The base-class properties are filled in before InitializeGrid is called.
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }

        public ReleaseNoteListViewModel ViewModel
        {
            get
            {
                // The view model is taken from DataContext once that is non-null, and then cached,
                // so a later DataContext change does not replace it.
                if (viewModel == null)
                {
                    viewModel = this.DataContext as ReleaseNoteListViewModel;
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
            // A fresh list is built on every change and assigned whole. Selected items that are
            // not a ReleaseNote are skipped, and with no selection the view model gets an empty
            // list.
            List<ReleaseNote> items = new List<ReleaseNote>();
            foreach (var item in listGrid.SelectedItems)
            {
                ReleaseNote clicked = item as ReleaseNote;
                if (clicked == null)
                {
                    continue;
                }
                items.Add(clicked);
            }
            ViewModel.SelectedReleaseNotes = items;
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // ToList takes a snapshot, so removing notes from ReleaseNotes inside the loop does
            // not change the sequence being walked.
            e.Items.Cast<ReleaseNote>().ToList<ReleaseNote>().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0)
                {
                    // als het record nog nieuw is, dan mag hij uit de observable collectie
                    ViewModel.ReleaseNotes.Remove(m);
                }
                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });
            ((CancelRoutedEventArgs)e).Cancel = true;  // cancel physical delete
        }
    }
}

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SpeedDialsWPF.Presentations;
using SpeedDialsWPF.ViewModels.Dialogs;
using SIPExtensionSystem.Contracts.DTOs;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Input;
using System.Windows.Threading;

namespace SpeedDialsWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SpeedDialPhoneBookExtensionBatchAddListView.xaml
    /// </summary>
    public partial class SpeedDialPhoneBookExtensionBatchAddListView : UserControl, WpfControls.Layout.ITranslateView
    {
        private SpeedDialPhoneBookExtensionBatchAddListViewModel viewModel;

        public SpeedDialPhoneBookExtensionBatchAddListView()
        {
            InitializeComponent();
            // Translation setup waits for the data context, because until then there is no view
            // model to register with.
            Grid.DataContextChanged += Grid_DataContextChanged;
            GridSip.Focus();
        }

        private void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This does nothing until the DataContext holds the expected view model type.
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(Grid);
        }

        public SpeedDialPhoneBookExtensionBatchAddListViewModel ViewModel
        {
            get
            {
                // The first successful cast is cached. A later DataContext change to a different
                // view model is not picked up, although the lookup keeps retrying while it is
                // null.
                if (viewModel == null)
                {
                    viewModel = this.DataContext as SpeedDialPhoneBookExtensionBatchAddListViewModel;
                }

                return viewModel;
            }
        }

        private void GridSip_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // A fresh list replaces the previous selection on every change, so deselected rows
            // drop out. Items of any other type are skipped, and an empty selection assigns an
            // empty list.
            List<SIPExtensionSimpleDTO> list = new List<SIPExtensionSimpleDTO>();
            foreach (var item in GridSip.SelectedItems)
            {
                if (item as SIPExtensionSimpleDTO == null)
                {
                    continue;
                }

                list.Add(item as SIPExtensionSimpleDTO);
            }

            ViewModel.SelectedSIPExtensions = list;
        }

        private void GridBook_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // Same pattern as the SIP grid: the view model always receives a new list of just the
            // selected phone books.
            List<SpeedDialPhoneBook> list = new List<SpeedDialPhoneBook>();
            foreach (var item in GridBook.SelectedItems)
            {
                if (item as SpeedDialPhoneBook == null)
                {
                    continue;
                }

                list.Add(item as SpeedDialPhoneBook);
            }

            ViewModel.SelectedSpeedDialPhoneBooks = list;
        }

        /// <summary>
        /// Keeps only the Name and Extension columns and sizes them automatically.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // Any column whose UniqueName is neither of these two is cancelled and never added to
            // the grid.
            if (e.Column.UniqueName != "Name" && e.Column.UniqueName != "Extension")
            {
                e.Cancel = true;
            }
            else
            {
                e.Column.Width = GridViewLength.Auto;
            }
        }
    }
}

/*
 * Detail view for a release note, with a Telerik rich text box and a grid panel. On each
 * DataContext change it registers itself as the view model's translator. It saves and restores
 * gridMain's layout through the Telerik PersistenceManager, holding back a layout that arrives
 * before gridMain has loaded, and it blocks the rich text box's save command.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ReleaseNotesWPF.ViewModels;
using Telerik.Windows.Controls.RichTextBoxUI.ColorPickers;
using Telerik.Windows.Controls.RichTextBoxUI;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.RichTextBoxCommands;
using WpfControls.Layout;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Persistence;

namespace ReleaseNotesWPF.Views
{
    /// <summary>
    /// Interaction logic for ReleaseNoteView.xaml
    /// </summary>
    public partial class ReleaseNoteView : UserControl, ITranslateView, ISupportLayout
    {
        /// <summary>
        /// Layout waiting to be applied when gridMain loads. A second SetLayout before loading
        /// replaces the first, and a null one clears it.
        /// </summary>
        Stream layout = null;
        ReleaseNoteViewModel viewModel;
        public ReleaseNoteView()
        {
            InitializeComponent();

            gridMain.DataContextChanged += GridMain_DataContextChanged;
            gridMain.Loaded += GridMain_Loaded;
        }

        public ReleaseNoteViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as ReleaseNoteViewModel;
                }
                return viewModel;
            }
        }

        /// <summary>
        /// Only a right-click on a TextBlock selects its row; a right-click on any other element
        /// leaves the selection unchanged.
        /// </summary>
        private void ListGrid_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement fe = e.OriginalSource as FrameworkElement;
            if (fe is TextBlock)
            {
                GridViewRow row = fe.ParentOfType<GridViewRow>();
                if (row != null)
                {
                    row.IsSelected = true;
                }
            }
        }

        private void GridMain_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }
            // Nothing happens while DataContext is not a ReleaseNoteViewModel. The next change
            // tries again, since the getter caches only a non-null result.
            ViewModel.TranslateView = this as ITranslateView;
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(gridMain);
        }


        private void GridMain_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.layout != null)
            {
                var pending = this.layout;
                // Clearing the field first means the pending stream is applied at most once, even
                // if gridMain raises Loaded again.
                this.layout = null;
                SetLayout(pending);
            }
        }

        public Stream GetLayout()
        {
            PersistenceManager persistence_manager = new PersistenceManager();
            return persistence_manager.Save(gridMain);
        }

        /// <summary>
        /// A layout arriving before gridMain is loaded is stored in the field and applied once
        /// gridMain has loaded. A null stream is ignored.
        /// </summary>
        public void SetLayout(Stream layoutStream)
        {
            if (!this.gridMain.IsLoaded)
            {
                this.layout = layoutStream;
                return;
            }

            if (layoutStream != null)
            {
                // The stream is rewound so the whole stored layout is read, even if it was written
                // or read before.
                layoutStream.Position = 0;
                PersistenceManager persistence_manager = new PersistenceManager();
                persistence_manager.Load(this.gridMain, layoutStream);
            }
        }

        private void radRichTextBox_CommandExecuting(object sender, CommandExecutingEventArgs e)
        {
            if (e.Command == null)
            {
                return;
            }
            Type commandType = e.Command.GetType();
            // The type must match exactly, so a subclass of SaveCommand is not cancelled.
            if (commandType == typeof(SaveCommand))
            {
                e.Cancel = true;
            }
        }

    }
}

/*
 * Grid view for the token list, built on WPFGridCommonControl. The constructor hands the token
 * grid and its context menu to the base class and defines the row menu. Menu clicks are routed by
 * item Id to the view model's regenerate and revoke methods. When the view model's SearchText
 * changes, the search is applied to the grid. Expired tokens are drawn in red. A right-click
 * selects the clicked row.
 */
using Events;
using IdentityService.DTO;
using PersonalAccessTokens.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using WpfControls;
using WpfControls.Layout;
using Authentication;
using System.ComponentModel;
using System.Windows.Media;

namespace PersonalAccessTokens.Views
{
    public partial class PersonalAccessTokenView : WPFGridCommonControl
    {
        #region Members

        /// <summary>
        /// Set whenever DataContext changes, and stays null until the DataContext is a
        /// PersonalAccessTokenViewModel.
        /// </summary>
        private PersonalAccessTokenViewModel viewModel = null;

        #endregion

        #region Constructor

        public PersonalAccessTokenView() : base()
        {
            // Must run first: tokensGrid and TokenContextMenu do not exist until the XAML is
            // loaded, and the next lines hand them to the base class.
            InitializeComponent();

            // Set private member for base class
            base.GridView = tokensGrid;

            base.ContextMenus = TokenContextMenu;

            InitializeRowContextMenuItems();

            this.DataContextChanged += PersonalAccessTokenView_DataContextChanged;
        }

        /// <summary>
        /// Builds the row menu. Each Id must match a case in TokenContextMenu_ItemClick, and Text
        /// is what the user sees.
        /// </summary>
        public override void InitializeRowContextMenuItems()
        {
            ObservableCollection<ContextMenuItem> rowContextMenuItems = new ObservableCollection<ContextMenuItem>();

            ContextMenuItem ctxItemRegenerateToken = new WpfControls.Layout.ContextMenuItem();
            ctxItemRegenerateToken.Text = "Regenerate token";
            ctxItemRegenerateToken.Id = "Regenerate";
            rowContextMenuItems.Add(ctxItemRegenerateToken);

            ContextMenuItem ctxItemRevokeToken = new WpfControls.Layout.ContextMenuItem();
            ctxItemRevokeToken.Text = "Revoke token";
            ctxItemRevokeToken.Id = "Revoke";
            rowContextMenuItems.Add(ctxItemRevokeToken);

            RowContextMenuItems = rowContextMenuItems;
        }

        /// <summary>
        /// Uses the header menu when a column header was clicked, and the row menu otherwise.
        /// </summary>
        private void TokenContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Check if header was clicked
            if (ClickedHeader != null)
            {
                TokenContextMenu.ItemsSource = HeaderContextMenuItems;
                TokenContextMenu.Visibility = System.Windows.Visibility.Visible;
                return;
            }

            TokenContextMenu.ItemsSource = RowContextMenuItems;
            TokenContextMenu.Visibility = System.Windows.Visibility.Visible;
        }

        private void TokenContextMenu_ItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // The clicked RadMenuItem's DataContext is the ContextMenuItem it was generated from,
            // so its Id identifies the action.
            ContextMenuItem item = (((e as RoutedEventArgs).OriginalSource as RadMenuItem).DataContext as ContextMenuItem);

            // Any Id other than the two row actions, such as a header menu item, falls through to
            // default and does nothing here.
            switch (item.Id)
            {
                case "Regenerate":
                    // Both actions act on the view model's SelectedToken.
                    viewModel.RegenerateToken();
                    break;

                case "Revoke":
                    viewModel.RevokeToken();
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region Methods

        private void PersonalAccessTokenView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //Hooking up the PropertyChange event to ListViewModel from base class
            viewModel = DataContext as PersonalAccessTokenViewModel;

            // A handler is attached each time a PersonalAccessTokenViewModel becomes the
            // DataContext.
            if (viewModel != null)
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Only SearchText is acted on; all other property changes are ignored.
            if (e.PropertyName == "SearchText")
            {
                // An empty or blank search clears the current search (ApplySearchByText does so).
                ApplySearchByText(viewModel.SearchText);
            }
        }

        #endregion

        #region ColumnChooser Methods

        private void txtFilter_ValueChanged(object sender, RadRoutedEventArgs e)
        {
            // Reassigns the base class Filter predicate so the column chooser list is filtered
            // again with the new text.
            columnList.Items.Filter = new Predicate<object>(Filter);
        }

        #endregion

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }

        public void tokensGrid_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            GridViewRow myRow = e.Row as GridViewRow;

            if (myRow != null)
            {
                // Attaches the right-click handler so the row is selected before the context menu
                // acts on it.
                myRow.MouseRightButtonUp += new MouseButtonEventHandler(row_MouseRightButtonUp);

                var item = (myRow.Item as PersonalAccessTokenDTO);

                // Both branches set a color, so a row never keeps the red of an earlier item; an
                // expired token shows red, any other token black.
                if (item.Expired)
                {
                    myRow.Foreground = new SolidColorBrush(Colors.Red);
                } 
                else
                {
                    myRow.Foreground = new SolidColorBrush(Colors.Black);
                }
            }
        }

        private void row_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Type t = sender.GetType();

            // Checks the exact type by full name, so a subclass of GridViewRow would not be
            // selected.
            if (t.FullName == "Telerik.Windows.Controls.GridView.GridViewRow")
            {
                (sender as GridViewRow).IsSelected = true;
            }
        }
    }
}

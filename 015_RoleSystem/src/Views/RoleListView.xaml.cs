using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using RoleSystem.ViewModels;
using RoleSystem.Models;
using WpfControls.Layout;
using Translations.WPF;

namespace RoleSystem.Views
{
   /// <summary>
   /// Interaction logic for RoleListView.xaml
   /// </summary>
   public partial class RoleListView : UserControl, ITranslateView
   {
      // USED in XAML (changing at this must be done both here and in XAML)
      CollectionViewSource rolesViewSource = null;
      RoleListViewModel viewModel = null;
      /// <summary>
      /// Initialization
      /// </summary>
      public RoleListView()
      {        
         InitializeComponent();
         Loaded += RoleListView_Loaded;
         DataContextChanged += (o, e) => SetViewModel();
         // The key must match the CollectionViewSource key in the XAML resources, and the cast
         // fails if that resource is of another type.
         rolesViewSource = (CollectionViewSource)Resources["roles"];
         if (rolesViewSource != null)
         {
            // Subscribed once here. Every View.Refresh() runs OnRolesFilter again for each role.
            rolesViewSource.Filter += OnRolesFilter;
         }
      }
      /// <summary>
      /// View model "loaded" is accessible here!
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void RoleListView_Loaded(object sender, RoutedEventArgs e)
      {
         if (ViewModel != null)
         {
            ViewModel.TranslateView = this;
            ViewModel.TranslateNow(); // Translate the form
         }
         else TranslateNow(); // Translate the form
      }
      /// <summary>
      /// Clear the filter
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void FilterClearClick(object sender, RoutedEventArgs e)
      {
         // The text box binds RolesFilterText with UpdateSourceTrigger=PropertyChanged, so
         // clearing it also clears the view model value and triggers a refresh.
         FilterTextBox.Text = "";
      }
      /// <summary>
      /// Apply filtering 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnRolesFilter(object sender, FilterEventArgs e)
      {
         // Items that are not a RoleModel are always rejected. Roles without ownership are hidden
         // before any text check when HideItemsWithoutOwnership is set.
         if (!(e.Item is RoleModel role) || (ViewModel != null && ViewModel.HideItemsWithoutOwnership && !role.Ownership))
         {
            e.Accepted = false;
         }
         else
         {
            // Text filter

            string filter = ViewModel != null ? ViewModel.RolesFilterText : FilterTextBox.Text;

            if (String.IsNullOrEmpty(filter))
            {
               e.Accepted = true;
            }
            else
            {
               // Case-insensitive substring match on name or description, where a null field
               // counts as no match. E.g. "adm" accepts a role named "Administrator".
               e.Accepted = (role != null
                  && ViewModel != null
                  && ((role.Name?.ToLower().Contains(filter.ToLower()) ?? false) || (role.Description?.ToLower().Contains(filter.ToLower()) ?? false)));
            }

            // Function filter

            if (e.Accepted && role != null && ViewModel?.RolesFilterFunction != null)
            {
               // The function filter only narrows roles the text filter accepted. A role passes if
               // any of its functions has the selected function's ID.
               e.Accepted = role.Functions.Select(f => f.ID).Any(i => i == ViewModel.RolesFilterFunction.ID);
            }
         }
      }
      /// <summary>
      /// Return the view model
      /// </summary>
      protected RoleListViewModel ViewModel
      {
         get
         {
            // Reads DataContext directly when no DataContextChanged has set the field yet.
            if (viewModel == null) SetViewModel();
            return viewModel;
         }
      }
      /// <summary>
      /// Set the view model
      /// </summary>
      private void SetViewModel()
      {
         viewModel = DataContext as RoleListViewModel;
         if (viewModel != null)
         {
            // Subscribe to property chanched event
            viewModel.PropertyChanged += AvailableRolesPropertyChanged;
            viewModel.ScrollSelectedIntoView += ScrollSelectedIntoView;
         }
      }
      /// <summary>
      /// Scroll item into view if selected
      /// </summary>
      private void ScrollSelectedIntoView()
      {
         object item = ItemList.SelectedItem;
         if (item != null)
         {
            ItemList.ScrollIntoView(item);
         }
      }
      /// <summary>
      /// Property changed in available roles filter view model (function changed)
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void AvailableRolesPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == "RolesFilterFunction")
         {
            if (ViewModel?.RolesFilterFunction != null)
            {
               // Selection is cleared only when a function is chosen, not when the function filter
               // is reset to null.
               ItemList.SelectedItem = null;
            }
            // The filter reads its conditions only while filtering, so each change needs a refresh
            // to take effect.
            rolesViewSource.View.Refresh();
         }
         else if (e.PropertyName == "RolesFilterText")
         {
            rolesViewSource.View.Refresh();
         }
      }
      /// <summary>
      /// Translate the form
      /// </summary>
      public void TranslateNow()
      {
         WPFFormTranslations.Translate(PageGrid); // Translate the form
      }
   }
}

/*
 * Sales appointment calendar view that builds a context menu for the selected appointment from the
 * view model's permissions and dispatches menu clicks to view model actions. Opening the menu
 * stores the selected appointment in a field that later menu actions pass on, so they target the
 * appointment selected at that moment. The grid layout can be saved and restored; a layout
 * supplied before the grid has loaded is held and applied on load. Changing the visible date range
 * reloads data.
 */
using System;
using System.Collections.ObjectModel;
using Leads.ViewModels;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Persistence;
using Translations;
using Translations.WPF;
using WpfControls.Layout;
using Leads.Presentation;
using Telerik.Windows.Controls.ScheduleView;

namespace Leads.Views
{
    /// <summary>
    /// Interaction logic for SaleAppointmentView.xaml
    /// </summary>
    public partial class SaleAppointmentView : UserControl, ITranslateView, ISupportLayout
    {
        /// <summary>
        /// Rebuilt on every menu opening and bound as the menu's items source once it has opened.
        /// </summary>
        ObservableCollection<ContextMenuItem> contextMenuItems = new ObservableCollection<ContextMenuItem>();
        /// <summary>
        /// Layout stream waiting for the grid to load; null when none is pending.
        /// </summary>
        Stream layout;
        /// <summary>
        /// Appointment selected when the menu last opened; null if that selection was not a
        /// CustomAppointment.
        /// </summary>
        CustomAppointment selectedAppointment;

        public SaleAppointmentView()
        {
            InitializeComponent();

            GridView.DataContextChanged += Grid_DataContextChanged;
            GridView.Loaded += GridView_Loaded;
            AppointmentContextMenu.Opened += AppointmentContextMenu_Opened;
            AppointmentContextMenu.Opening += AppointmentContextMenu_Opening;
            AppointmentContextMenu.ItemClick += AppointmentContextMenu_ItemClick;
        }

        private void InitializeRowContextMenuItems()
        {
            // Cleared first so repeated openings do not stack duplicates. The order is Open Lead,
            // then Reschedule, Cancel and Sync only when the view model allows them, then Open
            // Maps; with only CanReschedule true, the menu is Open Lead, Reschedule Appointment,
            // Open Maps.
            this.contextMenuItems.Clear();

            var openLead = new ContextMenuItem
            {
                Id = "OpenLead",
                OriginalText = "Open Lead".GetTranslation()
            };

            var rescheduleMenu = new ContextMenuItem
            {
                Id = "Reschedule",
                OriginalText = "Reschedule Appointment".GetTranslation()
            };

            var cancelMenu = new ContextMenuItem
            {
                Id = "Cancel",
                OriginalText = "Cancel Appointment".GetTranslation()
            };

            var openMaps = new ContextMenuItem
            {
                Id = "OpenMaps",
                OriginalText = "Open Maps".GetTranslation()
            };

            this.contextMenuItems.Add(openLead);
            if (ViewModel.CanReschedule)
            {
                this.contextMenuItems.Add(rescheduleMenu);
            }

            if (ViewModel.CanCancel)
            {
                this.contextMenuItems.Add(cancelMenu);
            }

            if (ViewModel.CanSync)
            {
                var syncMenu = new ContextMenuItem
                {
                    Id = "SyncAppointment",
                    OriginalText = "Sync Calendar Appointment".GetTranslation()
                };

                this.contextMenuItems.Add(syncMenu);
            }

            this.contextMenuItems.Add(openMaps);

        }

        private void AppointmentContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            // The menu is suppressed unless it was opened on a schedule view that has a selected
            // appointment.
            var scheduleView = AppointmentContextMenu.UIElement as RadScheduleView;
            if (scheduleView == null)
            {
                e.Handled = true;
                return;
            }

            if (scheduleView.SelectedAppointment == null)
            {
                e.Handled = true;
                return;
            }

            // The items are rebuilt here, before Opened assigns them, so permissions are read
            // afresh for each opening.
            InitializeRowContextMenuItems();

            selectedAppointment = scheduleView.SelectedAppointment as CustomAppointment;

        }

        private void AppointmentContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            AppointmentContextMenu.ItemsSource = this.contextMenuItems;
            AppointmentContextMenu.Visibility = Visibility.Visible;
        }

        private void AppointmentContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The ids match those created in InitializeRowContextMenuItems; an unknown id does
            // nothing.
            var item = ((e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem);

            switch (item.Id)
            {
                case "OpenLead":
                    OpenLead();
                    break;
                case "OpenMaps":
                    OpenMaps();
                    break;
                case "Reschedule":
                    OpenReschedule();
                    break;
                case "Cancel":
                    OpenCancel();
                    break;
                case "SyncAppointment":
                    SyncAppointment();
                    break;
            }
        }

        #region Properties

        public SaleAppointmentViewModel ViewModel
        {
            // Not cached: each access casts the current DataContext, so it follows data context
            // changes and is null until one of this type is set.
            get { return this.DataContext as SaleAppointmentViewModel; }
        }

        #endregion

        public virtual void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // Lets the view model request layouts and translations from this view.
                this.ViewModel.LayoutView = this as ISupportLayout;
                this.ViewModel.TranslateView = this as ITranslateView;
            }
        }

        private void GridView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.layout != null)
            {
                // The pending field is cleared before applying so the stored layout is applied
                // only once.
                var pending = this.layout;
                this.layout = null;
                SetLayout(pending);
            }
        }

        public virtual System.IO.Stream GetLayout()
        {
            // Serializes the current grid state into a new stream that SetLayout can later
            // restore.
            PersistenceManager persistenceManager = new PersistenceManager();
            return persistenceManager.Save(this.GridView);
        }

        /// <summary>
        /// Before the grid is loaded the stream is kept and applied when the grid has loaded; once
        /// loaded it is rewound to the start before being read.
        /// </summary>
        public virtual void SetLayout(System.IO.Stream layoutStream)
        {
            // Before loading, a null stream discards any pending layout; after loading, a null
            // stream is ignored.
            if (!this.GridView.IsLoaded)
            {
                this.layout = layoutStream;
            }
            else if (layoutStream != null)
            {
                layoutStream.Position = 0;
                PersistenceManager persistenceManager = new PersistenceManager();
                persistenceManager.Load(this.GridView, layoutStream);
            }
        }

        #region ITranslateView Members

        public void TranslateNow()
        {
            this.GridView.Translate();
        }

        #endregion

        /// <summary>
        /// This and the four methods below act on the appointment captured when the menu opened,
        /// not on whatever is selected now.
        /// </summary>
        public void SyncAppointment()
        {
            ViewModel.SyncAppointmnet(selectedAppointment);
        }
   
        public void OpenLead()
        {
            this.ViewModel.OpenLeadFromAppointment(this.selectedAppointment);
        }

        public void OpenMaps()
        {
            this.ViewModel.OpenMaps(this.selectedAppointment);
        }

        public void OpenReschedule()
        {
            this.ViewModel.OpenReschedule(this.selectedAppointment);
        }

        public void OpenCancel()
        {
            this.ViewModel.OpenCancelAppointment(this.selectedAppointment);
        }

        #region CALENDAR
              
        private void RadScheduleView_ShowDialog(object sender, ShowDialogEventArgs e)
        {
            // Cancels the schedule view's built-in appointment dialog and shows the view model's
            // own instead; other dialogs proceed as normal.
            if (e.DialogViewModel is AppointmentDialogViewModel)
            {
                e.Cancel = true;
                ViewModel.ShowAppointmentDialog();
            }
        }
        private async void RadScheduleView_VisibleRangeChanged(object sender, EventArgs e)
        {
            if (this.ViewModel == null) return;

            // Skips reloading when the range equals what the view model already holds, for example
            // when the event repeats for the same week.
            if (ViewModel.RangeStart == scheduleView.VisibleRange.Start
                && ViewModel.RangeEnd == this.scheduleView.VisibleRange.End)
            {
                return;
            }

            // The view model receives the new range before LoadData is awaited.
            ViewModel.RangeStart = scheduleView.VisibleRange.Start;
            ViewModel.RangeEnd = scheduleView.VisibleRange.End;

            await ViewModel.LoadData();
        }

        #endregion
    }
}

/*
 * Runs a modal dialog that lists work items and shows how many have finished, succeeded or failed
 * while they run. Show copies the items into an observable collection, and the ProgressItems
 * setter and collection handler subscribe this view model to each item's PropertyChanged. Each
 * item change re-raises the Progress, Succeeded and Failed notifications and recomputes the
 * percentage text and whether Retry is enabled. Ok, Cancel and Retry record a response before
 * closing, and Show then returns that response together with the final item list.
 */
using Caliburn.Micro;
using Mobiles.Dialogs;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Dialogs.Enums;
using Mobiles.Dialogs.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Mobiles.ViewModels.Dialogs
{
    public class ProgressListViewModel : Screen
    {
        private readonly IWindowManager _windowManager;
        private DialogResult _response;
        private ProgressListResult _data;
        private bool showRetry;
        private bool canRetry;
        private ObservableCollection<IProgressListItem> _progressItems = new ObservableCollection<IProgressListItem>();
        private string _imagePath = @"pack://application:,,,/Mobiles;component/Dialogs/Images/";
        private string _progressPercentText = "";

        public ProgressListViewModel(IWindowManager windowManager, bool showRetry = false)
        {
            _windowManager = windowManager;
            _data = new ProgressListResult();
            Title = "";
            // Goes through the setter, so a change notification is raised only when the argument
            // is true, since the field starts false.
            this.ShowRetry = showRetry;
            canRetry = false;
        }
        public Theme TelerikTheme => StyleManager.ApplicationTheme;

        public string Title { get; set; }
        public int Progress
        {
            get
            {
                // Counts every item in any state other than NotStarted or InProgress, so both
                // Succeeded and Failed items count as done.
                return ProgressItems.Where(i => i.State != ProgressState.NotStarted && i.State != ProgressState.InProgress).Count();
            }
        }
        public int Succeeded
        {
            get
            {
                return ProgressItems.Where(i => i.State == ProgressState.Succeeded).Count();
            }
        }
        public int Failed
        {
            get
            {
                return ProgressItems.Where(i => i.State == ProgressState.Failed).Count();
            }
        }

        /// <summary>
        /// use to show retry button if the showRetry constructor is set to true and Canretry is true
        /// </summary>
        public bool ShowRetry
        {
            get { return showRetry; }
            set
            {
                if (showRetry == value)
                    return;
                showRetry = value;
                NotifyOfPropertyChange(() => ShowRetry);
            }
        }

        /// <summary>
        /// use to set if retry is allowed canRetry = true (true = enabled)
        /// </summary>
        public bool CanRetry
        {
            get { return canRetry; }
            set
            {
                if (canRetry == value)
                    return;
                canRetry = value;
                NotifyOfPropertyChange(() => CanRetry);
            }
        }

        public string ProgressPercentText
        {
            get { return _progressPercentText; }
            private set
            {
                if (_progressPercentText == value) return;
                _progressPercentText = value;
                NotifyOfPropertyChange(() => ProgressPercentText);
            }
        }
        private void UpdateProgressPercentText()
        {
            var count = ProgressItems.Count();
            // Integer division truncates, so 2 finished out of 3 gives 200 / 3 = 66 and "66%". An
            // empty list yields "0%" instead of dividing by zero.
            var progressPercentText = count == 0 ? 0 : 100 * Progress / count;
            ProgressPercentText = $"{progressPercentText}%";
        }

        private void UpdateProgress()
        {
            UpdateProgressPercentText();
            var total = ProgressItems.Count();
            var inProg = ProgressItems.Where(x => x.State == ProgressState.InProgress).Count();
            var success = ProgressItems.Where(x => x.State == ProgressState.Succeeded).Count();
            // When every item succeeded, retry is disabled. This also holds for an empty list,
            // because 0 equals 0.
            if (total == success)
            {
                CanRetry = false;
            }
            else if (inProg == 0 && success != total)
            {
                CanRetry = true;
            }

        }
        public ObservableCollection<IProgressListItem> ProgressItems
        {
            get
            {
                return _progressItems;
            }
            set
            {
                // Returning early on the same instance stops the handlers from being attached a
                // second time.
                if (ReferenceEquals(_progressItems, value)) return;

                if (_progressItems != null)
                {
                    // Detaches from the old collection and its items so that they no longer update
                    // this view model.
                    _progressItems.CollectionChanged -= ProgressItemsCollectionChanged;
                    foreach (var item in _progressItems)
                    {
                        item.PropertyChanged -= ProgressListItemChanged;
                    }
                }

                if (value != null)
                {
                    _progressItems = value;
                }
                else
                {
                    // A null value becomes an empty collection, so the count properties never
                    // enumerate null.
                    _progressItems = new ObservableCollection<IProgressListItem>();
                }

                foreach (var item in _progressItems)
                {
                    item.PropertyChanged += ProgressListItemChanged;
                }
                _progressItems.CollectionChanged += ProgressItemsCollectionChanged;

                NotifyOfPropertyChange(() => ProgressItems);
            }

        }

        /// <summary>
        /// Keeps the item subscriptions in step with additions and removals. It does not recompute
        /// the counts itself; they refresh only when an item raises PropertyChanged.
        /// </summary>
        private void ProgressItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (IProgressListItem newItem in e.NewItems)
                {
                    newItem.PropertyChanged += ProgressListItemChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (IProgressListItem oldItem in e.OldItems)
                {
                    oldItem.PropertyChanged -= ProgressListItemChanged;
                }
            }
        }

        /// <summary>
        /// Runs on a change to any property of any item, whatever the property name.
        /// </summary>
        private void ProgressListItemChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => Progress);
            NotifyOfPropertyChange(() => Succeeded);
            NotifyOfPropertyChange(() => Failed);
            UpdateProgress();
        }

        public DialogResult<ProgressListResult> Show(IEnumerable<IProgressListItem> workItems, string title = null)
        {
            // Copies workItems into a new collection, so later changes to the source sequence are
            // not seen. The setter subscribes to each copied item.
            ProgressItems = new ObservableCollection<IProgressListItem>(workItems);
            // Computes the percentage and the retry state once before the window opens, because no
            // item event has fired yet.
            UpdateProgress();
            // Defaults to Cancel, so a window closed without Ok or Retry reports Cancel.
            _response = DialogResult.Cancel;
            // The window manager applies each property set on this dynamic object to the created
            // window.
            dynamic dialogSettings = new ExpandoObject();
            dialogSettings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            dialogSettings.ShowInTaskbar = true;
            dialogSettings.Title = title ?? Title;
            dialogSettings.WindowState = WindowState.Normal;
            dialogSettings.ResizeMode = ResizeMode.NoResize;
            dialogSettings.Icon = new BitmapImage(new System.Uri(_imagePath + "Phone_16x.png"));
            // Blocks until the dialog closes. Items change and the buttons set _response during
            // this call.
            _windowManager.ShowDialog(this, null, dialogSettings);
            // Reads ProgressItems after the dialog closes, rather than enumerating workItems a
            // second time.
            _data.Items = ProgressItems.ToList();
            return new DialogResult<ProgressListResult>(_response, _data);
        }

        public void Ok()
        {
            this._response = DialogResult.OK;
            // Caliburn.Micro's TryClose(true) closes the dialog with a true dialog result. The
            // caller reads the outcome from _response.
            TryClose(true);
        }

        public void Cancel()
        {
            this._response = DialogResult.Cancel;
            TryClose(false);
        }

        public void Retry()
        {
            this._response = DialogResult.Retry;
            // Closes the dialog the same way as Cancel, so the caller can tell the two apart only
            // by the recorded response. Caliburn.Micro uses CanRetry as the guard that enables
            // this action.
            TryClose(false);
        }
        public List<DialogButton> Buttons { get; set; }

    }
}

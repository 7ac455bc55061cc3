/*
 * Lets the user reorder template types one offer type at a time in a modal dialog, and returns the
 * full list with its SortBy values. Show loads the shared list, selects the first offer type and
 * fills the visible collection. It then blocks in the window manager until Ok or Cancel stores a
 * response. Changing the offer type goes through FilterTemplateType, which first writes the
 * current on-screen order back into SortBy and then shows the new offer type's items ordered by
 * SortBy. The visible collection holds the same objects as the full list, so renumbering changes
 * the items the caller passed in.
 */
using Caliburn.Micro;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using WpfControls;

namespace OfferSystem.ViewModels.Dialogs
{
    public class TemplateTypeSortViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private DialogResult<List<TemplateType>> response;

        private Theme telerikTheme = null;
        private string themeColor;

        /// <summary>
        /// Holds every template type given to Show; TemplateTypes is filled with a subset of these
        /// same objects.
        /// </summary>
        private List<TemplateType> allTemplateTypes = new List<TemplateType>();
        private ObservableCollection<TemplateType> templateTypes = new ObservableCollection<TemplateType>();

        private List<OfferType> offerTypes = new List<OfferType>();
        private OfferType selectedOfferType;

        public TemplateTypeSortViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }


        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;

                telerikTheme = value;
                // The label color is looked up from the theme's name as text.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value) return;

                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public ObservableCollection<TemplateType> TemplateTypes
        {
            get => templateTypes;
            set
            {
                if (templateTypes == value) return;
                templateTypes = value;
                NotifyOfPropertyChange(() => TemplateTypes);
            }
        }
        public List<OfferType> OfferTypes
        {
            get => offerTypes;
            set
            {
                if (offerTypes == value) return;
                offerTypes = value;
                NotifyOfPropertyChange(() => OfferTypes);
            }
        }
        public OfferType SelectedOfferType
        {
            get => selectedOfferType;
            set
            {
                if (selectedOfferType == value) return;
                selectedOfferType = value;
                NotifyOfPropertyChange(() => SelectedOfferType);
            }
        }


        public void Ok()
        {
            // ToList copies the list but not its items, so the caller gets the same TemplateType
            // objects whose SortBy this dialog changed.
            response = new DialogResult<List<TemplateType>>(System.Windows.Forms.DialogResult.OK, allTemplateTypes.ToList());
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel answers with an empty list rather than null.
            response = new DialogResult<List<TemplateType>>(System.Windows.Forms.DialogResult.Cancel, new List<TemplateType>());
            TryClose();
        }


        public DialogResult<List<TemplateType>> Show(List<TemplateType> templateTypes, List<OfferType> offerTypes, string title, Theme theme)
        {
            // Clears a result from an earlier call on this instance, so closing the window without
            // Ok or Cancel returns null.
            response = null;
            OfferTypes = offerTypes;
            allTemplateTypes = templateTypes;
            // This is null when offerTypes is empty. FilterTemplateType then returns at once and
            // TemplateTypes keeps its contents.
            SelectedOfferType = offerTypes.FirstOrDefault();
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            FilterTemplateType();

            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 600;
            settings.MinHeight = 600;

            // Blocks until the window closes; Ok and Cancel set response before they close it.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }

        public void FilterTemplateType()
        {
            if (SelectedOfferType == null) { return; }

            // This must run before TemplateTypes is replaced, because it saves the order of the
            // items still on screen, which belong to the previously selected offer type.
            SetTemplateTypeSort();

            var filteredTemplateTypes = allTemplateTypes.Where(x => x.OfferTypeId == SelectedOfferType.Id).ToList();

            // Ordering by SortBy brings back the order saved the last time this offer type's items
            // were shown.
            TemplateTypes = new ObservableCollection<TemplateType>(filteredTemplateTypes.OrderBy(x => x.SortBy).ToList());
        }

        public void SetTemplateTypeSort()
        {
            int i = 1;
            // Numbers follow the collection's current order and start at 1. For example, items
            // held as C, A, B get SortBy 1, 2, 3.
            foreach (var item in TemplateTypes)
            {
                item.SortBy = i;
                i++;
            }
        }
    }
}

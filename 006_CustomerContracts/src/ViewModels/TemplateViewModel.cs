/*
 * Edits one communication area template: its zones, shown as a checkable and searchable list of
 * the country codes in ContractData, and its save on a SaveEvent. Each zone toggle or clear edits
 * Template.Zones in place, moves an Unchanged template to Modified and rebuilds CountryCodeItems
 * and ZoneTitle. The constructor subscribes to the event aggregator, so SaveEvent and
 * ThemeChangedEvent messages reach the Handle methods, and a successful save publishes
 * SaveDoneEvent. Template must be set before InitializeView or any zone method runs, and the zone
 * list stays empty while ContractData is null.
 */
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Layout;
using CustomerContracts.Model;
using CustomerContracts.PresentationTypes;
using CustomerContracts.Services;
using Events;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using CommunicationAreaTemplate = CustomerContracts.Model.CommunicationAreaTemplate;
using static Translations.Translation;
using System.Windows.Controls;
using WpfControls.Converters;

namespace CustomerContracts.ViewModels
{
    public class TemplateViewModel : Screen, IHandle<SaveEvent>, IHandle<ThemeChangedEvent>
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IConfiguration configuration;
        private readonly ITemplateService templateService;
        private readonly IDialogHandler dialogHandler;
        private bool showBusyIndicator = false;
        /// <summary>
        /// Holds the Telerik theme for binding. It is set only from Handle(ThemeChangedEvent).
        /// </summary>
        private Theme telerikTheme = null;

        private CommunicationAreaTemplate template;
        private ContractDataDTO contractData;

        /// <summary>
        /// This initial title stays until UpdateSelectedZones writes the translated title with the
        /// zone count.
        /// </summary>
        private string zoneTitle = "Zoner";
        /// <summary>
        /// Backing list for CountryCodeItems. It is replaced rather than edited, so each rebuild
        /// raises a property notification.
        /// </summary>
        private List<CountryCodeListItem> toZoneCountries = new();

        public TemplateViewModel(IEventAggregator eventAggregator, IConfiguration configuration, ITemplateService templateService, IDialogHandler dialogHandler)
        {
            this.eventAggregator = eventAggregator;
            this.configuration = configuration;
            this.templateService = templateService;
            this.dialogHandler = dialogHandler;
            this.eventAggregator.Subscribe(this);
        }

        public bool ShowBusyIndicator 
        { 
            get => showBusyIndicator; 
            set
            { 
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public Theme TelerikTheme
        {
            get => telerikTheme;
            set
            { 
                if (telerikTheme == value) return;
                telerikTheme = value; 
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public ContractDataDTO ContractData 
        { 
            get => contractData;
            set 
            {
                if (contractData == value)
                { }
                else
                {
                    contractData = value;
                    NotifyOfPropertyChange(() => ContractData);
                }
            }
        }

        public CommunicationAreaTemplate Template
        {
            get => template;
            set
            {
                if (template == value)
                { }
                else
                {
                    template = value;
                    NotifyOfPropertyChange(() => Template);
                }
            }
        }

        public string ZoneTitle
        {
            get => zoneTitle;
            set
            {
                if (value == zoneTitle)
                { }
                else
                {
                    zoneTitle = value;
                    NotifyOfPropertyChange(() => ZoneTitle);
                }
            }
        }

        public List<CountryCodeListItem> CountryCodeItems
        {
            get => toZoneCountries;
            set
            {
                if (toZoneCountries == value)
                { }
                else
                {
                    toZoneCountries = value;
                    NotifyOfPropertyChange("CountryCodeItems");
                }
            }
        }

        public void InitializeView()
        {
            UpdateSelectedZones();
        }

        public void UpdateSelectedZones()
        {
            // Without contract data there are no country codes to list, so both the list and the
            // title are left as they are.
            if (contractData == null) return;
            CountryCodeItems = CheckZones(Template.Zones.Select(x => x.CountryCodeId).ToList());
            // For example, a template with three zones gets the translated word for Zones followed
            // by " (3)".
            ZoneTitle = $"{GetTranslation("Zones")} ({Template.Zones.Count})";
        }

        private List<CountryCodeListItem> CheckZones(List<int> currentZones, string filter = "")
        {
            // Matching runs on the lowercased join of Name, Iso3Code, Iso2Code and Code, so it can
            // span field boundaries. For example, Norway, NOR, NO and 47 give "norwaynorno47",
            // which the filter "rno" matches. An empty filter keeps every code.
            var countryCodes = contractData.CountryCodes
                .Where(x => (x.Name + x.Iso3Code + x.Iso2Code + x.Code.ToString()).ToLower().Contains(filter) || filter == "")
                .Select(c => new CountryCodeListItem(c, true))
                .ToList();
            // Check marks come from the template's current zones, so they survive a search that
            // narrows the list.
            countryCodes.ForEach(x =>
            {
                if (currentZones.Contains(x.Id))
                {
                    x.IsChecked = true;
                }
            });

            // Checked items come first, and each group is sorted by name.
            return countryCodes.OrderByDescending(x => x.IsChecked).ThenBy(x => x.Name).ToList();
        }

        public void ZoneCheckBox_Checked(CheckBox checkbox)
        {
            if (checkbox == null) return;
            // The checkbox's DataContext gives the row's country code. A checked box adds a zone,
            // and an unchecked box removes every zone with that id.
            var data = checkbox.DataContext as CountryCodeListItem;
            var isChecked = checkbox.IsChecked ?? false;
            if (isChecked)
            {
                Template.Zones.Add(new CommunicationAreaTemplateZoneDTO 
                { 
                    CountryCodeId = data.Id
                });
            }
            else
            {
                Template.Zones.RemoveAll(x => x.CountryCodeId == data.Id);
            }
            // Only Unchanged moves to Modified. Added stays Added so that SaveData still creates
            // the template.
            if (Template.ObjectState == ObjectState.Unchanged)
            {
                Template.ObjectState = ObjectState.Modified;
            }
            // The rebuild uses no filter, so search text typed earlier no longer narrows the list
            // after a toggle.
            UpdateSelectedZones();
        }

        /// <summary>
        /// Creates or updates according to ObjectState. On success the server copy's values are
        /// copied into the template, so the instance held by the list gets its Id and state too.
        /// </summary>
        public async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = new ResponseDTO<CommunicationAreaTemplate>();
                // Every state other than Added, including Deleted, is sent through UpdateTemplate.
                if (template.ObjectState == ObjectState.Added)
                {
                    response = await templateService.CreateTemplate(template);
                }
                else
                {
                    response = await templateService.UpdateTemplate(template);
                }

                if (!response.Success)
                {
                    var errors = new Dictionary<string, List<Error>>();
                    ShowBusyIndicator = false;
                    // Errors are keyed by the template's name for the dialog.
                    errors.Add(Template.Name, response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                    dialogHandler.ShowErrors(errors);
                    return false;
                }
                Template.FillBaseProperties(response.Data);
                Template.ObjectState = ObjectState.Unchanged;
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public void ZoneSearch_TextChanged(TextBox source, TextChangedEventArgs events)
        {
            // The text is lowercased to match the lowercased text that CheckZones compares
            // against.
            var searchString = source.Text.ToLower();
            var currentZones = Template.Zones.Select(x => x.CountryCodeId).ToList();
            CountryCodeItems = CheckZones(currentZones, searchString);
        }

        /// <summary>
        /// As with a single zone, an Unchanged template is marked Modified, but an Added one keeps
        /// Added so that it is still created.
        /// </summary>
        public void ClearZones(object source, System.EventArgs events)
        {
            // Empties the existing list in place, so the template keeps the same Zones list
            // object.
            Template.Zones.RemoveAll(x => true);
            if (Template.ObjectState == ObjectState.Unchanged)
            {
                Template.ObjectState = ObjectState.Modified;
            }
            UpdateSelectedZones();
        }

        public void Handle(ThemeChangedEvent message)
        {
            // Only events that name a theme act, and the theme itself is read from
            // StyleManager.ApplicationTheme rather than from the message.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                var theme = StyleManager.ApplicationTheme;
                if (theme != null && theme != TelerikTheme)
                {
                    TelerikTheme = theme;
                }
            }
        }

        public async void Handle(SaveEvent message)
        {
            // SaveDoneEvent, wrapping the original SaveEvent, is published only after a successful
            // save. A failed save has already shown its errors.
            bool updated = await SaveData();
            if (eventAggregator != null && updated)
            {
                await eventAggregator.PublishOnUIThreadAsync(new SaveDoneEvent(message));
            }
        }
    }
}

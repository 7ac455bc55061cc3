/*
 * Modal dialog view model for viewing or editing one white-label configuration. A caller passes
 * Show the record, a theme, a title, a map from operator id to companies and the operator list.
 * Show stores these, builds the OK and Cancel commands, and then blocks inside the window
 * manager's ShowDialog until the window closes. Ok and Cancel store a DialogResult before closing,
 * and Show returns that result to the caller. SetCompanies picks the company list again from the
 * cached map, using the record's current operator id.
 */
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using ErpService.Contracts.DTO;
using NumberCentral.Contracts.DTO;
using NumberCentral.Dialogs.DialogResults;
using NumberCentral.Interfaces;
using NumberCentral.Presentations;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;

namespace NumberCentral.ViewModels.Dialogs
{ 
    public class WLConfigDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;

        /// <summary>
        /// Set only by Ok and Cancel and not reset by Show, so a close by any other path returns
        /// whatever it held before, which is null on first use.
        /// </summary>
        private DialogResult<WLConfig> response;
        private bool showBusyIndicator;

        private WLConfig selectedWLConfig;
        private WLConfigListViewModel listViewModel;

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        private Theme telerikTheme = null;

        private string themeColor = WpfHelperMethods.GetLabelColor("");

        /// <summary>
        /// Default width; Show widens it to 186 for the dialog layout.
        /// </summary>
        private int gridColumnOneWidth = 130;

        private bool showButtons = false;

        private List<WLOperatorDTO> wlOperators = new List<WLOperatorDTO>();
        private Dictionary<int, List<CompanySimpleDTO>> allCompanies = new Dictionary<int, List<CompanySimpleDTO>>();
        private List<CompanySimpleDTO> companies = new List<CompanySimpleDTO> ();

        public WLConfigDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            // Registers this instance with the aggregator once, at construction.
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

        #region Public Properties

        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                if (showBusyIndicator == value)
                    return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public virtual Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }
            set
            {
                if (telerikTheme == value)
                    return;

                telerikTheme = value;

                // A null theme is stored without touching ThemeColor, so the previous label color
                // stays.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get { return themeColor; }
            set
            {
                if (themeColor == value)
                    return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public WLConfig SelectedWLConfig
        {
            get
            {
                return selectedWLConfig;
            }
            set
            {
                if (selectedWLConfig == value)
                    return;

                selectedWLConfig = value;

                NotifyOfPropertyChange(() => SelectedWLConfig);
            }
        }

        public WLConfigListViewModel ListViewModel
        {
            get
            {
                return listViewModel;
            }
            // Unlike the other setters, this one raises no change notification.
            set
            {
                if (listViewModel == value)
                    return;

                listViewModel = value;
            }
        }

        // Grid columns:
        public int GridColumnOneWidth
        {
            get { return gridColumnOneWidth; }
            set
            {
                if(value == gridColumnOneWidth) 
                    return;

                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        public bool ShowButtons
        {
            get { return showButtons; }
            set
            {
                if (value == showButtons) 
                    return;

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        public List<WLOperatorDTO> WLOperators
        {
            get
            {
                return wlOperators;
            }
            set
            {
                if(wlOperators == value) 
                    return;

                wlOperators = value;
                NotifyOfPropertyChange(() => WLOperators);

            }
        }

        public Dictionary<int, List<CompanySimpleDTO>> AllCompanies
        {
            get
            {
                return allCompanies;
            }
            set
            {
                if (value == allCompanies)
                    return;
                allCompanies = value;
                NotifyOfPropertyChange(() => AllCompanies);
            }
        }

        public List<CompanySimpleDTO> Companies
        {
            get
            {
                return companies;
            }
            set
            {
                if(companies == value) 
                    return;

                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }

        }

        public void Ok()
        {
            // Ok hands back the SelectedWLConfig instance itself, carrying any edits the bound
            // view made. TryClose(true) also gives the window a true dialog result.
            response = new DialogResult<WLConfig>(System.Windows.Forms.DialogResult.OK, SelectedWLConfig);
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel also returns the same instance, and any edits made through bindings are
            // already on it, so callers must check the result code before using the record.
            response = new DialogResult<WLConfig>(System.Windows.Forms.DialogResult.Cancel, SelectedWLConfig);
            TryClose();
        }

        public void DisposeView()
        {
            // Clears the backing field directly, bypassing the setter, so no notification is
            // raised and response is left unchanged.
            selectedWLConfig = null;
            TryClose();
        }

        public void TranslateNow()
        {
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }

        public SimpleDelegateCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
        }

        public SimpleDelegateCommand OkCommand
        {
            get
            {
                return okCommand;
            }
        }

        #endregion

        #region Public Methods

        public void SetCompanies()
        {
            // Throws if SelectedWLConfig is null. Example: with operator id 5 and a key 5 in the
            // map, that list is shown; with id 7 and no key 7, Companies becomes a new empty list
            // instead of keeping the old one.
            if (AllCompanies.ContainsKey(SelectedWLConfig.WLOperatorId))
            {
                Companies = AllCompanies[selectedWLConfig.WLOperatorId];
            }
            else
            {
                Companies = new List<CompanySimpleDTO>();
            }
        }

        #endregion

        public DialogResult<WLConfig> Show(WLConfig value, Theme telerikTheme, string title, Dictionary<int, List<CompanySimpleDTO>> allCompanies, List<WLOperatorDTO> wlOperators)
        {
            // Assigned to the field directly, so no SelectedWLConfig change notification fires
            // here.
            selectedWLConfig = value;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            AllCompanies = allCompanies;
            WLOperators = wlOperators;

            // Operator id 0, or an id missing from the map, leaves Companies as it was (empty on a
            // new instance), whereas SetCompanies would clear it.
            if (selectedWLConfig.WLOperatorId != 0 && allCompanies.ContainsKey(selectedWLConfig.WLOperatorId))
            {
                Companies = allCompanies[selectedWLConfig.WLOperatorId];
            }

            // The TelerikTheme setter derives ThemeColor from the theme, but the next line sets it
            // back to the empty-string color, so the color derived from the theme is not kept.
            TelerikTheme = telerikTheme;
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Window properties are passed as an ExpandoObject, and the window manager applies its
            // members by name to the window it creates.
            dynamic setting = new ExpandoObject();

            setting.WindowStyle = WindowStyle.ThreeDBorderWindow;
            setting.ShowInTaskbar = true;
            setting.Title = title;
            setting.WindowState = WindowState.Normal;
            setting.ResizeMode = ResizeMode.NoResize;
            setting.MinWidth = 300;
            setting.MaxWidth = 600;
            setting.MaxHeight = 750;

            // The commands are rebuilt on every Show call, with Escape bound to Cancel and Ctrl+S
            // to Ok. Their properties raise no change notification, so they must exist before
            // ShowDialog binds the view.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // ShowDialog blocks until the window closes, so by the time response is returned it
            // holds whatever Ok or Cancel wrote.
            windowManager.ShowDialog(this, null, setting);

            return response;
        }
    }
}

/*
 * Runs the internal-porting dialog for one mobile as a Caliburn.Micro screen. Show seeds the
 * selectable state from the support data and the current mobile, then opens the dialog modally
 * through the window manager. When it closes, Show copies the chosen values into one result object
 * and pairs it with the response set by Ok or Cancel. Changing SelectedCompanyId starts async
 * loads of the company's approved orders and its extension. A whitelabel operator change reloads
 * support data for that operator's main company and resets the company and subscription type.
 */
using Caliburn.Micro;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Presentation;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media.Imaging;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Mobiles.ViewModels.Dialogs
{
    public class InternalPortMobileViewModel : Screen
    {
        /// <summary>
        /// Anchored at both ends, so the whole ICC must consist of the digits 0-9 and nothing else.
        /// </summary>
        private static readonly Regex isNumbersRegex = new Regex(@"^[0-9]*$");
        private readonly IMobileService _mobileService;
        private readonly IPresentationDataConverter<Mobile> mobileConverter;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// The outcome Show returns. It holds Cancel unless Ok passes every check, so closing the
        /// window any other way reports Cancel.
        /// </summary>
        private DialogResult _response;

        public Telerik.Windows.Controls.Theme TelerikTheme
        {
            get
            {
                return Telerik.Windows.Controls.StyleManager.ApplicationTheme;
            }
        }

        /// <summary>
        /// Created once in the constructor and filled by Show only after the dialog has closed.
        /// </summary>
        private InternalPortMobileResult data;
        private DateTime? _selectedPortDate;
        private MobileSupportData supportData;
        private List<OrderDTO> companyOrders;
        private List<NetworkOperator> networkOperators;
        private NetworkOperator selectedNetworkOperator;
        private int selectedCompanyId;
        private int extension;
        /// <summary>
        /// The whitelabel operator id of the company passed to Show. WLOperatorSelectionChanged
        /// uses it to restore the selection when loading another operator's data fails.
        /// </summary>
        private int originalWLOpreatorID;
        private string icc;
        /// <summary>
        /// Each entry pairs a display name with the operator id and the id of that operator's main
        /// company.
        /// </summary>
        private List<KeyValuePair<string, (int operatorId, int mainCompanyId)>> wlOperators;
        private KeyValuePair<string, (int operatorId, int mainCompanyId)> selectedWLOperator;
        private int? _selectedOrder = null;
        private CompanyDTO selectedCompany = null;
        private bool canMoveWhitelabel = false;
        private bool showBusyIndicator = false;
        private Mobile currentMobile;
        private int selectedAbbType;
        /// <summary>
        /// Pack URI base for dialog images; Show appends the icon file name to it.
        /// </summary>
        private string _imagePath = "pack://application:,,,/Mobiles;component/Dialogs/Images/";


        public InternalPortMobileViewModel(IWindowManager windowManager, IMobileService mobileService, IPresentationDataConverter<Mobile> mobileConverter)
        {
            _windowManager = windowManager;
            _mobileService = mobileService;
            this.mobileConverter = mobileConverter;
            data = new InternalPortMobileResult();
            Title = Translations.Translation.GetTranslation("Internal Porting");
        }

        public string Title { get; set; }

        public Mobile CurrentMobile
        {
            get
            {
                return currentMobile;
            }
            set
            {
                currentMobile = value;
                NotifyOfPropertyChange(() => CurrentMobile);
            }
        }

        public int SelectedAbbType
        {
            get
            {
                return selectedAbbType;
            }
            set
            {
                selectedAbbType = value;
                NotifyOfPropertyChange(() => SelectedAbbType);
            }
        }

        public MobileSupportData SupportData
        {
            get
            {
                return supportData;
            }
            set
            {
                supportData = value;
                NotifyOfPropertyChange(() => SupportData);
            }
        }

        public List<OrderDTO> CompanyOrders
        {
            get
            {
                return companyOrders;
            }
            set
            {
                // Only Approved orders are kept, so the order list never shows other statuses. A
                // null value throws, because Where needs a source.
                companyOrders = value.Where(co => co.OrderStatus == Contracts.Enums.OrderStatus.Approved).ToList();
                NotifyOfPropertyChange(() => CompanyOrders);
            }
        }
        public int? SelectedOrder
        {
            get
            {
                return _selectedOrder;
            }
            set
            {
                if (_selectedOrder == value)
                    return;

                _selectedOrder = value;
                NotifyOfPropertyChange(() => SelectedOrder);
            }
        }
        public DateTime? SelectedPortDate
        {
            get
            {
                return _selectedPortDate;
            }
            set
            {
                if (_selectedPortDate == value)
                    return;

                _selectedPortDate = value;
                NotifyOfPropertyChange(() => SelectedPortDate);
            }
        }
        public List<NetworkOperator> NetworkOperators
        {
            get
            {
                return networkOperators;
            }
            set
            {
                networkOperators = value;
                NotifyOfPropertyChange(() => NetworkOperators);
            }
        }
        public NetworkOperator SelectedNetworkOperator
        {
            get
            {
                return selectedNetworkOperator;
            }
            set
            {
                // NetworkOperator is an enum, so this compares values and skips the notification
                // when the value is unchanged.
                if (selectedNetworkOperator == value)
                {
                    return;
                }
                selectedNetworkOperator = value;
                NotifyOfPropertyChange(() => SelectedNetworkOperator);
            }
        }

        public CompanyDTO SelectedCompany
        {
            get
            {
                return selectedCompany;
            }
            set
            {
                // Unlike the other setters, this one raises no change notification. It is only
                // assigned from WLOperatorSelectionChanged.
                if (selectedCompany == value) return;
                selectedCompany = value;
            }
        }

        public int SelectedCompanyId
        {
            get
            {
                return selectedCompanyId;
            }
            set
            {
                // The guard also stops the reloads below when the same id is set again, as happens
                // in the catch path of WLOperatorSelectionChanged.
                if (selectedCompanyId == value)
                    return;

                selectedCompanyId = value;
                // Both helpers are async void and do not block. The setter returns before the
                // orders or the extension arrive, and their own setters notify when the data
                // lands.
                SetCompanyOrders(selectedCompanyId);
                SetExtension(selectedCompanyId);
                NotifyOfPropertyChange(() => SelectedCompanyId);
            }
        }

        public List<KeyValuePair<string, (int operatorId, int mainCompanyId)>> WLOperators
        {
            get
            {
                return wlOperators;
            }
            set
            {
                wlOperators = value;
                NotifyOfPropertyChange(() => WLOperators);
            }
        }

        public KeyValuePair<string, (int operatorId, int mainCompanyId)> SelectedWLOperator
        {
            get
            {
                return selectedWLOperator;
            }
            set
            {
                selectedWLOperator = value;
                NotifyOfPropertyChange(() => SelectedWLOperator);
            }
        }

        public bool CanMoveWhitelabel
        {
            get
            {
                return canMoveWhitelabel;
            }
            set
            {
                canMoveWhitelabel = value;
                NotifyOfPropertyChange(() => CanMoveWhitelabel);
            }
        }

        public int Extension
        {
            get
            {
                return extension;
            }
            set
            {
                if (extension == value)
                    return;
                extension = value;
                NotifyOfPropertyChange(() => Extension);
            }
        }
        public string ICC
        {
            get
            {
                return icc;
            }
            set
            {
                if (icc == value)
                {
                    return;
                }
                icc = value;
                NotifyOfPropertyChange(() => ICC);
            }
        }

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

        public void Clear()
        {
            SelectedPortDate = null;
        }
        public void Ok()
        {
            // A missing order is allowed only after the user confirms. Answering No returns
            // without closing and runs none of the checks below.
            if (SelectedOrder == null)
            {
                var result = MessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to continue without an order?"),
                                             Title, MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            // Only the first failing check shows a message, and the dialog then stays open.
            if (!SelectedPortDate.HasValue)
            {
                MessageBox.Show(Translations.Translation.GetTranslation("You must choose a porting date!"), Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else if (SelectedPortDate.Value < DateTime.Now.Date)
            {
                MessageBox.Show(Translations.Translation.GetTranslation("The porting date is in the past."), Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else if (string.IsNullOrWhiteSpace(ICC) || ICC.Length != 20)
            {
                MessageBox.Show(Translations.Translation.GetTranslation("The ICC must consist of a minimum of 20 digits."), Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else if (!isNumbersRegex.IsMatch(ICC))
            {
                MessageBox.Show(Translations.Translation.GetTranslation("ICC may only contain numbers."), Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                _response = DialogResult.OK;
                // Passing true reports success to the window manager, and _response carries OK
                // back to Show.
                TryClose(true);
            }
        }
        public void Cancel()
        {
            _response = DialogResult.Cancel;
            TryClose(false);
        }

        private async void SetCompanyOrders(int companyId)
        {
            // The await happens off the caller's flow. The result goes through the CompanyOrders
            // setter, which filters it down to approved orders.
            CompanyOrders = await _mobileService.GetOrders(companyId);
        }

        private async void SetExtension(int companyId)
        {
            // Builds a new Mobile template for the company and whatever operator is selected at
            // call time, only to read its Extension.
            Mobile mobile = await mobileConverter.GetNewItem(companyId, SelectedNetworkOperator);
            Extension = mobile.Extension;
        }

        private void SetNetworkOperators()
        {
            // Offers every operator except the mobile's current one, since porting to the same
            // operator is excluded. currentMobile must already be set, which Show does first.
            NetworkOperators = Enum.GetValues(typeof(NetworkOperator))
                .Cast<NetworkOperator>()
                .Where(x => x != currentMobile.NetworkOperator)
                .ToList();
            // If exactly one operator remains, it is preselected. With two enum values, for
            // example, the one the mobile is not on gets selected automatically.
            if (NetworkOperators.Count == 1)
            {
                SelectedNetworkOperator = NetworkOperators.First();
            }

        }

        public DialogResult<InternalPortMobileResult> Show(MobileSupportData supportData, Mobile currentMobile, string title = null,
            List<KeyValuePair<string, (int operatorId, int mainCompanyId)>> wlOperators = null)
        {
            // The backing field is set directly so SetNetworkOperators can read it on the next
            // line.
            this.currentMobile = currentMobile;
            SetNetworkOperators();
            // Setting the id through the property also starts the order and extension loads for
            // this company.
            SelectedCompanyId = supportData.Company.Id;
            originalWLOpreatorID = supportData.Company.WLOperatorId;
            SelectedAbbType = currentMobile.AbbType;
            SetCompanyOrders(supportData.Company.Id);
            SetExtension(supportData.Company.Id);
            SupportData = supportData;
            if (wlOperators != null && wlOperators.Count > 0)
            {
                CanMoveWhitelabel = true;
                WLOperators = wlOperators;
                // If no entry matches the company's operator id, FirstOrDefault yields a default
                // pair with a null key and a (0, 0) value.
                SelectedWLOperator = wlOperators
                    .Where(x => x.Value.Item1 == supportData.Company.WLOperatorId)
                    .FirstOrDefault();
            }

            // Resets the response on every Show, so a previous Ok on this instance cannot leak
            // into this result.
            _response = DialogResult.Cancel;
            // Caliburn.Micro applies these dynamic settings as property values on the window it
            // creates.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title ?? Title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;

            // Blocks until the dialog closes. The copies below therefore capture the final
            // selections, including data from async loads that finished while it was open.
            var retVal = _windowManager.ShowDialog(this, null, settings);
            data.SelectedPortDate = _selectedPortDate;
            data.Order = _selectedOrder;
            data.NetworkOperator = selectedNetworkOperator;
            // The company may differ from the one passed in if a whitelabel operator change reset
            // SelectedCompanyId.
            data.Company = SelectedCompanyId;
            data.ICC = ICC;
            data.Extension = Extension;
            data.AbbType = SelectedAbbType;

            return new DialogResult<InternalPortMobileResult>(_response, data);
        }
        public async void WLOperatorSelectionChanged(Telerik.Windows.Controls.RadComboBox combobox, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Acts only when the chosen operator differs from the operator of the company
            // currently held in SupportData. Re-selecting that same operator does nothing.
            if (SelectedWLOperator.Value.operatorId != SupportData.Company.WLOperatorId)
            {
                try
                {
                    // Loads support data for the selected operator's main company. On success, the
                    // new company and subscriptions are used below.
                    SupportData = await _mobileService.GetMobileSupportData(SelectedWLOperator.Value.mainCompanyId);
                }
                catch (Exception)
                {
                    // On failure, SupportData keeps its previous value, and the selection reverts
                    // to the operator recorded in Show together with its main company.
                    SelectedWLOperator = wlOperators
                    .Where(wl => wl.Value.operatorId == originalWLOpreatorID)
                    .FirstOrDefault();
                    // Setting the company id here triggers the order and extension reloads. The
                    // repeat assignment after the catch then hits the equality guard and does
                    // nothing.
                    SelectedCompanyId = SelectedWLOperator.Value.mainCompanyId;
                }
                SelectedCompany = SupportData.Company;
                SelectedCompanyId = SelectedWLOperator.Value.mainCompanyId;
                // Takes the subscription type from the first whitelabel subscription of the loaded
                // or retained support data.
                SelectedAbbType = SupportData.WLSubscriptions.FirstOrDefault().AbbType;
            }
        }
    }
}

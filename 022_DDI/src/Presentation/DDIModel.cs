/*
 * Holds one DDI row for a data grid as a change-tracking view model. Each backed property setter
 * skips equal values, stores the new one and calls NotifyPropertyChanged. That method raises
 * PropertyChanged and moves ObjectState from Unchanged to Modified, and ObjectState in turn drives
 * the ObjectStateImage icon column. Display and ReadOnly attributes set which properties become
 * columns and in what order. Id-valued properties are paired with string properties that resolve
 * names from the Companies, Employees and CompanyLocations lists, which the caller fills;
 * CompanyLocation is the ID/Name pair the location lookup reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WpfControls.Layout;
using PortingService.Contracts.Enums;

namespace DDI.Presentation {
    /// <summary>
    /// Row model whose state starts as Unchanged, because objectState is initialised at its
    /// declaration. Filling a fresh instance through its setters therefore leaves it Modified
    /// unless ObjectState is set back to Unchanged afterwards. For example, setting Id to 5 raises
    /// Id, and the tracking step then sets ObjectState to Modified.
    /// </summary>
    public class DisplayDDI : INotifyPropertyChanged {
        /// <summary>
        /// Backing fields for the notifying properties; writing them directly from inside the class
        /// bypasses both PropertyChanged and state tracking.
        /// </summary>
        private int id;
        private string trunktype;
        private bool? isClosedExport;
        private string extension;
        private string number;
        private DateTime? startDate;
        private DateTime? closed;
        /// <summary>
        /// Single store shared by PortingStatusId (as int?) and PortingStatus (as the enum).
        /// </summary>
        private PortingStatus? portingStatus;
        private string portType;
        private DateTime? portDate;
        private DateTime? portDateWish;
        private bool? sysaZa;
        private bool? night;
        private string dDINumbers;
        private bool listedNumber;
        private int? listedCompany;
        private int? invoiceCompanyId;
        private string lastEditUser;
        private string userName;
        private string host;
        private string notes;
        private string unavailExtension;
        private bool? register;
        private bool? _isDefaultTrunk;
        private int? employeeId;
        /// <summary>
        /// These backing fields are public, so outside code can assign them without raising
        /// PropertyChanged or marking the row Modified; only the matching properties do both.
        /// </summary>
        public int company;
        public int? locationId;
        public int? departmentId;
        public string password;
        public int? port;
        public string overwriteExtension;
        public string showName;
        public string ringtoneURL;
        public string trunkType;
        public string ddiOverflow;
        public string cID;
        public string trunkname;
        public bool? _isHostValid;
        public string hostIP;
        public bool monitor;
        public bool? showHiddenNumber;
        public bool? dtmfInfo;
        public string pilotNumber;
        public int? limitInboundLines;
        public string e164Number;
        public DateTime? invoiceDate;
        public DateTime? costClosedDate;
        public DateTime? invoiceClosedDate;
        public DateTime? created;
        public string createdUser;
        public DateTime? lastEdit;

        /// <summary>
        /// Hidden from generated columns; setting it notifies both itself and ObjectStateImage, so
        /// the icon column refreshes when the state changes.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { 
            get { return this.objectState; }
            set {
                // Without this equality check, the tracking step's own assignment of Modified
                // would re-notify on every later edit.
                if (this.objectState == value)
                    return;
                this.objectState = value;
                // ObjectState is in NotifyPropertyChanged's exclusion list, so this call cannot
                // re-enter the tracking step and loop.
                NotifyPropertyChanged(nameof(ObjectState));
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage {
            // Maps the row state to an icon URI under the WpfControls assembly's Images folder.
            // For example, Added gives the base path followed by Added.png.
            get {
                string p = "pack://application:,,,/WpfControls;component/Images/";
                switch (this.ObjectState) {
                    case ObjectState.Modified: return p + "Modified.png";
                    case ObjectState.Added: return p + "Added.png";
                    case ObjectState.Deleted: return p + "Deleted.png";
                    // Unchanged, and any state without its own case, yields null, so no icon is
                    // shown.
                    default: return null;
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public int Id {
            get { return this.id; }
            set {
                // Equal values return early, so writing back an unchanged value neither raises
                // events nor marks the row Modified. The same pattern repeats in every setter
                // below.
                if (this.id == value)
                    return;
                this.id = value;
                this.NotifyPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// Kept separately from TrunkType, which has its own field trunkType; the two names differ
        /// only in case and setting one does not change the other.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string Trunktype {
            get { return this.trunktype; }
            set {
                if (this.trunktype == value)
                    return;
                this.trunktype = value;
                this.NotifyPropertyChanged(nameof(Trunktype));
            }
        }

        [Display(AutoGenerateField = false)]
        public bool? IsClosedExport {
            get { return this.isClosedExport; }
            set {
                if (this.isClosedExport == value)
                    return;
                this.isClosedExport = value;
                this.NotifyPropertyChanged(nameof(IsClosedExport));
            }
        }

        /// <summary>
        /// Integer view of the porting status used for binding; the casts convert between the enum
        /// and its underlying int, and null stays null both ways.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int? PortingStatusId {
            get { return (int?)this.portingStatus; }
            set {
                if ((int?)this.portingStatus == value)
                    return;
                this.portingStatus = (PortingStatus?)value;
                // Raises only PortingStatusId; PortingStatusTxt is recomputed the next time it is
                // read.
                this.NotifyPropertyChanged(nameof(PortingStatusId));
            }
        }

        [Display(Order = 2)]
        [ReadOnly(false)]
        [DisplayName("Extension")]
        public string Extension {
            get { return this.extension; }
            set {
                if (this.extension == value)
                    return;
                this.extension = value;
                this.NotifyPropertyChanged(nameof(Extension));
            }
        }

        [Display(Order = 3)]
        [ReadOnly(false)]
        [DisplayName("DDI")]
        public string Number {
            get { return this.number; }
            set {
                if (this.number == value)
                    return;
                this.number = value;
                this.NotifyPropertyChanged(nameof(Number));
            }
        }

        [Display(Order = 4)]
        [ReadOnly(false)]
        [DisplayName("StartDate")]
        public DateTime? StartDate {
            get { return this.startDate; }
            set {
                // Lifted comparison on DateTime?: two nulls count as equal, and DateTime equality
                // compares ticks only, so the same instant with a different Kind is treated as no
                // change.
                if (this.startDate == value)
                    return;
                this.startDate = value;
                this.NotifyPropertyChanged(nameof(StartDate));
            }
        }

        [Display(Order = 5)]
        [ReadOnly(false)]
        [DisplayName("Closed")]
        public DateTime? Closed {
            get { return this.closed; }
            set {
                if (this.closed == value)
                    return;
                this.closed = value;
                this.NotifyPropertyChanged(nameof(Closed));
            }
        }

        /// <summary>
        /// Hidden from generated columns; the grid shows PortingStatusTxt instead.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public PortingStatus? PortingStatus { 
            get { return this.portingStatus; }
            set {
                if (this.portingStatus == value)
                    return;
                this.portingStatus = value;
                this.NotifyPropertyChanged(nameof(PortingStatus));
                // The text column is derived from the same field, so it is notified alongside so
                // the displayed label follows the status.
                this.NotifyPropertyChanged(nameof(PortingStatusTxt));
            }
        }

        [Display(Order = 6)]
        [ReadOnly(true)]
        [DisplayName("PortingStatus")]
        public string PortingStatusTxt {
            // Builds the translation key from "Porting" plus the enum member's name, because
            // Nullable ToString returns the underlying value's ToString when a value is present.
            // No status gives null rather than a lookup.
            get { return this.portingStatus.HasValue ? Translation.GetTranslation("Porting" + this.portingStatus.ToString()) : null; }
            // Empty setter: any value written here is discarded; the text only changes through
            // PortingStatus.
            set { }
        }

        [Display(Order = 7)]
        [ReadOnly(true)]
        [DisplayName("PortType")]
        public string PortType {
            get { return this.portType; }
            set {
                if (this.portType == value)
                    return;
                this.portType = value;
                this.NotifyPropertyChanged(nameof(PortType));
            }
        }

        [Display(Order = 8)]
        [ReadOnly(false)]
        [DisplayName("PortDate")]
        public DateTime? PortDate {
            get { return this.portDate; }
            set {
                if (this.portDate == value)
                    return;
                this.portDate = value;
                this.NotifyPropertyChanged(nameof(PortDate));
            }
        }

        [Display(Order = 9)]
        [ReadOnly(false)]
        [DisplayName("PortDateWish")]
        public DateTime? PortDateWish {
            get { return this.portDateWish; }
            set {
                if (this.portDateWish == value)
                    return;
                this.portDateWish = value;
                this.NotifyPropertyChanged(nameof(PortDateWish));
            }
        }

        [Display(Order = 10)]
        [ReadOnly(false)]
        [DisplayName("SYSAZA")]
        public bool? SYSAZA {
            get { return this.sysaZa; }
            set {
                if (this.sysaZa == value)
                    return;
                this.sysaZa = value;
                this.NotifyPropertyChanged(nameof(SYSAZA));
            }
        }

        [Display(Order = 11)]
        [ReadOnly(false)]
        [DisplayName("Night")]
        public bool? Night {
            get { return this.night; }
            set {
                if (this.night == value)
                    return;
                this.night = value;
                this.NotifyPropertyChanged(nameof(Night));
            }
        }

        [Display(Order = 12)]
        [ReadOnly(false)]
        [DisplayName("DDINumbers")]
        public string DDINumbers {
            get { return this.dDINumbers; }
            set {
                if (this.dDINumbers == value)
                    return;
                this.dDINumbers = value;
                this.NotifyPropertyChanged(nameof(DDINumbers));
            }
        }

        [Display(Order = 13)]
        [ReadOnly(false)]
        [DisplayName("ListedNumber")]
        public bool ListedNumber {
            // Non-nullable, unlike most flags here, so an unset row shows false rather than an
            // empty value.
            get { return this.listedNumber; }
            set {
                if (this.listedNumber == value)
                    return;
                this.listedNumber = value;
                this.NotifyPropertyChanged(nameof(ListedNumber));
            }
        }

        /// <summary>
        /// Company id behind the ListedCompanyName column; changing it also notifies the name so
        /// the grid re-reads the lookup.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int? ListedCompany {
            get { return this.listedCompany; }
            set {
                if (this.listedCompany == value)
                    return;
                this.listedCompany = value;
                this.NotifyPropertyChanged(nameof(ListedCompany));
                this.NotifyPropertyChanged(nameof(ListedCompanyName));
            }
        }

        [ReadOnly(false)]
        [Display(Order = 14)]
        [DisplayName("ListedCompany")]
        public string ListedCompanyName {
            // Resolved on every read through GetCompanyName against Companies, so the result
            // depends on that list's contents at read time.
            get { return this.GetCompanyName(this.listedCompany); }
            // Discards assignments; the name changes only through ListedCompany.
            set { }
        }

        [Display(AutoGenerateField = false)]
        public int? InvoiceCompanyId {
            get { return this.invoiceCompanyId; }
            set {
                if (this.invoiceCompanyId == value)
                    return;
                this.invoiceCompanyId = value;
                this.NotifyPropertyChanged(nameof(InvoiceCompanyId));
                // Keeps InvoiceCompanyName in step, as ListedCompany does for its name.
                this.NotifyPropertyChanged(nameof(InvoiceCompanyName));
            }
        }

        [Display(Order = 15)]
        [ReadOnly(false)]
        [DisplayName("InvoiceCompanyName")]
        public string InvoiceCompanyName {
            // Same lookup as ListedCompanyName: an id with no matching company is shown as the
            // id's digits.
            get { return this.GetCompanyName(this.invoiceCompanyId); }
            set { }
        }

        [Display(Order = 16)]
        [ReadOnly(true)]
        [DisplayName("LastEditUser")]
        public string LastEditUser {
            get { return this.lastEditUser; }
            set {
                if (this.lastEditUser == value)
                    return;
                this.lastEditUser = value;
                this.NotifyPropertyChanged(nameof(LastEditUser));
            }
        }

        [Display(Order = 17)]
        [ReadOnly(false)]
        [DisplayName("UserName")]
        public string UserName { 
            get { return this.userName; }
            set {
                if (this.userName == value)
                    return;
                this.userName = value;
                this.NotifyPropertyChanged(nameof(UserName));
            }
        }

        [Display(Order = 18)]
        [ReadOnly(false)]
        [DisplayName("Host")]
        public string Host {
            get { return this.host; }
            set {
                if (this.host == value)
                    return;
                this.host = value;
                this.NotifyPropertyChanged(nameof(Host));
            }
        }

        [Display(Order = 19)]
        [ReadOnly(false)]
        [DisplayName("Notes")]
        public string Notes {
            get { return this.notes; }
            set {
                if (this.notes == value)
                    return;
                this.notes = value;
                this.NotifyPropertyChanged(nameof(Notes));
            }
        }

        [Display(Order = 20)]
        [ReadOnly(false)]
        [DisplayName("UnavailExtension")]
        public string UnavailExtension {
            get { return this.unavailExtension; }
            set {
                if (this.unavailExtension == value)
                    return;
                this.unavailExtension = value;
                this.NotifyPropertyChanged(nameof(UnavailExtension));
            }
        }

        [Display(Order = 21)]
        [ReadOnly(false)]
        [DisplayName("Register")]
        public bool? Register {
            get { return this.register; }
            set {
                if (this.register == value)
                    return;
                this.register = value;
                this.NotifyPropertyChanged(nameof(Register));
            }
        }

        [Display(Order = 22)]
        [ReadOnly(false)]
        [DisplayName("isDefaultTrunk")]
        public bool? isDefaultTrunk {
            // Named in lower camel case, as is isHostValid; binding uses these exact names.
            get { return this._isDefaultTrunk; }
            set {
                if (this._isDefaultTrunk == value)
                    return;
                this._isDefaultTrunk = value;
                this.NotifyPropertyChanged(nameof(isDefaultTrunk));
            }
        }

        [Display(AutoGenerateField = false)]
        public int? EmployeeId {
            get { return this.employeeId; }
            set {
                if (this.employeeId == value)
                    return;
                this.employeeId = value;
                this.NotifyPropertyChanged(nameof(EmployeeId));
                // EmployeeName is derived from this id, so it is notified together with it.
                this.NotifyPropertyChanged(nameof(EmployeeName));
            }
        }

        [Display(Order = 23)]
        [ReadOnly(false)]
        [DisplayName("Employee")]
        public string EmployeeName {
            get {
                // Unlike the company and location names, an id with no matching employee gives
                // null, not the id as text.
                return this.GetEmployeeName(this.employeeId);
            }
            set {
            }
        }

        /// <summary>
        /// Stored in the public field company, which is non-nullable, so the default is 0 rather
        /// than null.
        /// </summary>
        public int Company {
            get { return this.company; }
            set {
                if (this.company == value)
                    return;
                this.company = value;
                this.NotifyPropertyChanged(nameof(Company));
            }
        }

        [Display(AutoGenerateField = false)]
        public int? LocationId {  
            get { return this.locationId; }
            set {
                if (this.locationId == value)
                    return;
                this.locationId = value;
                // Raises only LocationId; LocationIdName is recomputed on its next read.
                this.NotifyPropertyChanged(nameof(LocationId));
            }
        }

        [ReadOnly(false)]
        [DisplayName("LocationId")]
        public string LocationIdName {
            // Falls back to the id as text when CompanyLocations has no entry with that ID.
            get { return this.GetLocationIdName(this.LocationId); }
            set {}
        }

        public int? DepartmentId {
            get { return this.departmentId; }
            set {
                if (this.departmentId == value)
                    return;
                this.departmentId = value;
                this.NotifyPropertyChanged(nameof(DepartmentId));
            }
        }

        public string Password {
            get { return this.password; }
            set {
                if (this.password == value)
                    return;
                this.password = value;
                this.NotifyPropertyChanged(nameof(Password));
            }
        }

        public int? Port {
            get { return this.port; }
            set {
                if (this.port == value)
                    return;
                this.port = value;
                this.NotifyPropertyChanged(nameof(Port));
            }
        }

        public string OverwriteExtension {
            get { return this.overwriteExtension; }
            set {
                if (this.overwriteExtension == value)
                    return;
                this.overwriteExtension = value;
                this.NotifyPropertyChanged(nameof(OverwriteExtension));
            }
        }

        public string ShowName {
            get { return this.showName; }
            set {
                if (this.showName == value)
                    return;
                this.showName = value;
                this.NotifyPropertyChanged(nameof(ShowName));
            }
        }

        public string RingtoneURL {
            get { return this.ringtoneURL; }
            set {
                if (this.ringtoneURL == value)
                    return;
                this.ringtoneURL = value;
                this.NotifyPropertyChanged(nameof(RingtoneURL));
            }
        }

        public string TrunkType {
            get { return this.trunkType; }
            set {
                if (this.trunkType == value)
                    return;
                this.trunkType = value;
                this.NotifyPropertyChanged(nameof(TrunkType));
            }
        }

        public string DdiOverflow {
            get { return this.ddiOverflow; }
            set {
                if (this.ddiOverflow == value)
                    return;
                this.ddiOverflow = value;
                this.NotifyPropertyChanged(nameof(DdiOverflow));
            }
        }

        public string CID {
            get { return this.cID; }
            set {
                if (this.cID == value)
                    return;
                this.cID = value;
                this.NotifyPropertyChanged(nameof(CID));
            }
        }

        public string Trunkname {
            get { return this.trunkname; }
            set {
                if (this.trunkname == value)
                    return;
                this.trunkname = value;
                this.NotifyPropertyChanged(nameof(Trunkname));
            }
        }

        public bool? isHostValid {
            // Nullable, so unset, valid and invalid are three distinct values.
            get { return this._isHostValid; }
            set {
                if (this._isHostValid == value)
                    return;
                this._isHostValid = value;
                this.NotifyPropertyChanged(nameof(isHostValid));
            }
        }

        public string HostIP {
            get { return this.hostIP; }
            set {
                if (this.hostIP == value)
                    return;
                this.hostIP = value;
                this.NotifyPropertyChanged(nameof(HostIP));
            }
        }

        /// <summary>
        /// Non-nullable flag like ListedNumber; its default is false.
        /// </summary>
        public bool Monitor {
            get { return this.monitor; }
            set {
                if (this.monitor == value)
                    return;
                this.monitor = value;
                this.NotifyPropertyChanged(nameof(Monitor));
            }
        }

        public bool? ShowHiddenNumber {
            get { return this.showHiddenNumber; }
            set {
                if (this.showHiddenNumber == value)
                    return;
                this.showHiddenNumber = value;
                this.NotifyPropertyChanged(nameof(ShowHiddenNumber));
            }
        }

        public bool? DtmfInfo {
            get { return this.dtmfInfo; }
            set {
                if (this.dtmfInfo == value)
                    return;
                this.dtmfInfo = value;
                this.NotifyPropertyChanged(nameof(DtmfInfo));
            }
        }

        public string PilotNumber {
            get { return this.pilotNumber; }
            set {
                if (this.pilotNumber == value)
                    return;
                this.pilotNumber = value;
                this.NotifyPropertyChanged(nameof(PilotNumber));
            }
        }

        public int? LimitInboundLines {
            get { return this.limitInboundLines; }
            set {
                if (this.limitInboundLines == value)
                    return;
                this.limitInboundLines = value;
                this.NotifyPropertyChanged(nameof(LimitInboundLines));
            }
        }

        public string E164Number {
            get { return this.e164Number; }
            set {
                if (this.e164Number == value)
                    return;
                this.e164Number = value;
                this.NotifyPropertyChanged(nameof(E164Number));
            }
        }

        public DateTime? InvoiceDate {
            get { return this.invoiceDate; }
            set {
                if (this.invoiceDate == value)
                    return;
                this.invoiceDate = value;
                this.NotifyPropertyChanged(nameof(InvoiceDate));
            }
        }

        public DateTime? CostClosedDate {
            get { return this.costClosedDate; }
            set {
                if (this.costClosedDate == value)
                    return;
                this.costClosedDate = value;
                this.NotifyPropertyChanged(nameof(CostClosedDate));
            }
        }

        public DateTime? InvoiceClosedDate {
            get { return this.invoiceClosedDate; }
            set {
                if (this.invoiceClosedDate == value)
                    return;
                this.invoiceClosedDate = value;
                this.NotifyPropertyChanged(nameof(InvoiceClosedDate));
            }
        }

        public DateTime? Created {
            get { return this.created; }
            set {
                if (this.created == value)
                    return;
                this.created = value;
                this.NotifyPropertyChanged(nameof(Created));
            }
        }

        public string CreatedUser {
            get { return this.createdUser; }
            set {
                if (this.createdUser == value)
                    return;
                this.createdUser = value;
                this.NotifyPropertyChanged(nameof(CreatedUser));
            }
        }

        public DateTime? LastEdit {
            get { return this.lastEdit; }
            set {
                if (this.lastEdit == value)
                    return;
                this.lastEdit = value;
                this.NotifyPropertyChanged(nameof(LastEdit));
            }
        }

        /// <summary>
        /// Central change hook called by every notifying setter, each passing nameof explicitly.
        /// The CallerMemberName default only applies to a call without an argument.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "") {
            // Listeners are notified before the state changes. A handler that reads ObjectState
            // here still sees the old value, and a second PropertyChanged for ObjectState follows
            // when the state moves.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Names exempt from change tracking: changing these must not mark the row as edited,
            // and exempting ObjectState and ObjectStateImage keeps the state setter's own
            // notifications from re-entering this branch.
            List<string> excludeProperties = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };
            // Only Unchanged is promoted, so a row already Added or Deleted keeps that state when
            // its fields are edited. For example, editing Notes on an Added row leaves it Added.
            if (!excludeProperties.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged) {
                this.ObjectState = ObjectState.Modified;
            }
        }

        /// <summary>
        /// Lookup source for both company name columns. Replacing the list through this setter
        /// raises nothing, so already displayed names refresh only when their id property changes
        /// or the grid reads them again.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<Company> Companies { get; set; } = new List<Company>();

        /// <summary>
        /// Lookup source for EmployeeName; assigning a new list does not notify.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<Employee> Employees { get; set; } = new List<Employee>();

        /// <summary>
        /// Lookup source for LocationIdName; assigning a new list does not notify.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<CompanyLocation> CompanyLocations { get; set; } = new List<CompanyLocation>();

        /// <summary>
        /// Null id gives null. Otherwise the first company with a matching ID supplies its Name,
        /// and with duplicate IDs the earliest in the list wins.
        /// </summary>
        private string GetCompanyName(int? company) {
            if (company == null)
                return null;

            // The null-conditional operator makes a null Companies list behave like an empty one,
            // which leads to the fallback below.
            Company c = this.Companies?.Where(e => e.ID == company)?.FirstOrDefault();
            // Falls back to the id's text. For example, id 42 with no company 42 in the list shows
            // "42", so an unresolved id stays visible instead of blank.
            return c == null ? company.ToString() : c.Name;
        }

        /// <summary>
        /// Same first-match search over Employees, but with no fallback to the id.
        /// </summary>
        private string GetEmployeeName(int? employee) {
            if (employee == null)
                return null;

            Employee c = this.Employees?.Where(e => e.ID == employee)?.FirstOrDefault();
            // A missing employee gives null.
            return c?.Name;
        }

        /// <summary>
        /// Mirrors GetCompanyName over CompanyLocations.
        /// </summary>
        private string GetLocationIdName(int? location) {
            if (location == null)
                return null;

            CompanyLocation c = CompanyLocations?.Where(e => e.ID == location)?.FirstOrDefault();
            // Same fallback as companies: an unknown id 7 displays as "7".
            return c == null ? location.ToString() : c.Name;
        }

        /// <summary>
        /// Returns the list instance itself, not a copy, so adding to the result changes what
        /// EmployeeName resolves.
        /// </summary>
        public List<Employee> GetEmployees() {
            return this.Employees;
        }

        /// <summary>
        /// Also returns the live list; changes through it affect LocationIdName lookups.
        /// </summary>
        public List<CompanyLocation> GetLocationIds() {
            return CompanyLocations;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Initial state for every new instance; the first tracked setter call moves it to
        /// Modified.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
    }

    /// <summary>
    /// Minimal ID/Name pair that GetLocationIdName matches by ID and displays by Name.
    /// </summary>
    public class CompanyLocation {

        /// <summary>
        /// Explicit parameterless constructor, so instances can be created and then filled through
        /// the settable properties.
        /// </summary>
        public CompanyLocation() {}

        public int ID { get; set; }
        public string Name { get; set; }
    }
}

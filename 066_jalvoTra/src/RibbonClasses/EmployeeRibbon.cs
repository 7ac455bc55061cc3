/*
 * Handles the employee ribbon's commands for whichever employee screen is the active MDI child. It
 * opens the employee wizard, runs a semicolon-separated CSV import, starts Google authorization or
 * contact export for the first selected employee, and opens password reset for saved employees.
 * The import is one chain: ImportCSVFile picks the file, ReadCSV splits it into header-keyed rows,
 * and CSVToEmployeeCSV maps each row to a DTO or null. checkDepartmentsFromCSV then fills
 * department IDs by name, and the employee service creates the employees. The selection is read
 * fresh from the active form on each command.
 */
using Autofac;
using CommonDTO;
using Employees.Dialogs;
using Employees.Presentations;
using Employees.Services.Interfaces;
using jalvoTra.PersonalManager;
using EmployeeService.Contracts.DTOs;
using Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using Telerik.WinControls;
using WebOrderModel;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace jalvoTra.RibbonClasses
{
    using Employee = Employees.Presentations.Employee;
using Translations;
using WpfControls.Layout;
    /// <summary>
    /// Injected services are stored once by the constructor; the event aggregator is only
    /// subscribed to when assigned through the EventAggregator property, not by the constructor.
    /// </summary>
    public class EmployeeRibbon : RibbonClass, Events.IEventAggregatorHandler
    {
        private readonly IDialogHandler dialogHandler;
        private PersonalManagerService personalManagerService;
        private Caliburn.Micro.IEventAggregator _eventAggregator = null;
        private Autofac.ILifetimeScope _dIContainer = null;
        private IEmployeeService _employeeService = null;
        private IEmployeeDialogs _dialog = null;
        private IErpService _erpService = null;
        /// <summary>
        /// Text a flag column must hold exactly to count as true; any other value, including empty,
        /// maps to false.
        /// </summary>
        private string CSVBoolValue = "1";
        public EmployeeRibbon(PersonalManagerService service, Caliburn.Micro.IEventAggregator eventAggregator, Autofac.ILifetimeScope dIContainer, IEmployeeService employeeService, IEmployeeDialogs dialog, IErpService erpService, IDialogHandler dialogHandler)
        {
            personalManagerService = service;
            _eventAggregator = eventAggregator;
            _dIContainer = dIContainer;
            _employeeService = employeeService;
            _dialog = dialog;
            _erpService = erpService;
            this.dialogHandler = dialogHandler;
        }

        /// <summary>
        /// Ignored while DisableEvent is set. The command is trimmed but matched case-sensitively,
        /// so an unknown or differently cased command does nothing.
        /// </summary>
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            if (DisableEvent) return;
            var cmd = command.Command.Trim();
            switch (cmd)
            {
                case "EmployeeWizard":
                    OpenEmployeeWizard();
                    break;
                case "EmployeeCSVImport":
                    ImportCSVFile();
                    break;
                #region PersonalManager
                case "google authorize":
                    {
                        // Only the first selected employee is used; with nothing selected the
                        // command is skipped without a message.
                        var item = SelectedEmployees.FirstOrDefault();

                        if (item != null)
                            personalManagerService.RequestToken(item.Id, item.Name, item.EmailAddress);
                        break;
                    }
                case "google export":
                    {
                        var item = SelectedEmployees.FirstOrDefault();

                        if (item != null)
                            personalManagerService.ExportContacts(item.Id, RadMain.Instance);
                        break;
                    }
                #endregion
                case "passwords":
                    if (SelectedEmployees.Any())
                    {
                        // One selected employee whose ObjectState is not Unchanged blocks the
                        // reset for the whole selection: a translated error is shown and the
                        // dialog does not open.
                        if (SelectedEmployees.Any(x => x.ObjectState != ObjectState.Unchanged))
                        {
                            dialogHandler.ShowErrors(Translation.GetTranslation("Employees"), new Error() { Message = Translation.GetTranslation("Save changes before changing password") });
                            return;
                        }
                        _dialog.ShowResetPassword(SelectedEmployees);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the selection from the active MDI child: a list view gives its own selection, a
        /// details form gives a list of zero or one employee, and any other form gives an empty
        /// list.
        /// </summary>
        protected virtual List<Employee> SelectedEmployees
        {
            get
            {
                if (RadProgram.MdiChild is EmployeesListView)
                {
                    var listView = RadProgram.MdiChild as EmployeesListView;
                    return listView.SelectedEmployees;
                }
                else if (RadProgram.MdiChild is EmployeeDetailsForm)
                {
                    var listView = RadProgram.MdiChild as EmployeeDetailsForm;
                    List<Employee> employees = new List<Employee>();
                    if (listView.SelectedEmployee != null)
                    {
                        employees.Add(listView.SelectedEmployee);
                    }

                    return employees;
                }
                return new List<Employee>();
            }
        }

        public Autofac.ILifetimeScope DIContainer => _dIContainer;
        /// <summary>
        /// Assigning a non-null aggregator subscribes this ribbon to it; assigning null only clears
        /// the field.
        /// </summary>
        public Caliburn.Micro.IEventAggregator EventAggregator
        {
            get => _eventAggregator; set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                    _eventAggregator.Subscribe(this);
            }
        }

        public override void OnSelectedRowChanged()
        {

        }
        /// <summary>
        /// async void, so callers cannot await it; exceptions from reading, parsing or the service
        /// calls are caught below and shown in a message box. Only file names ending in .csv or
        /// .xlsx, matched case-sensitively, are processed; any other choice does nothing.
        /// </summary>
        public async void ImportCSVFile()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            bool? result = dialog.ShowDialog();
            string fileContent = string.Empty;
            if (result == true)
            {
                Stream fileStream = dialog.OpenFile();
                try
                {

                    Regex rx = new Regex("^.*\\.(csv|xlsx)$");
                    if (rx.IsMatch(dialog.FileName)) 
                    {
                        // Read by name as UTF-8 text, one string per line; the first line must be
                        // the header.
                        var lines = new List<string>(File.ReadAllLines(dialog.FileName, Encoding.UTF8));
                        var csvImports = await ReadCSV(lines);
                  
                        // Failed rows are reported but do not stop the import, so the remaining
                        // rows still go on to department lookup and creation.
                        if (csvImports.faildedLineNumber.Any())
                        {
                            var sb = new StringBuilder();
                            sb.AppendLine("failed to read lines at these numbers");
                            foreach (int failedLineNumber in csvImports.faildedLineNumber)
                            {
                                sb.AppendLine(failedLineNumber + ",");
                            }
                            RadMessageBox.Show(sb.ToString());
                        }
                        // Department IDs are set before the service call; rows whose department
                        // name has no match keep a null ID.
                        csvImports.successes = await checkDepartmentsFromCSV(csvImports.successes);
                        
                        if (csvImports.successes.Any())
                        {
                            var response = await _employeeService.CreateEmployessFromCSV(csvImports.successes, Helper.CurrentCompany);
                            if(response.Success) 
                                RadMessageBox.Show("Done");
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
            }
        }

        public void OpenEmployeeWizard()
        {
           _dialog.ShowEmployeeWizard(Helper.CurrentCompany, _eventAggregator);
        }

        /// <summary>
        /// Fetches the operator's departments once. Each row's DepartamentID becomes the ID of the
        /// first department whose Name equals the row's text exactly, case included, or null when
        /// none matches. The rows are changed in place and the same list is returned.
        /// </summary>
        private async Task<List<EmployeeCSVImportDTO>> checkDepartmentsFromCSV(List<EmployeeCSVImportDTO> CSVs)
        {
            var departments = await _erpService.GetDepartments(Helper.WLOperatorID);
            var departmentsFromCsv = CSVs.Select(x => x.Departament).Distinct().ToList();
            
            foreach(EmployeeCSVImportDTO csv in CSVs)
            { 
                csv.DepartamentID = departments.Where(x=> x.Name == csv.Departament).FirstOrDefault()?.ID;
            }

            return CSVs;
        }

        /// <summary>
        /// Maps one header-keyed row to a DTO, or returns null when any step throws. Every column
        /// named below must exist in the lower-cased header, or the lookup throws and the row
        /// counts as failed; a file without an "icc" column fails every row.
        /// </summary>
        private EmployeeCSVImportDTO CSVToEmployeeCSV(Dictionary<string, object> keyValuePairs)
        {
            try
            {
                var employeeCSV = new EmployeeCSVImportDTO();
                employeeCSV.Email = keyValuePairs["e-mail"] as string;
                employeeCSV.Name = keyValuePairs["navn"] as string;
                employeeCSV.ExtensionLocalNumber = keyValuePairs["lokal nr."]as string;
                employeeCSV.Mobil = keyValuePairs["mobil nr."] as string;
                employeeCSV.SipType =keyValuePairs["sip enhedstype"] as string;
                employeeCSV.DID = keyValuePairs["did"] as string;
                employeeCSV.MAC = keyValuePairs["mac adresse"] as string;
                employeeCSV.SkypeName = keyValuePairs["skype-bruger"] as string;
                employeeCSV.SharedTaken = keyValuePairs["fælles optaget"] as string;
                employeeCSV.AfterXSecondsForwardToY = keyValuePairs["efter x sekunder, viderestil til y"] as string;
                employeeCSV.ForwardUnconditionalToNumber = keyValuePairs["viderestil ubetinget til nr"] as string;
                employeeCSV.ForwardVoiceMailAfterXSecondes = keyValuePairs["viderestil til voicemail efter x sekunder"] as string;
                employeeCSV.Departament = keyValuePairs["afdeling"] as string;
                employeeCSV.DonorICC = keyValuePairs["donor icc"] as string;
                employeeCSV.ICC = keyValuePairs["icc"] as string;

                // Each flag compares the raw field to CSVBoolValue, so "1" gives true while
                // "true", "0" or an empty field give false.
                employeeCSV.SipEnable = keyValuePairs["sip-enablet"].Equals(CSVBoolValue);
                employeeCSV.SkypeEnable = keyValuePairs["skype aktiveret"].Equals(CSVBoolValue);
                employeeCSV.VoiceMailToEmail = keyValuePairs["send voicemail til email"].Equals(CSVBoolValue);
                employeeCSV.DeleteVoiceMailWhenSendtToEmail = keyValuePairs["slet voicemail når sendt til email"].Equals(CSVBoolValue);
                employeeCSV.SMSAtNewVoiceMail = keyValuePairs["sms ved ny voicemail"].Equals(CSVBoolValue);
                employeeCSV.EnableAdministration = keyValuePairs["tillad administration"].Equals(CSVBoolValue);
                employeeCSV.EnableMobilSelfService = keyValuePairs["tillad mobil selvbetjening"].Equals(CSVBoolValue);
                employeeCSV.EnableShowingOfDashboard = keyValuePairs["tillad visning af dashboard"].Equals(CSVBoolValue);
                employeeCSV.EnableDashboardConversionFunctionality = keyValuePairs["tillad omstillingsfunktionalitet på dashboard"].Equals(CSVBoolValue);
                employeeCSV.EnableUniConnect = keyValuePairs["tillad uni-connect"].Equals(CSVBoolValue);
                employeeCSV.OnlyLocalCall = keyValuePairs["kun lokal-kald"].Equals(CSVBoolValue);

                // Numbers are parsed only when the field is non-empty; an empty one leaves the DTO
                // default, while text such as "12a" throws and fails the row.
                if (!string.IsNullOrEmpty(keyValuePairs["ordernumber"].ToString()))
                {
                    employeeCSV.OrderNumber = int.Parse(keyValuePairs["ordernumber"].ToString());
                }
                if (!string.IsNullOrEmpty(keyValuePairs["skype nr."].ToString()))
                {
                    employeeCSV.SkypeNumber = int.Parse(keyValuePairs["skype nr."].ToString());
                }
                if (!string.IsNullOrEmpty(keyValuePairs["banke på"].ToString()))
                {
                    employeeCSV.Knock = int.Parse(keyValuePairs["banke på"].ToString());
                }
                if (!string.IsNullOrEmpty(keyValuePairs["abbtybe"].ToString()))
                {
                    employeeCSV.AbbTybe = int.Parse(keyValuePairs["abbtybe"].ToString());
                }
                // An empty company column falls back to the current company.
                if (!string.IsNullOrEmpty(keyValuePairs["firma id"].ToString()))
                {
                    employeeCSV.CompanyID = int.Parse(keyValuePairs["firma id"].ToString());
                }
                else {
                    employeeCSV.CompanyID = Helper.CurrentCompany;
                }

                if(!string.IsNullOrEmpty(keyValuePairs["portdate"].ToString()))
                {
                    // DateTime.Parse uses the current culture's date format; an unparsable date
                    // fails the row.
                    employeeCSV.PortDate = DateTime.Parse(keyValuePairs["portdate"].ToString());
                }
                employeeCSV.Wloperator = Helper.WLOperatorID;
                return employeeCSV; 
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Splits the first line on ';' as the header and removes it from the list, then builds one
        /// row per remaining line, keyed by the lower-cased header names. Each data line needs at
        /// least as many fields as the header: a shorter one throws out of this method and ends the
        /// whole import, while extra fields are ignored.
        /// </summary>
        private async Task<CSVReaded> ReadCSV(List<string> lines)
        {
            var departments = await _erpService.GetDepartments(Helper.WLOperatorID);
            List<EmployeeCSVImportDTO> csvImport = new List<EmployeeCSVImportDTO>();
            string[] headers = lines[0].Split(';');
            lines.RemoveAt(0);
            // One dictionary is reused for every line and cleared after each, so header names must
            // stay unique once lower-cased, or Add throws.
            Dictionary<string, object> keyValuePairs = new Dictionary<string, object>();
            List<int> failedLine = new List<int>();
            foreach (string line in lines)
            {
                string[] data = line.Split(';');
                for (int i = 0; i < headers.Length; i++)
                {
                    keyValuePairs.Add(headers[i].ToLower(), data[i]);    
                }
                var csv = CSVToEmployeeCSV(keyValuePairs);
                if (csv != null)
                {
                    csvImport.Add(csv);
                }
                else
                {

                    failedLine.Add(lines.IndexOf(line) + 2);
                }
                keyValuePairs.Clear(); 
            }
            return new CSVReaded() { successes = csvImport, faildedLineNumber = failedLine };
        }
    }
    /// <summary>
    /// ReadCSV's result: the mapped rows plus the file line numbers of rows that could not be
    /// mapped.
    /// </summary>
    public class CSVReaded
    {
        public List<EmployeeCSVImportDTO> successes { get; set; }
        public List<int> faildedLineNumber { get; set; }
    }
}

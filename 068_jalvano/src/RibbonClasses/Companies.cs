/*
 * Adds ribbon commands for companies: opening a company form by account number, saving an employee
 * CSV template, and importing employees from such a CSV. On import, the chosen file's lines go
 * through readCSV, which maps each row to an EmployeeCSVImportDTO via CSVToEmployeeCSV and records
 * failed rows. checkDepartmentsFromCSV then matches each department name to an ID from the ERP
 * service. The result is passed to the employee service for the current company. The column
 * headers written by GetCSVTemplate must match the lower-cased keys that CSVToEmployeeCSV looks
 * up, so the two lists have to change together.
 */
using Autofac;

using Employees.Presentations;
using Employees.Services.Interfaces;

using jalvoTra;

using elbeLix;

using Microsoft.Win32;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.Export;

using Translations;


using WebOrderModel;


using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using FileGenerators;

using jalvoTra.RibbonClasses;



using System.Text.RegularExpressions;
using EmployeeService.Contracts.DTOs;
using CommonDTO;

namespace jalvano.RibbonClasses
{
    /// <summary>
    /// Ribbon handler whose services are resolved from the shared container once, when the instance
    /// is built.
    /// </summary>
    class Companies : RibbonClass
    {
        IEmployeeService _employeeService;
        IErpService _erpService;

        public Companies()
        {

            // Resolution happens in the constructor, so both services must be registered in the
            // container before the ribbon class is created.
            _employeeService =IOC.diContainer.Resolve<IEmployeeService>();
            _erpService = IOC.diContainer.Resolve<IErpService>();
        }

        public override void OnSelectedRowChanged()
        {
           
        }
        /// <summary>
        /// A boolean column counts as true only when its text is exactly "1"; "true", "yes" or "1 "
        /// with a space all give false.
        /// </summary>
        string CSVBoolValue = "1";
        /// <summary>
        /// Each command name is tested by its own if, and a name that matches none is ignored.
        /// </summary>
        public override void OnCommand(MyjalvoTraRibbon command)
        {

            if (command.Command == "FindByAccountNo")
            {
                string AccountNo = jalvoTra.frmInputBox.ShowInputForm(Translations.Translation.GetTranslation("Find By AccountNo"), Translations.Translation.GetTranslation("AccountNo"), "", false);
                int accNo = 0;
                // Input that is not a whole number, including an empty or cancelled entry, ends
                // the command without any message.
                if (int.TryParse(AccountNo,out accNo))
                {
                    int cmpID = Convert.ToInt32(MDIMain.ExecuteScalar("select ID from companies with (nolock) where AccountNumber = " + accNo));
                    // A lookup result of 0 or less opens nothing, so an unknown account number
                    // fails silently.
                    if (cmpID >0)
                    {
                        frmCompany frmCompany = new frmCompany();
                        frmCompany.Program = RadProgram.program;
                        frmCompany.SelectedRowId = cmpID;
                        RadMain.Instance.OpenForm(RadProgram.program, frmCompany);
                    }
                }
            }

            if (command.Command == "EmployeeCSVImport")
            {
                ImportCSVFile();
            }


            if (command.Command == "CSVTemplate")
            {
                GetCSVTemplate();

            }

        }

        /// <summary>
        /// Writes only the header row, with no line break and no data rows, for users to fill in
        /// and import again.
        /// </summary>
        public async void GetCSVTemplate()
        {
            var SaveFile = new System.Windows.Forms.SaveFileDialog()
            {

                AddExtension = true,
                DefaultExt = ".csv",
                Filter = "CSV File (*.csv) | *.csv",
            };
            var result = SaveFile.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                // Encoding.UTF8 writes a byte-order mark; ReadAllLines with UTF-8 strips it again
                // on import, so the first header still matches "e-mail".
                using (StreamWriter writer = new StreamWriter(SaveFile.FileName, false, Encoding.UTF8))
                {
                    // The line ends with ';', so splitting it on import yields a trailing empty
                    // header. An imported data line needs the same number of separators to pass
                    // the length check in readCSV.
                    string firstLine = "E-mail;Navn;Lokal Nr.;Mobil Nr.;SIP-enablet;SIP Enhedstype;DID;MAC adresse;Skype aktiveret;Skype-bruger;Skype Nr.;Fælles optaget;Banke På;Send voicemail til Email;Slet voicemail når sendt til email;SMS ved ny voicemail;Efter X sekunder, viderestil til Y;Viderestil ubetinget til Nr;Viderestil til voicemail efter X sekunder;Tillad administration;Tillad Mobil Selvbetjening;Tillad visning af Dashboard;Tillad omstillingsfunktionalitet på dashboard;Tillad Uni-Connect;Afdeling;Kun lokal-kald;Ordernumber;ICC;AbbTybe;PortDate;Firma ID;Donor ICC;";
                    await writer.WriteAsync(firstLine);
                }
                }
                catch (Exception ex)
                {
                    RadMessageBox.Show(ex.Message);
                }

            
            }


        }

        /// <summary>
        /// Reads the chosen file as UTF-8 text split on ';', reports any unreadable rows, fills in
        /// department IDs, and sends the remaining rows to the employee service.
        /// </summary>
        public async void ImportCSVFile()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            var result = dialog.ShowDialog();
            string fileContent = string.Empty;
            if (result == true)
            {
                var fileStream = dialog.OpenFile();
                try
                {
                   
                    // The match is case-sensitive and only looks at the file name; a name that
                    // does not end in ".csv" or ".xlsx" makes the command do nothing.
                    Regex rx = new Regex("^.*\\.(csv|xlsx)$");

                    if (rx.IsMatch(dialog.FileName))
                    {
                        var lines = System.IO.File.ReadAllLines(dialog.FileName, Encoding.UTF8).ToList();
                        // An empty file has no header line, so readCSV throws; the catch below
                        // shows that error as a message.
                        var csvImports = await readCSV(lines);

                        // Failed rows are only reported; the rows that were read are still
                        // imported afterwards.
                        if (csvImports.faildedLineNumber.Any())
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("failed to read lines at these numbers");
                            foreach (var item in csvImports.faildedLineNumber)
                            {
                                sb.AppendLine(item + ",");
                            }
                            RadMessageBox.Show(sb.ToString());
                        }
                        csvImports.successes = await checkDepartmentsFromCSV(csvImports.successes);
                        if (csvImports.successes.Any())
                        {
                            var response = await _employeeService.CreateEmployessFromCSV(csvImports.successes, Helper.CurrentCompany);
                            if (response.Success)
                            {
                                // No message is shown when the response is not successful.
                                RadMessageBox.Show("Done");
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }
          


        }

        /// <summary>
        /// Sets DepartamentID by an exact, case-sensitive name match against the operator's
        /// departments, and leaves it null when no department matches. The list is changed in place
        /// and also returned.
        /// </summary>
        private async Task<List<EmployeeCSVImportDTO>> checkDepartmentsFromCSV(List<EmployeeCSVImportDTO> CSVs)
        {
            var departments = await _erpService.GetDepartments(Helper.WLOperatorID);
            var departmentsFromCsv = CSVs.Select(x => x.Departament).Distinct().ToList();
            foreach (var csv in CSVs)
            {
                csv.DepartamentID = departments.Where(x => x.Name == csv.Departament).FirstOrDefault()?.ID;
            }

            return CSVs;
        }

        /// <summary>
        /// Treats the first line as the header and every later line as one employee. The returned
        /// failed numbers are 1-based file lines.
        /// </summary>
        private async Task<CSVReaded> readCSV(List<string> lines)
        {
            var departments = await _erpService.GetDepartments(Helper.WLOperatorID);
            List<EmployeeCSVImportDTO> csvImport = new List<EmployeeCSVImportDTO>();
            string[] headers = lines[0].Split(';');
          

            lines.RemoveAt(0);
            // One dictionary is reused for every row and cleared at the end of each pass. Without
            // the Clear, the second row's Add would throw on keys already present.
            Dictionary<string, object> keyValuePairs = new Dictionary<string, object>();
            List<int> failedLine = new List<int>();

            foreach (var line in lines)
            {
                var data = line.Split(';');
                if (data.Length < headers.Length)
                {
                    failedLine.Add(lines.IndexOf(line)+2);
                    continue;
                }
                for (int i = 0; i < headers.Length; i++)
                {
                    // Keys are lower-cased, so header matching ignores case but must otherwise
                    // equal the template text. A line with fewer fields than the header is
                    // reported as failed above and skipped.
                    keyValuePairs.Add(headers[i].ToLower(), data[i]);
                }
                // Extra fields beyond the header count are ignored. A header that appears twice
                // makes Add throw; that error ends the whole import through the catch in
                // ImportCSVFile.
                var csv = CSVToEmployeeCSV(keyValuePairs);
                if (csv!=null)
                {
                    csvImport.Add(csv);

                }
                else
                {
                    failedLine.Add(lines.IndexOf(line)+2);                   
                }
                keyValuePairs.Clear();
            }
            return new CSVReaded{ successes = csvImport, faildedLineNumber = failedLine} ;
        }

        /// <summary>
        /// Any missing column key, any non-numeric text in a number column, or an unparsable date
        /// throws, and the catch turns that into null. readCSV then records the row as failed.
        /// </summary>
        private EmployeeCSVImportDTO CSVToEmployeeCSV(Dictionary<string,object> keyValuePairs)
        {
            try
            {
                    EmployeeCSVImportDTO employeeCSVImport = new EmployeeCSVImportDTO();
                    // Text columns are copied as they are, so an empty field stays an empty string
                    // rather than null.
                    employeeCSVImport.Email = keyValuePairs["e-mail"] as string;
                    employeeCSVImport.Name = keyValuePairs["navn"] as string;
                    employeeCSVImport.ExtensionLocalNumber = keyValuePairs["lokal nr."] as string;
                    employeeCSVImport.Mobil = keyValuePairs["mobil nr."] as string;
                    employeeCSVImport.SipType = keyValuePairs["sip enhedstype"] as string;
                    employeeCSVImport.DID = keyValuePairs["did"] as string;
                    employeeCSVImport.MAC = keyValuePairs["mac adresse"] as string;
                    employeeCSVImport.SkypeName = keyValuePairs["skype-bruger"] as string;
                    employeeCSVImport.SharedTaken = keyValuePairs["fælles optaget"] as string;
                    employeeCSVImport.AfterXSecondsForwardToY = keyValuePairs["efter x sekunder, viderestil til y"] as string;
                    employeeCSVImport.ForwardUnconditionalToNumber = keyValuePairs["viderestil ubetinget til nr"] as string;
                    employeeCSVImport.ForwardVoiceMailAfterXSecondes = keyValuePairs["viderestil til voicemail efter x sekunder"] as string;
                    employeeCSVImport.Departament = keyValuePairs["afdeling"] as string;
                    employeeCSVImport.DonorICC = keyValuePairs["donor icc"] as string;
                    employeeCSVImport.ICC = keyValuePairs["icc"] as string;
                    employeeCSVImport.SipEnable = keyValuePairs["sip-enablet"].Equals(CSVBoolValue);
                    employeeCSVImport.SkypeEnable = keyValuePairs["skype aktiveret"].Equals(CSVBoolValue);
                    employeeCSVImport.VoiceMailToEmail = keyValuePairs["send voicemail til email"].Equals(CSVBoolValue);
                    employeeCSVImport.DeleteVoiceMailWhenSendtToEmail = keyValuePairs["slet voicemail når sendt til email"].Equals(CSVBoolValue);
                    employeeCSVImport.SMSAtNewVoiceMail = keyValuePairs["sms ved ny voicemail"].Equals(CSVBoolValue);
                    employeeCSVImport.EnableAdministration = keyValuePairs["tillad administration"].Equals(CSVBoolValue);
                    employeeCSVImport.EnableMobilSelfService = keyValuePairs["tillad mobil selvbetjening"].Equals(CSVBoolValue);
                    employeeCSVImport.EnableShowingOfDashboard = keyValuePairs["tillad visning af dashboard"].Equals(CSVBoolValue);
                    employeeCSVImport.EnableDashboardConversionFunctionality = keyValuePairs["tillad omstillingsfunktionalitet på dashboard"].Equals(CSVBoolValue);
                    employeeCSVImport.EnableUniConnect = keyValuePairs["tillad uni-connect"].Equals(CSVBoolValue);
                    employeeCSVImport.OnlyLocalCall = keyValuePairs["kun lokal-kald"].Equals(CSVBoolValue);
                    // Numeric and date columns are parsed only when they are non-empty; an empty
                    // field leaves the property at its default.
                    if (!string.IsNullOrEmpty(keyValuePairs["ordernumber"].ToString()))
                    {
                        employeeCSVImport.OrderNumber = int.Parse(keyValuePairs["ordernumber"].ToString());
                    }
                    if (!string.IsNullOrEmpty(keyValuePairs["skype nr."].ToString()))
                    {
                        employeeCSVImport.SkypeNumber = int.Parse(keyValuePairs["skype nr."].ToString());
                    }
                    if (!string.IsNullOrEmpty(keyValuePairs["banke på"].ToString()))
                    {
                        employeeCSVImport.Knock = int.Parse(keyValuePairs["banke på"].ToString());
                    }


                    if (!string.IsNullOrEmpty(keyValuePairs["abbtybe"].ToString()))
                    {
                        employeeCSVImport.AbbTybe = int.Parse(keyValuePairs["abbtybe"].ToString());
                    }
                    // An empty "Firma ID" falls back to the currently selected company, so rows
                    // without a company ID belong to it.
                    if (!string.IsNullOrEmpty(keyValuePairs["firma id"].ToString()))
                    {
                        employeeCSVImport.CompanyID = int.Parse(keyValuePairs["firma id"].ToString());
                    }
                    else
                    {
                        employeeCSVImport.CompanyID = Helper.CurrentCompany;
                    }
                    if (!string.IsNullOrEmpty(keyValuePairs["portdate"].ToString()))
                    {
                        // DateTime.Parse uses the current culture, so the accepted date format
                        // depends on the machine's regional settings.
                        employeeCSVImport.PortDate = DateTime.Parse(keyValuePairs["portdate"].ToString());
                    }

                    // The operator ID always comes from the current session and is never read from
                    // the file.
                    employeeCSVImport.Wloperator = Helper.WLOperatorID;
                    return employeeCSVImport;
                
                 
            }
            catch
            {
                return null;
            }

        }
    }

    /// <summary>
    /// Carries the outcome of readCSV: the rows that mapped to employee DTOs, and the file line
    /// numbers of rows that had too few fields or failed to map.
    /// </summary>
    public class CSVReaded
    {
        public List<EmployeeCSVImportDTO> successes { get; set; }
        public List<int> faildedLineNumber { get; set; }

    }

}

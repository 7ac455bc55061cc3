/*
 * Handles the contract side of the order form. It merges the order lines of redeemed contracts
 * into the order, shows a stored contract in the Telerik controls and locks those fields by access
 * rights. It also checks the numeric fields and creates or updates the contract through
 * customerContractsService. The methods share state: contractData (null while no contract is
 * stored), companyContracts, redeemedContractsFormatted and the ds dataset. SetupRedeemContract
 * fills redeemedContractsFormatted before it builds the redeem grid, and the grid shows that list
 * only when contractData is null. ValidateContract must succeed before CreateContract or
 * UpdateContract, because both parse the same text fields without checks.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Generic;
using jalvoTra;
using Telerik.WinControls;
using elbeLix;
using ErpService.Contracts;
using Telerik.WinControls.UI;
using CustomerContracts.Model;
using CustomerContracts.Contracts.DTOs;
using Translations;

namespace jalvano
{
    
    partial class RFrmOrder : mdiChild
    {
        /// <summary>
        /// Does nothing when redeemedContracts is empty. Otherwise it loads every contract for the
        /// selected company and keeps those whose Id is in redeemedContracts. It then adds one
        /// OrderLines row per product across all of them.
        /// </summary>
        private async void SetupRedeemContract() 
        {
            if (!redeemedContracts.Any()) return;

            int companyId = ((Company)rCmbCompany.SelectedItem).Id;
            CustomerContractListDTO allContracts = await customerContractsService.GetContracts(companyId);
            // Matching is by contract Id, so an Id in redeemedContracts that the service does not
            // return is dropped without a message.
            List<CustomerContractDTO> contracts = allContracts.Contracts.Where(x => redeemedContracts.Contains(x.Id)).ToList();


            if (!contracts.Any())
            {
                return;
            }

            List<OrderLineDTO> orderLines = new List<OrderLineDTO>();
            // The lines of all kept contracts go into one list, so a product that appears in
            // several contracts ends up in a single group below.
            contracts.ForEach(x => orderLines.AddRange(x.Order.OrderLines.ToList()));

            // Example: contract A has product 7 with quantity 2 and price 100, and contract B has
            // product 7 with quantity 1 and price 50. They become one row with Quantity 3 and
            // Price 150.
            Dictionary<int, List<OrderLineDTO>> grouped = orderLines.GroupBy(x => x.ProductId)
                    .ToDictionary(x => x.Key, x => x.ToList());

            // Sort only increases after a row is added, so the numbers stay consecutive even when
            // a group fails and is skipped.
            var sort = 1;
            foreach (var group in grouped)
            {
                try
                {
                    DataRow newline = ds.Tables["OrderLines"].NewRow();
                    newline["Sort"] = sort;
                    newline["OrderId"] = -1;
                    newline["ProductID"] = group.Key;
                    // Price, fees, discounts and quantity are summed over the group.
                    newline["Price"] = group.Value.Sum(x => x.Price);
                    newline["MonthlyFee"] = group.Value.Sum(x => x.MonthlyFee);
                    newline["Discount"] = group.Value.Sum(x => x.Discount);
                    newline["MonthlyFeeDiscount"] = group.Value.Sum(x => x.MonthlyFeeDiscount);

                    newline["Quantity"] = group.Value.Sum(x => x.Quantity);
                    // Description and Comment come from the group's first line only. Every group
                    // from GroupBy has at least one line, so First() always finds one.
                    newline["Description"] = group.Value.First().Description;
                    newline["Comment"] = group.Value.First().Comment;
                    ds.Tables["OrderLines"].Rows.Add(newline);

                    sort++;
                }
                catch (Exception e)
                {
                    // A failing product group is logged at debug level and skipped, and the
                    // remaining groups are still added.
                    Logger.Log.Debug(e, e.Message);
                    continue;
                }
            }

            // Kept so SetupContractRedeemGrid can list these contracts while no stored contract
            // exists.
            redeemedContractsFormatted = contracts;
            SetupContractRedeemGrid();
        }

        /// <summary>
        /// Sets every editable contract field to the same ReadOnly state. Nothing changes when
        /// contracts are turned off.
        /// </summary>
        private void SetContractFieldsReadOnly()
        {
            if (!useContracts)  return;

            // True means read-only. It is true when the employee lacks access to function 10155.
            bool roles = !tokenManager.ValidateEmployeeAccessToFunction(10155);

            // Any text in txtOrderDate that parses as a date also makes the fields read-only,
            // whatever the access check returned.
            if (DateTime.TryParse(txtOrderDate.Text, out DateTime orderDate))
            {
                roles = true;
            }
               

            // Each ReadOnly property is written only when it differs from the wanted state.
            if (this.radContractBinding.ReadOnly != roles)
                this.radContractBinding.ReadOnly = roles;

            if (this.radContractStartDate.ReadOnly != roles)
                this.radContractStartDate.ReadOnly = roles;

            if (this.radContractEndDate.ReadOnly != roles)
                this.radContractEndDate.ReadOnly = roles;

            if (this.radContractOperatingExpenditure.ReadOnly != roles)
                this.radContractOperatingExpenditure.ReadOnly = roles;

            if(this.radContractNumber.ReadOnly != roles)
                this.radContractNumber.ReadOnly = roles;

            if (this.radContractNotificationDays.ReadOnly != roles)
                this.radContractNotificationDays.ReadOnly = roles;

            if (this.radContractNote.ReadOnly != roles)
                this.radContractNote.ReadOnly = roles;

            if (this.radContractShowNegative.ReadOnly != roles)
                this.radContractShowNegative.ReadOnly = roles;

            if (this.radDropFinancingPartner.ReadOnly != roles)
                this.radDropFinancingPartner.ReadOnly = roles;

            if (this.radAgreementNumber.ReadOnly != roles)
                this.radAgreementNumber.ReadOnly = roles;
        }

        /// <summary>
        /// Returns without touching the controls when contracts are off, when the employee lacks
        /// function 10161, or when contractData is null. Otherwise it rebuilds both grids and the
        /// read-only state, then copies contractData into the controls.
        /// </summary>
        private void BindContractData()
        {
            if (!useContracts) return;

            if (!tokenManager.ValidateEmployeeAccessToFunction(10161))
            {
                return;
            }
            
            if (contractData == null) return;

            // The redeem grid is built here with contractData set, so it shows the stored
            // contract's redeems rather than redeemedContractsFormatted.
            SetupContractRedeemGrid();
            SetupContractOnCompanyGrid();

            SetContractFieldsReadOnly();

            this.radContractStartDate.Value = contractData.StartDate;
            // Nullable dates are written only when they have a value, so a null date leaves
            // whatever the control already shows.
            if (contractData.EndDate.HasValue)
            {
                this.radContractEndDate.Value = contractData.EndDate.Value;
            }

            if (contractData.ExtensionDate.HasValue)
            {
                this.radContractExtensionDate.Value = contractData.ExtensionDate.Value;
            }

            if (contractData.CancellationDate.HasValue)
            {
                this.radContractCancellationDate.Value = contractData.CancellationDate.Value;
            }

            if (contractData.ExpiredDate.HasValue)
            {
                this.radContractExpiredDate.Value = contractData.ExpiredDate.Value;
            }

            this.radContractBinding.Text = contractData.Binding.ToString();
            // "{0:n}" uses the current culture with two decimals, e.g. 12345.5 becomes "12,345.50"
            // under en-US.
            this.radContractOperatingExpenditure.Text = string.Format("{0:n}", contractData.OperatingExpenditure);
            this.radContractNumber.Text = contractData.ContractNumber.ToString();
            this.radAgreementNumber.Text = contractData.AgreementNumber.ToString();
            this.radContractNote.Text = contractData.Note;
            this.radContractNotificationDays.Text = contractData.NotificationDays.ToString();
            // The monthly total shows the same value as the operating expenditure.
            this.txtMonthlyTotal.Text = string.Format("{0:n}", contractData.OperatingExpenditure);
            this.radContractShowNegative.Checked = contractData.ShowNegative;
            this.radIndexingTextBox.Text = contractData.Indexing.ToString();
            
            if (contractData.FinancingPartnerId.HasValue)
            {
                this.radDropFinancingPartner.SelectedValue = contractData.FinancingPartnerId.Value;
            }

            this.radTextBoxFinancingRate.Text = contractData.FinacingRate.ToString();

            // The enum value is used as the dropdown index. CreateContract and UpdateContract cast
            // the index back, so the dropdown's item order has to follow the enum's order.
            this.RadDropContractType.SelectedIndex = (int)contractData.Type;

        }
        
        private void SetupContractRedeemGrid()
        {
            radContractRedeemed.AutoGenerateColumns = false;

            // Same read-only rule as SetContractFieldsReadOnly: rows can be added, deleted or
            // edited only when the employee has function 10155 and the order date does not parse.
            var roles = !tokenManager.ValidateEmployeeAccessToFunction(10155);

            if (DateTime.TryParse(txtOrderDate.Text, out DateTime orderDate))
            {
                roles = true;
            }

            radContractRedeemed.AllowAddNewRow = !roles;
            radContractRedeemed.AllowDeleteRow = !roles;
            radContractRedeemed.AllowEditRow = !roles;

            if (contractData != null)
            {
                // Fills in the display numbers of both the new and the old contract from
                // companyContracts by Id. Each stays null when no contract matches.
                foreach (var redeem in contractData.ContractRedeems)
                {
                    redeem.ContractNumber = companyContracts.Where(x => x.Id == redeem.ContractId)?.FirstOrDefault()?.ContractNumber;
                    redeem.OldContractNumber = companyContracts.Where(x => x.Id == redeem.OldContractId)?.FirstOrDefault()?.ContractNumber;
                }

                // The grid lists the redeemed (old) contracts, not the contract that redeems them.
                List<CustomerContractNumber> list = contractData.ContractRedeems.Select(x => new CustomerContractNumber()
                {
                    ContractId = x.OldContractId,
                    ContractNumber = x.OldContractNumber
                }).ToList();

                radContractRedeemed.DataSource = list;

            } else if (redeemedContractsFormatted.Any())
            {
                radContractRedeemed.DataSource =
                    redeemedContractsFormatted.Select(x => new CustomerContractNumber()
                    {
                        ContractId = x.Id,
                        ContractNumber = x.ContractNumber
                    }).ToList();
            }

            // Leaves an empty list as the data source so CreateContract and UpdateContract can
            // always loop over it as a List<CustomerContractNumber>.
            if (radContractRedeemed.DataSource == null) {
                radContractRedeemed.DataSource = new List<CustomerContractNumber>();
            }

            // The choices in the grid's combo come from supportData.AllContracts, and rows are
            // matched by ContractNumber.
            var dddsource =
                supportData.AllContracts.Select(x => new CustomerContractNumber()
                {
                    ContractId = x.Id,
                    ContractNumber = x.ContractNumber
                }).ToList();

            Helper.MakeCombo<CustomerContractNumber>(radContractRedeemed, dddsource, "ContractNumber", "ContractNumber", "ContractNumber");
            radContractRedeemed.Columns[0].MinWidth = 175;


        }

        /// <summary>
        /// Collects every field error before showing any of them, so one dialog lists them all.
        /// Returns true only when there are none.
        /// </summary>
        private bool ValidateContract()
        {
            List<CommonDTO.ErrorDTO> validationErrors = new List<CommonDTO.ErrorDTO>();

            // An empty binding period, financing rate or indexing is treated as 0; only
            // non-numeric text is an error.
            ValidateNumberOrZero(this.radContractBinding, int.TryParse(this.radContractBinding.Text, out _), "Bindingsperiode kan ikke stå tomt og skal være numerisk", validationErrors);

            // Unlike binding, an empty notice-days field is an error.
            if (!int.TryParse(this.radContractNotificationDays.Text, out int notificationDays))
            {
                validationErrors.Add(new CommonDTO.ErrorDTO(1001, Translation.GetTranslation("Meddelsesdage kan ikke stå tomt og skal være numerisk")));
            }

            // An empty or non-numeric monthly fee is an error.
            if (!decimal.TryParse(this.radContractOperatingExpenditure.Text, out decimal existingExpenditure))
            {
                validationErrors.Add(new CommonDTO.ErrorDTO(1001, Translation.GetTranslation("Månedlig ydelse kan ikke stå tomt og skal være numerisk")));
            }

            ValidateNumberOrZero(this.radTextBoxFinancingRate, decimal.TryParse(this.radTextBoxFinancingRate.Text, out _), "Finansieringsrente skal være numerisk", validationErrors);
            ValidateNumberOrZero(this.radIndexingTextBox, int.TryParse(this.radIndexingTextBox.Text, out _), "Indeksering skal være numerisk", validationErrors);

            if (validationErrors.Any())
            {
                // The errors are shown under the ID of the first row in the Orders table, so that
                // row has to exist.
                int orderID = ds.Tables["Orders"].Rows[0].Field<int>("ID");
                
                ShowErrors(validationErrors, orderID);
                return false;
            }
            return true;
            
        }

        /// <summary>
        /// A field that is not a number is written back as 0 when it is empty, so later parsing
        /// succeeds; other text adds the error.
        /// </summary>
        private static void ValidateNumberOrZero(RadTextBox textBox, bool isNumber, string error, List<CommonDTO.ErrorDTO> validationErrors)
        {
            // A number is left as typed. Whitespace-only text counts as empty, e.g. "  " is
            // replaced by "0".
            if (isNumber) return;
            if (string.IsNullOrWhiteSpace(textBox.Text))
            {
                textBox.Text = "0";
            }
            else {
                validationErrors.Add(new CommonDTO.ErrorDTO(1001, Translation.GetTranslation(error)));
            }
        }

        /// <summary>
        /// Builds and sends a new contract from the form. Expects ValidateContract to have passed,
        /// since binding, notice days, monthly fee, financing rate and indexing are parsed without
        /// checks.
        /// </summary>
        private async Task<CommonDTO.ResponseDTO<CustomerContracts.Model.Contract>> CreateContract()
        {
            // The order and company IDs are read before any check, so the Orders table and company
            // selection must be set even when the method returns early.
            int orderID = ds.Tables["Orders"].Rows[0].Field<int>("ID");
            int companyId = ((Company)rCmbCompany.SelectedItem).Id;
            // When a stored contract exists, an empty response is returned and the service is not
            // called. Changes to it go through UpdateContract.
            if (contractData != null)
            {
                return new CommonDTO.ResponseDTO<CustomerContracts.Model.Contract>();
            }

            // Index 0 in the type dropdown counts as no type chosen.
            if (RadDropContractType.SelectedIndex == 0)
            {
                return new CommonDTO.ResponseDTO<CustomerContracts.Model.Contract>(new CommonDTO.ErrorDTO
                {
                    Message = "Need to select a contract type"
                });
            }

            // Type index 2 requires at least one selected row in radContractsOnCompany.
            if (radContractsOnCompany.SelectedRows.Count == 0 && RadDropContractType.SelectedIndex == 2)
            {
                return new CommonDTO.ResponseDTO<CustomerContracts.Model.Contract>(new CommonDTO.ErrorDTO
                {
                    Message = "Need to select a contract for the Correction"
                });
            }

            // These Parse calls use the current culture, which is the same one the TryParse checks
            // in ValidateContract used.
            decimal existingExpenditure = decimal.Parse(radContractOperatingExpenditure.Text);
            var contractNumber = this.radContractNumber.Text;
            var agreementNumber = this.radAgreementNumber.Text;
            int binding = int.Parse(this.radContractBinding.Text);
            int notificationDays = int.Parse(this.radContractNotificationDays.Text);

            int? financingPartnerId = null;

            DateTime startTime = this.radContractStartDate.Value;
            DateTime? endTime = null;
            DateTime? cancellationDate = null;
            DateTime? extensionDate = null;
            DateTime? exiredDate = null;

            if (radContractEndDate.NullableValue.HasValue) endTime = radContractEndDate.NullableValue.Value;
            if (radContractCancellationDate.NullableValue.HasValue) cancellationDate = radContractCancellationDate.NullableValue.Value;
            if (radContractExtensionDate.NullableValue.HasValue) extensionDate = radContractExtensionDate.NullableValue.Value;
            if (radContractExpiredDate.NullableValue.HasValue) exiredDate = radContractExpiredDate.NullableValue.Value;
            if (radDropFinancingPartner.SelectedValue != null)
            {
                // The selected value is converted through its string form, and 0 is stored as no
                // financing partner.
                financingPartnerId = int.Parse(radDropFinancingPartner.SelectedValue.ToString());

                if (financingPartnerId == 0)
                {
                    financingPartnerId = null;
                }
            }
            
            List<CustomerContractRedeemDTO> contractRedeems = new List<CustomerContractRedeemDTO>();
            // Grid rows are matched to companyContracts by contract number, not by Id. Rows
            // without a match are dropped, so a number typed into the grid that the company does
            // not have never reaches the service.
            foreach (CustomerContractNumber item in radContractRedeemed.DataSource as List<CustomerContractNumber>)
            {
                var contract = companyContracts.Where(x => x.ContractNumber == item.ContractNumber).FirstOrDefault();
                if (contract == null) continue;

                contractRedeems.Add(new CustomerContractRedeemDTO()
                {
                    OldContractId = contract.Id
                });
            }


            var newContract = new CustomerContractDTO()
            {
                Id = 0,
                CompanyId = companyId,
                MonthlyExpenditure = decimal.Zero,
                StartDate = startTime,
                EndDate = endTime,
                NotificationDays = notificationDays,
                OperatingExpenditure = existingExpenditure,
                OrderId = orderID,
                Binding = binding,
                ContractNumber = contractNumber,
                AgreementNumber = agreementNumber,
                Note = this.radContractNote.Text,
                ExtensionDate = extensionDate,
                CancellationDate = cancellationDate,
                ExpiredDate = exiredDate,
                ShowNegative = this.radContractShowNegative.Checked,
                ContractRedeems = contractRedeems,
                FinancingPartnerId = financingPartnerId,
                Type = (CustomerContracts.Contracts.Enums.ContractType)RadDropContractType.SelectedIndex,
                FinacingRate = decimal.Parse(radTextBoxFinancingRate.Text),
                Indexing = int.Parse(radIndexingTextBox.Text)
            };

            // For a Rettelse contract, the related contract is taken from the current row of
            // radContractsOnCompany.
            if (newContract.Type == CustomerContracts.Contracts.Enums.ContractType.Rettelse)
            {
                var selectedContract = (CustomerContractNumber)radContractsOnCompany.CurrentRow.DataBoundItem;

                newContract.ContractRelations = new List<CustomerContractRelationDTO>();
                newContract.ContractRelations.Add(new CustomerContractRelationDTO()
                {
                    ContractId = selectedContract.ContractId
                });
            }

            // The service response is passed on unchanged, with its errors or the created
            // contract.
            var created = await customerContractsService.CreateContract(newContract);

            return created;

        }

        /// <summary>
        /// Needs contractData to be set. It starts from the stored contract so fields the form does
        /// not edit keep their stored values, then overwrites the rest from the controls.
        /// </summary>
        private async Task<CommonDTO.ResponseDTO<CustomerContracts.Model.Contract>> UpdateContract()
        {
            int orderCompanyId = ((Company)rCmbCompany.SelectedItem).Id;

            // The company change is sent first. The local contractData is then updated so the
            // mapped DTO carries the new company.
            if (orderCompanyId != contractData.CompanyId)
            {
                await customerContractsService.ChangeCompanyOnContract(contractData.CompanyId, contractData.Id, orderCompanyId);
                contractData.CompanyId = orderCompanyId;
            }

            DateTime? endTime = null;
            DateTime? cancellationDate = null;
            DateTime? extensionDate = null;
            DateTime? expiredDate = null;
            int? financingPartnerId = null;

            if (radContractEndDate.NullableValue.HasValue) endTime = radContractEndDate.NullableValue.Value;
            if (radContractCancellationDate.NullableValue.HasValue) cancellationDate = radContractCancellationDate.NullableValue.Value;
            if (radContractExtensionDate.NullableValue.HasValue) extensionDate = radContractExtensionDate.NullableValue.Value;
            if (radContractExpiredDate.NullableValue.HasValue) expiredDate = radContractExpiredDate.NullableValue.Value;
            if (radDropFinancingPartner.SelectedValue != null) {
                financingPartnerId = int.Parse(radDropFinancingPartner.SelectedValue.ToString());

                if (financingPartnerId == 0)
                {
                    financingPartnerId = null;
                }
            }

            List<CustomerContractRedeemDTO> contractRedeems = new List<CustomerContractRedeemDTO>();

            foreach (CustomerContractNumber item in radContractRedeemed.DataSource as List<CustomerContractNumber>) {
                var contract = companyContracts.Where(x => x.ContractNumber == item.ContractNumber).FirstOrDefault();
                if (contract == null) continue;

                // An existing redeem for the same old contract keeps its Id. Otherwise Id is 0,
                // e.g. a grid row for old contract 12 that has no stored redeem is sent with Id 0.
                var currentRedeem = contractData.ContractRedeems.Where(x => x.OldContractId == item.ContractId).FirstOrDefault();

                contractRedeems.Add(new CustomerContractRedeemDTO()
                {
                    Id = currentRedeem?.Id ?? 0,
                    ContractId = contractData.Id,
                    OldContractId = contract.Id
                });
                
            }

            // Mapping a copy means the form values below replace stored values only in what is
            // sent. contractData itself is only changed by the company switch above.
            var mappedContract = mapper.Map<CustomerContractDTO>(contractData);
            mappedContract.ContractRedeems = contractRedeems;
            mappedContract.StartDate = radContractStartDate.Value;
            mappedContract.EndDate = endTime;
            mappedContract.OperatingExpenditure = decimal.Parse(radContractOperatingExpenditure.Text);
            mappedContract.Binding = int.Parse(radContractBinding.Text);
            mappedContract.Note = radContractNote.Text;
            mappedContract.NotificationDays = int.Parse(radContractNotificationDays.Text);
            mappedContract.ExtensionDate = extensionDate;
            mappedContract.CancellationDate = cancellationDate;
            mappedContract.ExpiredDate = expiredDate;
            mappedContract.ShowNegative = radContractShowNegative.Checked;
            mappedContract.FinancingPartnerId = financingPartnerId;

            mappedContract.AgreementNumber = radAgreementNumber.Text;
            mappedContract.ContractNumber = radContractNumber.Text;
            // As in CreateContract, the dropdown index is cast straight to ContractType.
            mappedContract.Type = (CustomerContracts.Contracts.Enums.ContractType)RadDropContractType.SelectedIndex;

            mappedContract.FinacingRate = decimal.Parse(radTextBoxFinancingRate.Text);
            mappedContract.Indexing = int.Parse(radIndexingTextBox.Text);

            // The response is returned without updating contractData from it.
            var response = await customerContractsService.UpdateContract(mappedContract);
            return response;
        }

        /// <summary>
        /// Puts all errors under one key, the order ID as text. Each error carries its code and
        /// message, and the dialog title comes from the form's Text.
        /// </summary>
        private void ShowErrors(List<CommonDTO.ErrorDTO> errors, int orderId)
        {
            Dictionary<string, List<WPFDialogs.Presentation.Error>> showError = new Dictionary<string, List<WPFDialogs.Presentation.Error>>
                            {
                                { orderId.ToString(), errors.Select(x => new WPFDialogs.Presentation.Error(x.ErrorCode.ToString(), x.Message)).ToList() }

                            };

            dialogHandler.ShowErrors(showError, this.Text);
        }
    }
}

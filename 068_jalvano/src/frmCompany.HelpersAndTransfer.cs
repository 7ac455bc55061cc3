/*
 * Saves a company's transfer settings and supplies small helpers for the company form. GetUtcDate
 * and GetAgreementDisplayName are static converters for picker values and agreement names.
 * SaveCompanyTransferAsync builds a transfer record from the checkbox, date picker and target
 * combo. It compares that record with the cached TransferInfo, calls the transfer client only when
 * something changed, and stores the returned record back into TransferInfo.
 */
using CompanyService.Contracts.DTOs;
using jalvoTra;
using System;
using System.Data;
using System.Threading.Tasks;
using Telerik.WinControls.UI;

namespace jalvano
{
    public partial class frmCompany : mdiChild
    {


        /// <summary>
        /// Returns null when the picker is empty. Otherwise it relabels the picked value as UTC
        /// without shifting it, so 10:00 stays 10:00 with Kind set to Utc.
        /// </summary>
        internal static System.Nullable<DateTime> GetUtcDate(RadDateTimePicker dtp)
        {
            System.Nullable<DateTime> nullableValue = dtp.NullableValue;
            System.Nullable<DateTime> result;
            if (nullableValue.HasValue)
            {
                result = new System.Nullable<System.DateTime>(System.DateTime.SpecifyKind(dtp.NullableValue.Value, DateTimeKind.Utc));
            }
            else
            {
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Names outside the four known cases, null included, are returned unchanged.
        /// </summary>
        internal static string GetAgreementDisplayName(string name)
        {
            switch (name)
            {
                case "zalmenixStandard":
                    return "zalmenix standard";
                case "zalmenixSpecial":
                    return "zalmenix special";
                case "Supplier":
                    return "Leverandør";
                case "NoAgreement":
                    return "Ingen aftale";
                default:
                    return name;
            }
        }
        private class ComboboxItem
        {
            public string Name
            {
                get;
                set;
            }
            public int Value
            {
                get;
                set;
            }
        }
        private class LeadEmailParameter
        {
            public string Selectedsalesman { get; set; }

            public string CaptionProgram { get; set; }

            public string ContactName { get; set; }

            public string ContactCompanyName { get; set; }

            public string Email { get; set; }

            public string Name { get; set; }

            public DataRow CompanyRow { get; set; }

            public DateTime Leads_datetime { get; set; }

            public string Leads_location { get; set; }


            public string Leads_comment { get; set; }
        }
        private async Task SaveCompanyTransferAsync(int companyId)
        {
            // Id is 0 when no record is cached yet. Date and target are null when the box is
            // unchecked, and the target is also null when no company is selected.
            CompanyTransferDTO dto = new CompanyTransferDTO
            {
                Id = this.TransferInfo?.Id ?? 0,
                WLOperatorID = Helper.loginResult.System.WLOperatorId,
                CompanyID = companyId,
                Transfer = this.TransferCheckBox.Checked,
                TransferDate = this.TransferCheckBox.Checked ? new DateTime?(this.TransferDatePicker.Value) : null,
                TransferTo = (this.TransferCheckBox.Checked ? ((elbeLix.Company)this.TransferToCompanyCombo.SelectedItem)?.Id : null)
            };
            if (this.TransferInfo != null)
            {
                DateTime? transferDate = this.TransferInfo.TransferDate;
                DateTime? transferDate2 = dto.TransferDate;
                // Flag, date and target must all match the cached record, with two nulls counting
                // as equal. If nothing changed, the method returns without calling the server.
                if (this.TransferInfo.Transfer == dto.Transfer && ((transferDate.HasValue == transferDate2.HasValue) ? (!(transferDate.HasValue && transferDate2.HasValue) || transferDate.GetValueOrDefault() == transferDate2.GetValueOrDefault()) : false) && (this.TransferInfo.TransferTo == dto.TransferTo & this.TransferInfo.TransferTo.HasValue == dto.TransferTo.HasValue))
                {
                    return;
                }
                // The server's reply replaces TransferInfo, so the next save compares against the
                // stored state.
                CompanyTransferDTO companyTransferDTO = await this.companyTransferClient.UpdateCompanyTransferInfo(dto);
                CompanyTransferDTO companyTransferDTO3 = this.TransferInfo = companyTransferDTO;

                return;
            }
            // With no cached record, one is created only when the box is checked. An unchecked box
            // saves nothing.
            if (dto.Transfer)
            {
                CompanyTransferDTO companyTransferDTO2 = await this.companyTransferClient.CreateCompanyTransferInfo(dto);
                CompanyTransferDTO companyTransferDTO3 = this.TransferInfo = companyTransferDTO2;

                return;
            }
        }
    }
}

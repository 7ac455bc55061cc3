/*
 * Tests the SIP extension detail dialog's validation and the extension history served by
 * SIPExtensionSystemService. The detail test drives SIPExtensionDetailViewModel with no window and
 * only an event aggregator. The history test reads paged history kept by a StandIn and older
 * history from a LegacyHistory repository, both through the service that ExtensionSetup.Service
 * builds.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using ErpService.Contracts.DTO;
using SIPExtensionSystem.Presentation;
using SIPExtensionSystem.ViewModels.Dialogs;
using Xunit;

namespace Enterprise.Tests.SipExtensions
{
    public class SIPExtensionDetailAndHistoryTests
    {
        [Fact]
        public void Ok_keeps_the_detail_open_and_shows_every_failed_check()
        {
            var detail = new SIPExtensionDetailViewModel(new EventAggregator(), null, null);
            detail.SelectedSIPExtension = new SIPExtension { Night = false, Trunk = false, EmailAddress = "not-an-address" };

            detail.Ok();

            // All three messages show after one Ok, so every failing check is reported at once and
            // not only the first.
            Assert.Equal((true, true, true), (detail.NatMessageVisible, detail.EmailMessageVisible, detail.StateMessageVisible));

            detail.SelectedSIPExtension.Trunk = true;
            detail.SelectedSIPExtension.EmailAddress = "kim@example.com";
            detail.Ok();

            // With the trunk flag set and a well-formed address, the NAT and e-mail messages clear
            // while the state message stays on.
            Assert.Equal((false, false, true), (detail.NatMessageVisible, detail.EmailMessageVisible, detail.StateMessageVisible));
        }

        /// <remarks>The history dialog's Show sets WPF window styles, which Mono lacks, so its
        /// paging is tested through the service it calls. The old history stays on an in-memory ERP
        /// repository: the ERP service answers {"value":…}, which the stand-in doesn't give.</remarks>
        [Fact]
        public async Task History_comes_paged_from_the_gateway_and_old_history_from_the_erp_service()
        {
            using var standIn = new StandIn();
            // The path holds company 7 and extension 2, and both history items are kept under it.
            standIn.Seed(ExtensionSetup.Path + "/7/2/History",
                new { id = 11, sipExtensionId = 2, columnName = "Name", oldValue = "Lab", newValue = "Lab 2", lastEditUser = "kim" },
                new { id = 12, sipExtensionId = 2, columnName = "Host", oldValue = "a", newValue = "b", lastEditUser = "kim" });
            var legacy = new LegacyHistory();
            legacy.Rows.Add(new DataHistoryDTO { Id = 8, TableName = "SIPExtensions", TableRowId = 2, ColumnName = "Host", OldValue = "a", NewValue = "b", LastEdit = new DateTime(2019, 5, 1) });
            var service = ExtensionSetup.Service(standIn, legacy);

            // With the arguments 1 and "Name", one page results, holding only the Name change; the
            // Host change is left out.
            var (rows, pages) = await service.GetSIPExtensionHistory(7, 2, 1, "Name");
            var old = await service.GetSIPExtensionOldHistory(2);

            Assert.Equal(1, pages);
            var row = Assert.Single(rows);
            Assert.Equal((2, "Lab", "Lab 2", "kim"), (row.SIPExtensionId, row.OldValue, row.NewValue, row.LastEditUser));
            // The ERP lookup goes by table name and row id, recorded as "SIPExtensions/2". The
            // legacy row's TableRowId comes back as SIPExtensionId.
            Assert.Equal("SIPExtensions/2", legacy.AskedFor);
            var oldRow = Assert.Single(old);
            Assert.Equal((8, 2, "Host", "b"), (oldRow.Id, oldRow.SIPExtensionId, oldRow.ColumnName, oldRow.NewValue));
        }
    }
}

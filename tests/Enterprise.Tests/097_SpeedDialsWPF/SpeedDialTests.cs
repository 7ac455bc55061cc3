using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using SIPExtensionSystem.Contracts.DTOs;
using SpeedDialsWPF.Presentations;
using WpfControls;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.SpeedDials
{
    public class SpeedDialTests
    {
        private readonly SpeedDialSetup setup = new SpeedDialSetup();

        private static ResponseDTO<T> Ok<T>(T data) => new ResponseDTO<T>(data);

        private SpeedDialSetup WithBooksAndDials()
        {
            setup.Gateway
                .On("GET /Contact/v1/SpeedDialPhoneBooks/3", _ => Ok(new List<SpeedDialPhoneBookDTO> { new() { Id = 7, Company = 3, Name = "Sales" } }))
                .On("GET /Contact/v1/SpeedDials/3", _ => Ok(new List<SpeedDialDTO>
                {
                    new() { Id = 1, Company = 3, Extension = 200, Name = "Anna", Number = "555", SpeedDialPhoneBookId = 7 },
                    new() { Id = 2, Company = 3, Extension = 201, Name = "Bo", Number = "556" },
                }));
            return setup;
        }

        [Fact]
        public async Task Loading_the_speed_dials_names_their_phone_books_and_marks_them_unchanged()
        {
            var screen = WithBooksAndDials().SpeedDialList();

            await screen.LoadData();

            Assert.Equal(new[] { (1, 200m, "Anna", "Sales"), (2, 201m, "Bo", (string)null) },
                screen.SpeedDials.Select(x => (x.Id, x.Extension, x.Name, x.SpeedDialPhoneBookName)));
            Assert.All(screen.SpeedDials, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.Empty(setup.Errors.Shown);
        }

        [Fact]
        public async Task Saving_sends_updates_and_deletes_and_keeps_the_servers_copy()
        {
            var screen = WithBooksAndDials().SpeedDialList();
            setup.Gateway
                .On("PUT /Contact/v1/SpeedDials", body => { var dto = Gateway.Read<SpeedDialDTO>(body); dto.LastEditUser = "server"; return Ok(dto); })
                .On("DELETE /Contact/v1/SpeedDials/3/2", _ => new ResponseDTO(true));
            await screen.LoadData();
            screen.SpeedDials.Single(x => x.Id == 1).Number = "999";
            screen.SpeedDials.Single(x => x.Id == 2).ObjectState = ObjectState.Deleted;

            Assert.True(await screen.SaveData());

            var kept = Assert.Single(screen.SpeedDials);
            Assert.Equal(("999", "server", "Sales", ObjectState.Unchanged), (kept.Number, kept.LastEditUser, kept.SpeedDialPhoneBookName, kept.ObjectState));
            Assert.Contains(setup.Gateway.Calls, x => x.StartsWith("PUT /Contact/v1/SpeedDials {") && x.Contains("\"Number\":\"999\""));
            Assert.Contains("DELETE /Contact/v1/SpeedDials/3/2", setup.Gateway.Calls);
        }

        [Fact]
        public async Task A_refused_save_shows_the_errors_by_name_and_id_and_keeps_the_edit()
        {
            var screen = WithBooksAndDials().SpeedDialList();
            setup.Gateway.On("PUT /Contact/v1/SpeedDials", _ => Gateway.Refused("Extension taken"));
            await screen.LoadData();
            screen.SpeedDials[1].Extension = 200;

            Assert.False(await screen.SaveData());

            var error = Assert.Single(Assert.Single(setup.Errors.Shown)["Bo - 2"]);
            Assert.Equal("Extension taken", error.Message);
            Assert.Equal(ObjectState.Modified, screen.SpeedDials[1].ObjectState);
        }

        [Theory]
        [InlineData(null, 202)]
        [InlineData(300, 300)]
        public async Task A_new_speed_dial_takes_the_next_extension_but_not_below_the_start(int? start, int expected)
        {
            var screen = WithBooksAndDials().SpeedDialList();
            await screen.LoadData();
            screen.ProgramDefinition = new ProgramDefinition { ExtensionStartNo = start };
            setup.Dialogs.Edit = x => ((SpeedDial)x).SpeedDialPhoneBookId = 7;

            screen.HandleNewEvent();

            var added = screen.SpeedDials.Last();
            Assert.Equal((expected, ObjectState.Added, "Sales"), ((int)added.Extension, added.ObjectState, added.SpeedDialPhoneBookName));
        }

        [Fact]
        public async Task A_cancelled_edit_restores_the_row_and_its_state()
        {
            var screen = WithBooksAndDials().SpeedDialList();
            await screen.LoadData();
            setup.Dialogs.Edit = x => ((SpeedDial)x).Name = "Changed";
            setup.Dialogs.Answer = System.Windows.Forms.DialogResult.Cancel;

            screen.RowDoubleClick(screen.SpeedDials[0]);

            Assert.Equal(("Anna", ObjectState.Unchanged), (screen.SpeedDials[0].Name, screen.SpeedDials[0].ObjectState));
        }

        [Fact]
        public async Task Creating_a_phone_book_replaces_it_with_the_servers_copy()
        {
            setup.Gateway
                .On("GET /Contact/v1/SpeedDialPhoneBooks/3", _ => Ok(new List<SpeedDialPhoneBookDTO>()))
                .On("POST /Contact/v1/SpeedDialPhoneBooks", body => { var dto = Gateway.Read<SpeedDialPhoneBookDTO>(body); dto.Id = 41; return Ok(dto); });
            var screen = setup.PhoneBookList();
            await screen.LoadData();
            setup.Dialogs.Edit = x => ((SpeedDialPhoneBook)x).Name = "Support";
            screen.HandleNewEvent();

            Assert.True(await screen.SaveData());

            var book = Assert.Single(screen.PhoneBooks);
            Assert.Equal((41, 3, "Support", ObjectState.Unchanged), (book.Id, book.Company, book.Name, book.ObjectState));
        }

        [Fact]
        public async Task Loading_extensions_names_books_and_sip_extensions()
        {
            setup.Gateway
                .On("GET /Contact/v1/SpeedDialPhoneBooks/3", _ => Ok(new List<SpeedDialPhoneBookDTO> { new() { Id = 7, Company = 3, Name = "Sales" } }))
                .On("GET /SIPExtension/v1/SIPExtensions/3?showSimple=true", _ => Ok(new List<SIPExtensionSimpleDTO> { new() { Id = 9, Company = 3, Extension = 100, Name = "Desk" } }))
                .On("GET /Contact/v1/SpeedDialPhoneBookExtensions/3", _ => Ok(new List<SpeedDialPhoneBookExtensionDTO> { new() { Id = 5, SpeedDialPhoneBookId = 7, SIPExtensionId = 9 } }));
            var screen = setup.ExtensionList();

            await screen.LoadData();

            var ext = Assert.Single(screen.Extensions);
            Assert.Equal(("Sales", "Desk", ObjectState.Unchanged), (ext.SpeedDialPhoneBookName, ext.SIPExtensionName, ext.ObjectState));
        }

        [Fact]
        public async Task Failed_extension_loads_are_shown_together_and_nothing_is_replaced()
        {
            setup.Gateway
                .On("GET /Contact/v1/SpeedDialPhoneBooks/3", _ => Gateway.Refused("books down"))
                .On("GET /SIPExtension/v1/SIPExtensions/3?showSimple=true", _ => Ok(new List<SIPExtensionSimpleDTO>()))
                .On("GET /Contact/v1/SpeedDialPhoneBookExtensions/3", _ => Gateway.Refused("extensions down"));
            var screen = setup.ExtensionList();

            await screen.LoadData();

            Assert.Equal(new[] { "Load Phone books", "Load Extensions" }, Assert.Single(setup.Errors.Shown).Keys);
            Assert.Empty(screen.Extensions);
        }

        [Fact]
        public async Task History_keeps_the_paging_of_the_gateways_answer()
        {
            setup.Gateway.On("GET /Contact/v1/SpeedDials/3/1/History", _ => new PagedResponseDTO<List<SpeedDialHistoryDTO>>(
                new List<SpeedDialHistoryDTO> { new() { Id = 4, SpeedDialId = 1, ColumnName = "Number", OldValue = "555", NewValue = "999" } }, 2, 1)
                { TotalPages = 3, TotalRecords = 3, NextPage = new Uri("http://127.0.0.1/next") });

            var page = await setup.SpeedDials.GetHistories(3, 1, new PaginationFilter(2, 1));

            var row = Assert.Single(page.Data);
            Assert.Equal(("Number", "555", "999"), (row.ColumnName, row.OldValue, row.NewValue));
            Assert.Equal((2, 1, 3, 3, "http://127.0.0.1/next"), (page.PageNumber, page.PageSize, page.TotalPages, page.TotalRecords, page.NextPage.ToString()));
        }
    }
}

/*
 * Holds the shared test doubles for the identity screens: an edit dialog whose answer and edit
 * each test scripts, and a mapper built from the real IdentityMapperConfiguration profile.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using IdentityService.DTO;
using IdentityWPF.Configurations;
using IdentityWPF.Presentations;
using IdentityWPF.Services.Interfaces;
using WPFDialogs.DialogResults;

namespace Enterprise.Tests.IdentityWPF
{
    /// <summary>Answers the edit dialogs: applies an edit to the shown row, then returns the given response.</summary>
    internal class ScriptedIdentityDialog : IIdentityDialog
    {
        /// <summary>
        /// OK unless a test sets Cancel, so by default every dialog edit is kept.
        /// </summary>
        public System.Windows.Forms.DialogResult Response { get; set; } = System.Windows.Forms.DialogResult.OK;
        /// <summary>
        /// Runs on the shown row before the response is returned, which lets a test change the row
        /// the way a user would in the dialog.
        /// </summary>
        public Action<object> Edit { get; set; } = _ => { };

        /// <summary>
        /// No identity test opens the schedule reset dialog, so reaching it fails the test.
        /// </summary>
        public void ShowScheduleReset() => throw new NotSupportedException();

        public DialogResult ShowEditClientSecret(ClientSecret value, string title)
        {
            Edit(value);
            return new DialogResult(Response);
        }

        public DialogResult ShowEditClientSecretFunction(ClientSecretFunction value, string title, List<Function> functions, List<ClientSecretSimpleDTO> secrets)
        {
            Edit(value);
            return new DialogResult(Response);
        }
    }

    internal static class IdentitySetup
    {
        /// <summary>
        /// Returns a new mapper on each call, so tests share no mapper state.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<IdentityMapperConfiguration>()).CreateMapper();
    }
}

/*
 * Test implementations of the interfaces the token screen and dialog depend on. Each one stores
 * its last argument in a public field and answers with a preset public value. Members the tests
 * never exercise throw NotSupportedException, so an unexpected call fails the test instead of
 * passing quietly. RefreshListener collects the refresh events published through the aggregator.
 */
using ApiClients.IdentityAPI;
using Caliburn.Micro;
using Events;
using IdentityService.DTO;
using PersonalAccessTokens.Dialogs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.AccessTokens
{
    /// <summary>
    /// The token create call with a preset answer: the stand-in keeps the posted token but can't
    /// give the one-time token string the service answers with.
    /// </summary>
    internal class FakePATClient : IPATClient
    {
        /// <summary>
        /// Null until a test sets it, in which case CreateToken completes with null.
        /// </summary>
        public ResponseDTO<string> CreateAnswer;
        /// <summary>
        /// Overwritten on every call, so it holds the last token posted.
        /// </summary>
        public PersonalAccessTokenDTO Created;

        public Task<ResponseDTO<string>> CreateToken(PersonalAccessTokenDTO tokenDTO)
        {
            // Recorded before answering, so a test can inspect the posted token even when the
            // preset answer is a refusal.
            Created = tokenDTO;
            return Task.FromResult(CreateAnswer);
        }

        public Task<ResponseDTO<PersonalAccessTokenDTO>> UpdateToken(PersonalAccessTokenDTO tokenDTO) => throw new NotSupportedException();

        public Task<ResponseDTO<bool>> RevokeToken(int tokenID) => throw new NotSupportedException();

        public Task<ResponseDTO<string>> RegenerateToken(int tokenID, int expirationDays) => throw new NotSupportedException();

        public Task<List<PersonalAccessTokenDTO>> GetTokens(int companyID) => throw new NotSupportedException();
    }

    /// <summary>The user's role functions: the stand-in answers them in its envelope, the client reads a bare list.</summary>
    internal class FakeRoleClient : IRoleClient
    {
        /// <summary>
        /// Both reads return this same list instance, whatever employee is asked for.
        /// </summary>
        public List<Function> Functions = new List<Function>();

        public Task<List<Function>> GetFunctions() => Task.FromResult(Functions);

        /// <summary>
        /// The employeeID argument is ignored.
        /// </summary>
        public Task<List<Function>> GetFunctionsByUser(int employeeID) => Task.FromResult(Functions);
    }

    /// <summary>Records the error lists the screens show.</summary>
    internal class FakeDialogHandler : IDialogHandler
    {
        /// <summary>
        /// Null until ShowErrors runs; after that it is the very dictionary that was passed, keyed
        /// by title.
        /// </summary>
        public Dictionary<string, List<Error>> ShownErrors;

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null)
        {
            ShownErrors = errors;
            // No dialog result is produced; callers always get null.
            return null;
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        /// <summary>
        /// Only the overload taking a dictionary of Error lists records anything; the other
        /// ShowErrors overloads throw.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<CommonDTO.ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, List<CommonDTO.ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }

    /// <summary>Answers the create dialog with a preset result and records what was asked.</summary>
    internal class FakePATDialog : IPATDialog
    {
        public DialogResult<PersonalAccessTokenDTO> CreateAnswer;
        /// <summary>
        /// Null until the dialog is asked, so a test can tell "never shown" apart from "shown with
        /// default values".
        /// </summary>
        public (PersonalAccessTokenDTO Token, int CompanyID, int WLOperatorID, int EmployeeID)? CreateAsked;

        public Task<DialogResult<PersonalAccessTokenDTO>> ShowCreateTokenDialog(PersonalAccessTokenDTO tokenDTO, int companyID, int wloperatorID, int employeeID)
        {
            // Records all four arguments in the dialog's parameter order before returning the
            // preset answer.
            CreateAsked = (tokenDTO, companyID, wloperatorID, employeeID);
            return Task.FromResult(CreateAnswer);
        }

        public DialogResult<int> ShowRegenerateTokenDialog(PersonalAccessTokenDTO tokenDTO) => throw new NotSupportedException();
    }

    /// <summary>A window manager with no windows.</summary>
    internal class NoWindowManager : IWindowManager
    {
        /// <summary>
        /// Opening any window or dialog throws, so a test that reaches one fails.
        /// </summary>
        public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();

        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();
    }

    internal class RefreshListener : IHandle<RefreshEvent>
    {
        /// <summary>
        /// Holds the events in the order Handle received them.
        /// </summary>
        public List<RefreshEvent> Received = new List<RefreshEvent>();

        public void Handle(RefreshEvent message) => Received.Add(message);
    }
}

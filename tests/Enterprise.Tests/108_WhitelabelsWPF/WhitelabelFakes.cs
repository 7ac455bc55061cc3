/*
 * Test doubles and setup for the whitelabel screens. WLSetup.Loaded seeds a StandIn. WLSetup.List
 * wires the value list screen from real repositories and services over one HttpClient whose
 * handler is a WLGateway, and applies the website 3 filter. WLGateway records every call as
 * "METHOD path" and may answer chosen calls with a canned failed response. WLErrorRecorder and
 * WLDialogs answer the screen's dialogs without windows. Repository reads through a plain
 * HttpClient so checks leave the gateway's record alone, and Until polls for the results of async
 * void handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using Telerik.Windows.Controls;
using WhitelabelService.Contracts.DTOs;
using WhitelabelsWPF.Configurations;
using WhitelabelsWPF.Interfaces;
using WhitelabelsWPF.Presentations;
using WhitelabelsWPF.Repositories;
using WhitelabelsWPF.Services;
using WhitelabelsWPF.ViewModels;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.Whitelabels
{
    /// <summary>
    /// Sends every request on to the stand-in and keeps the calls, except the calls told to fail:
    /// those get the service's refusal (a failed ResponseDTO), which the stand-in does not give for them.
    /// </summary>
    internal class WLGateway : DelegatingHandler
    {
        /// <summary>
        /// Keyed by "METHOD path", with the same form SendAsync builds for each request.
        /// </summary>
        private readonly Dictionary<string, string> refusals = new();

        /// <summary>
        /// Calls that are not refused go on to a real HttpClientHandler, which reaches the
        /// StandIn's host.
        /// </summary>
        public WLGateway() : base(new HttpClientHandler()) { }

        /// <summary>
        /// Calls are kept in the order they are sent, as "GET /office/...".
        /// </summary>
        public List<string> Calls { get; } = new();

        public WLGateway Refuse(string call, string body)
        {
            // A second Refuse for the same call replaces the body. Returning this allows chaining
            // after the constructor.
            refusals[call] = body;
            return this;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var call = request.Method + " " + request.RequestUri.AbsolutePath;
            // Requests may be sent from several tasks at once, and List is not thread-safe, hence
            // the lock around the add.
            lock (Calls)
                Calls.Add(call);
            // A refused call never reaches the server. It gets HTTP 200 with the JSON body, so
            // only the response content signals the failure.
            return refusals.TryGetValue(call, out var body)
                ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") })
                : base.SendAsync(request, cancellationToken);
        }
    }

    /// <summary>Records what each error dialog would show: the codes, or the keys of grouped errors.</summary>
    internal class WLErrorRecorder : IDialogHandler
    {
        /// <summary>
        /// One inner list per dialog shown, holding codes, keys or messages depending on the
        /// overload.
        /// </summary>
        public List<List<string>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null)
        {
            Shown.Add(new List<string> { error.Code });
            // Returning null gives the caller no dialog result to act on.
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            // The keys are the group names, such as a row's name "Title".
            Shown.Add(errors.Keys.ToList());
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors.Keys.ToList());
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // This overload records each error's Message.
            Shown.Add(errors.ConvertAll(x => x.Message));
            return null;
        }

        /// <summary>
        /// History dialogs are not answered. Any test that reaches one fails with
        /// NotSupportedException.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    /// <summary>The screen's two dialogs, answered by the test.</summary>
    internal class WLDialogs : IWhtelabelDialogHandler
    {
        /// <summary>
        /// Edit and Duplicate start null. A test that opens a dialog without setting the matching
        /// function gets a NullReferenceException.
        /// </summary>
        public Func<WLWebsiteConfigValue, DialogResult<WLWebsiteConfigValue>> Edit { get; set; }
        public Func<List<WLWebsiteConfigValue>, DialogResult<KeyValuePair<int, List<WLWebsiteConfigValue>>>> Duplicate { get; set; }

        /// <summary>
        /// Only the value is passed on. Configs, title and theme are ignored.
        /// </summary>
        public DialogResult<WLWebsiteConfigValue> ShowEdit(WLWebsiteConfigValue value, List<WLWebsiteConfigSimpleDTO> configs, string title, Theme theme) => Edit(value);

        /// <summary>
        /// Only the current values reach the test. The returned key is the chosen operator id.
        /// </summary>
        public DialogResult<KeyValuePair<int, List<WLWebsiteConfigValue>>> ShowDuplicateValues(List<WLOperatorSimpleDTO> wlOperators, List<WLWebsiteConfigSimpleDTO> wlConfigs, List<WLWebsiteConfigValue> currentValues, int wlOperatorId, int websiteConfigId, string title, Theme theme) => Duplicate(currentValues);
    }

    /// <summary>A window manager whose "window" is the given action run on the dialog's view model.</summary>
    internal class WLWindow : IWindowManager
    {
        private readonly Action<object> user;

        public WLWindow(Action<object> user) => this.user = user;

        public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            // The action runs synchronously on the dialog's view model, and the dialog always
            // reports true.
            user(rootModel);
            return true;
        }

        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();
    }

    internal static class WLSetup
    {
        /// <summary>
        /// Values for a website sit below this path by operator, as in "/1" for seeding and
        /// "/1/3/12" for one value.
        /// </summary>
        public const string Values = "/office/Whitelabels/v1/WebsiteConfigValues";

        /// <summary>Operator 1 (the settings' WLoperatorID) has website 3 ("shop") with two values; operator 5 is another.</summary>
        public static StandIn Loaded()
        {
            var standIn = new StandIn();
            // Operator 1 has two websites; only website 3 gets values below.
            standIn.Seed("/office/Whitelabels/v1/WebsiteConfigs", new { id = 3, wlOperatorId = 1, subdomain = "shop" }, new { id = 4, wlOperatorId = 1, subdomain = "blog" });
            // Both values belong to website 3 and are seeded under operator 1's path.
            standIn.Seed(Values + "/1", new { id = 11, wlWebsiteConfigId = 3, name = "ButtonColor", value = "0xFF000000" }, new { id = 12, wlWebsiteConfigId = 3, name = "Title", value = "Shop" });
            // Operator 5 is the target that the duplicate test picks.
            standIn.Seed("/office/Whitelabels/v1/WLOperators", new { id = 1, name = "Us" }, new { id = 5, name = "Them" });
            return standIn;
        }

        public static IMapper Mapper()
        {
            var configuration = new MapperConfiguration(c => c.AddProfile<WhitelabelMapperConfiguration>());
            // AssertConfigurationIsValid throws on any unmapped destination member, so a mapping
            // gap fails setup instead of leaving a field empty.
            configuration.AssertConfigurationIsValid();
            return configuration.CreateMapper();
        }

        /// <summary>
        /// A plain HttpClient bypasses any WLGateway, so these reads are never recorded or refused.
        /// </summary>
        public static WLWebsiteConfigValueRepository Repository(StandIn standIn) => new WLWebsiteConfigValueRepository(new HttpClient(), standIn.Configuration);

        public static WLWebsiteConfigValueListViewModel List(StandIn standIn, IDialogHandler dialogs, WLDialogs wlDialogs = null, WLGateway gateway = null)
        {
            // One client is shared by all three repositories, so the gateway sees every request
            // the screen makes.
            var http = new HttpClient(gateway ?? new WLGateway());
            var configuration = standIn.Configuration;
            var screen = new WLWebsiteConfigValueListViewModel(configuration, new EventAggregator(),
                new WLWebsiteConfigValueService(new WLWebsiteConfigValueRepository(http, configuration), Mapper()), dialogs,
                new WLWebsiteConfigService(new WLWebsiteConfigRepository(http, configuration)),
                wlDialogs ?? new WLDialogs(), new WLOperatorRepository(http, configuration));
            // The filter is applied before returning, so LoadData reads website 3's values.
            screen.HandleFiltering("WebsiteId", new List<string> { "3" });
            return screen;
        }

        /// <summary>The screens' menu handlers are async void; this waits until their work shows.</summary>
        public static async Task Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 10 ms. After five seconds it returns without signalling a timeout,
            // leaving the caller's asserts to fail.
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(5))
                await Task.Delay(10);
        }
    }
}

/*
 * Helpers shared by the SIP extension state tests. ScriptedDialog replaces the detail dialog: it
 * runs the given script on the row, which may edit it, and returns the script's answer with that
 * same row. Its history dialog always throws. StatesSetup supplies the route path and a StandIn
 * configured with WLoperatorID 3. It also builds a real SIPExtensionStatesService from two clients
 * that share one HttpClient, plus a mapper from the module's mapping profile.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using SIPExtensionStates.Clients;
using SIPExtensionStates.Configurations;
using SIPExtensionStates.Interfaces.Dialogs;
using SIPExtensionStates.Presentation;
using SIPExtensionStates.Services;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace Enterprise.Tests.SipStates
{
    /// <summary>Answers the detail dialog with a script that may edit the row; no window is shown.</summary>
    internal class ScriptedDialog : ISIPExtensionStatesDialog
    {
        private readonly Func<SIPExtensionState, System.Windows.Forms.DialogResult> script;

        public ScriptedDialog(Func<SIPExtensionState, System.Windows.Forms.DialogResult> script)
        {
            // A null script is accepted, but then showing the detail dialog throws, because the
            // script is called unconditionally.
            this.script = script;
        }

        /// <summary>
        /// The row passed in is returned as the result, so the script's edits are made on the
        /// caller's own object.
        /// </summary>
        public DialogResult<SIPExtensionState> ShowSIPExtensionStatesDetailDialog(SIPExtensionState value, int wlOperatorId, Theme telerikTheme, string title)
            => new DialogResult<SIPExtensionState>(script(value), value);

        public Task<DialogResult> ShowSIPExtensionStatesViewHistoryDialog(SIPExtensionState sipExtensionState, Theme telerikTheme) => throw new NotSupportedException();
    }

    internal static class StatesSetup
    {
        /// <summary>
        /// Tests seed and read the StandIn's stored states under this path.
        /// </summary>
        public const string Path = "/office/SIPExtension/v1/SIPExtensionStates";

        /// <summary>The stand-in with the program's settings for white-label operator 3.</summary>
        public static StandIn StandIn() => new StandIn(new Dictionary<string, string> { ["WLoperatorID"] = "3" });

        public static SIPExtensionStatesService Service(StandIn standIn)
        {
            // Both clients are given this same HttpClient.
            var http = new HttpClient();
            var mapper = new MapperConfiguration(c => c.AddProfile<SIPExtensionStatesMappingConfiguration>()).CreateMapper();
            return new SIPExtensionStatesService(new SIPExtensionStateClient(http, standIn.Configuration),
                new SIPExtensionStatesClient(http, standIn.Configuration), mapper);
        }
    }
}

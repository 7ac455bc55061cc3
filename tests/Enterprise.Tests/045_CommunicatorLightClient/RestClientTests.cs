/*
 * Checks the REST clients against a RecordingHandler. Each test builds a client on an HttpClient
 * over that handler, with a one-key configuration pointing at BaseUrl, makes one call, and then
 * compares the recorded method, path and body or inspects the parsed response. Table-driven
 * theories pin the request shape of every AsteriskClient operation and the CommunicatorClient
 * lookups. Single facts cover how envelopes, server faults, non-JSON and empty bodies become
 * responses, the token call of AuthenticationClient, and the Autofac module that registers all
 * clients and websockets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using AsteriskService.Services.DTO;
using AsteriskService.Services.DTO.Events;
using Authentication;
using Autofac;
using Communicator.Light.Client.Clients;
using Communicator.Light.Client.DependencyInejction;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Interfaces.WebSockets;
using Communicator.Light.Client.WebSockets;
using Communicator.Services.DTO;
using Microsoft.Extensions.Configuration;
using Xunit;
using static Enterprise.Tests.CommunicatorLightClient.CommunicatorTestSupport;

namespace Enterprise.Tests.CommunicatorLightClient
{
    public class RestClientTests
    {
        /// <summary>
        /// The smallest success envelope; the request-shape theory checks only what was sent, so
        /// any reply that parses will do.
        /// </summary>
        private const string Ok = "{\"Success\":true,\"Data\":true}";

        /// <summary>
        /// Packs one theory row. The element order must match the parameters of
        /// Asterisk_calls_send_their_method_path_and_body, and the parameter's delegate type gives
        /// each lambda its type, so no cast is needed.
        /// </summary>
        private static object[] Row(Func<AsteriskClient, Task> call, string method, string path, string body)
            => new object[] { call, method, path, body };

        /// <summary>
        /// Bodies are compared as exact strings, so property names, their casing and order, and
        /// explicit null fields all count. The company travels in the body, while the extension or
        /// queue goes in the path. ReloadExtension is expected to send no content, so its body is
        /// null.
        /// </summary>
        public static IEnumerable<object[]> AsteriskCalls()
        {
            yield return Row(c => c.SetDND(5, "101"), "PUT", "/api/AsteriskService/v2/Extensions/101/DND", "{\"company\":5}");
            yield return Row(c => c.RemoveDND(5, "101"), "DELETE", "/api/AsteriskService/v2/Extensions/101/DND", "{\"company\":5}");
            yield return Row(c => c.SetPause(5, "101"), "PUT", "/api/AsteriskService/v2/Extensions/101/Pause", "{\"company\":5}");
            yield return Row(c => c.RemovePause(5, "101"), "DELETE", "/api/AsteriskService/v2/Extensions/101/Pause", "{\"company\":5}");
            yield return Row(c => c.MakeCall(5, "101", "102"), "POST", "/api/AsteriskService/v2/Calls",
                "{\"company\":5,\"from\":\"101\",\"to\":\"102\",\"fromDescription\":null,\"toDescription\":null}");
            yield return Row(c => c.AddMemberToQueue(5, "600", "101", 2), "POST", "/api/AsteriskService/v2/Queues/600/Members",
                "{\"company\":5,\"extension\":\"101\",\"priority\":2}");
            yield return Row(c => c.RemoveMemberFromQueue(5, "600", "SIP/101"), "DELETE", "/api/AsteriskService/v2/Queues/600/Members",
                "{\"company\":5,\"iface\":\"SIP/101\"}");
            yield return Row(c => c.AddMemberToLinearQueue(5, "600", "101", 3, null), "POST", "/api/AsteriskService/v2/LinearQueues/600/Members",
                "{\"company\":5,\"extension\":\"101\",\"position\":3,\"priority\":null}");
            yield return Row(c => c.SetCallForward(5, "101", "4512345678"), "PUT", "/api/AsteriskService/v2/Extensions/101/CallForward",
                "{\"company\":5,\"callForwardExtension\":\"4512345678\"}");
            yield return Row(c => c.RemoveCallForward(5, "101"), "DELETE", "/api/AsteriskService/v2/Extensions/101/CallForward", "{\"company\":5}");
            yield return Row(c => c.LogCallForwardPBX(5, 73811, "101", "0", 0, true), "POST", "/api/AsteriskService/v2/LogCallForwardPBX",
                "{\"company\":5,\"employeeId\":73811,\"extension\":\"101\",\"callForwardExtension\":\"0\",\"scheduleID\":0,\"isRemoved\":true}");
            yield return Row(c => c.SetDualCall(5, "101", "102"), "PUT", "/api/AsteriskService/v2/Extensions/101/Dual",
                "{\"company\":5,\"dualExtension\":\"102\"}");
            yield return Row(c => c.RemoveDualCall(5, "101"), "DELETE", "/api/AsteriskService/v2/Extensions/101/Dual",
                "{\"company\":5,\"dualExtension\":null}");
            yield return Row(c => c.ReloadExtension(5, "101"), "POST", "/api/AsteriskService/v2/Extensions/101/Reload", null);
            // The switch rows expect "Extension=...&Leg=..." and "Extension=...&State=..." as a
            // path segment after a slash, with no question mark in front.
            yield return Row(c => c.ToggleSwitchLeg(5, "700", "2"), "POST", "/api/AsteriskService/v2/Switch/Extension=700&Leg=2", "{\"company\":5}");
            yield return Row(c => c.ToggleSwitchBoxLeg(5, "700", "1"), "POST", "/api/AsteriskService/v2/SwitchBox/Extension=700&State=1", "{\"company\":5}");
            yield return Row(c => c.GetCurrentStates(5, new List<string> { "PeerStateEvent" }), "POST", "/api/AsteriskService/v2/CurrentStates",
                "{\"company\":5,\"eventTypes\":[\"PeerStateEvent\"]}");
        }

        [Theory]
        [MemberData(nameof(AsteriskCalls))]
        public async Task Asterisk_calls_send_their_method_path_and_body(Func<AsteriskClient, Task> call, string method, string path, string body)
        {
            var handler = new RecordingHandler(HttpStatusCode.OK, Ok);
            var client = new AsteriskClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));

            await call(client);

            // Assert.Single also proves the call made exactly one request. The tuple comparison
            // then checks method, path and body together.
            var sent = Assert.Single(handler.Calls);
            Assert.Equal((method, path, body), sent);
        }

        [Fact]
        public async Task Current_states_come_back_as_their_concrete_event_classes_and_unknown_types_as_null()
        {
            // The three Data entries test dispatch on the Type field. The first is a known peer
            // event whose enum is given by name and which carries an attribute dictionary, the
            // second is a queue event, and the third has a type name no class matches.
            var handler = new RecordingHandler(HttpStatusCode.OK,
                "{\"Success\":true,\"Data\":[" +
                "{\"Type\":\"PeerStateEvent\",\"CompanyID\":5,\"Extension\":\"101\",\"IpAddress\":\"127.0.0.1\",\"State\":\"Unreachable\",\"Attributes\":{\"RawStatus\":\"Registered\"}}," +
                "{\"Type\":\"QueueMemberAddedEvent\",\"Queue\":\"600\",\"Member\":\"101\",\"Penalty\":2}," +
                "{\"Type\":\"NoSuchEvent\"}]}");
            var client = new AsteriskClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));

            // Null is passed for the event types; only the parsing of the canned reply is checked.
            var response = await client.GetCurrentStates(5, null);

            Assert.True(response.Success);
            var peer = Assert.IsType<PeerStateEvent>(response.Data[0]);
            Assert.Equal(("101", PeerState.Unreachable, 5, "Registered"), (peer.Extension, peer.State, peer.CompanyID, peer.Attributes["RawStatus"]));
            Assert.Equal("PeerStateEvent", peer.Type);
            var member = Assert.IsType<QueueMemberAddedEvent>(response.Data[1]);
            Assert.Equal(("600", "101", 2), (member.Queue, member.Member, member.Penalty));
            // The unknown type leaves null in its slot instead of being dropped, so positions
            // still line up with the order of the server's list.
            Assert.Null(response.Data[2]);
        }

        [Fact]
        public async Task A_body_that_is_not_the_envelope_becomes_a_failed_response_with_the_status_code()
        {
            // An HTML body cannot be parsed as the envelope. The client is expected to build its
            // own fault carrying the HTTP status, 502, and a fixed error text.
            var handler = new RecordingHandler(HttpStatusCode.BadGateway, "<html>Bad gateway</html>");
            var client = new AsteriskClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));

            var response = await client.SetDND(5, "101");

            Assert.False(response.Success);
            Assert.Equal(502, response.Fault.ErrorStatusCode);
            Assert.Equal("Could not DeserializeObject", response.Fault.Error);
        }

        [Fact]
        public async Task An_empty_body_becomes_a_failed_response_with_the_status_code()
        {
            // An empty body at 503 must also give a failed response, not a null one, with the
            // status in the fault.
            var handler = new RecordingHandler(HttpStatusCode.ServiceUnavailable, "");
            var client = new AsteriskClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));

            var response = await client.SetDND(5, "101");

            Assert.False(response.Success);
            Assert.Equal(503, response.Fault.ErrorStatusCode);
        }

        [Fact]
        public async Task A_server_fault_is_passed_on_as_sent()
        {
            // When the body is a valid envelope with Success false, its fault fields come back
            // unchanged, including the ErrorStatusCode written in the body.
            var handler = new RecordingHandler(HttpStatusCode.BadRequest,
                "{\"Success\":false,\"Fault\":{\"Error\":\"Unknown extension\",\"ErrorDetail\":\"101\",\"ErrorStatusCode\":400}}");
            var client = new AsteriskClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));

            var response = await client.SetPause(5, "101");

            Assert.False(response.Success);
            Assert.Equal(("Unknown extension", "101", 400), (response.Fault.Error, response.Fault.ErrorDetail, response.Fault.ErrorStatusCode));
        }

        [Fact]
        public async Task Authenticate_returns_the_token_without_its_json_quotes()
        {
            // The token endpoint replies with a JSON string, quotes included. A body of "abc.def"
            // with its quotes must come back as the bare text abc.def.
            var handler = new RecordingHandler(HttpStatusCode.OK, "\"abc.def\"");
            var client = new AuthenticationClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));

            Assert.Equal("abc.def", await client.Authenticate());
            Assert.Equal(("POST", "/api/WebsocketAuth/v1/Authenticate"), (handler.Calls[0].Method, handler.Calls[0].PathAndQuery));
        }

        [Fact]
        public async Task Authenticate_returns_null_when_refused()
        {
            // A 401 reply gives null even though its body holds a token, so the body is ignored on
            // a refused status.
            var handler = new RecordingHandler(HttpStatusCode.Unauthorized, "\"abc.def\"");
            var client = new AuthenticationClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));

            Assert.Null(await client.Authenticate());
        }

        public static IEnumerable<object[]> CommunicatorCalls()
        {
            // The cast gives each lambda a delegate type, since a lambda placed in an object array
            // has no target type of its own. Company and employee go in the query string, and the
            // extension is a path segment.
            yield return new object[] { (Func<CommunicatorClient, Task>)(c => c.GetSipExtensions(5)), "GET", "/api/Communicator/v1/SipExtensions?company=5" };
            yield return new object[] { (Func<CommunicatorClient, Task>)(c => c.CurrentStateScheduleForCompany(5, 73811)), "GET",
                "/api/Communicator/v1/EmployeeStateSchedules/Current?company=5&employeeId=73811" };
            yield return new object[] { (Func<CommunicatorClient, Task>)(c => c.GetCurrentStateScheduleForExtension(5, "101", 73811)), "GET",
                "/api/Communicator/v1/EmployeeStateSchedules/Current/Extensions/101?company=5&employeeId=73811" };
            yield return new object[] { (Func<CommunicatorClient, Task>)(c => c.CancelScheduledAction(5, 73811, "101")), "DELETE",
                "/api/Communicator/v1/EmployeeStateSchedules/Current/Extensions/101?company=5&employeeId=73811" };
        }

        [Theory]
        [MemberData(nameof(CommunicatorCalls))]
        public async Task Communicator_lookups_send_their_method_and_path(Func<CommunicatorClient, Task> call, string method, string pathAndQuery)
        {
            var handler = new RecordingHandler(HttpStatusCode.OK, "{\"Success\":true}");
            var client = new CommunicatorClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));

            await call(client);

            // Every row expects a null recorded body, showing that these GET and DELETE calls
            // carry no content.
            Assert.Equal((method, pathAndQuery, (string)null), Assert.Single(handler.Calls));
        }

        [Fact]
        public async Task Saving_a_schedule_posts_it_with_its_actions_and_returns_the_saved_id()
        {
            var handler = new RecordingHandler(HttpStatusCode.OK, "{\"Success\":true,\"Data\":17}");
            var client = new CommunicatorClient(new HttpClient(handler), Config("CommunicatorUrl", BaseUrl));
            // One action is added so the test can check that the nested Actions list survives
            // serialization.
            var schedule = new EmployeeStateSchedule { EmployeeID = 73811, CompanyID = 5 };
            schedule.Actions.Add(new EmployeeStateScheduleAction { Extension = "101", PhoneActionID = 4 });

            var response = await client.SaveEmployeeStateSchedule2(schedule);

            // Data 17 from the reply is the saved schedule's id, passed straight to the caller.
            Assert.Equal(17, response.Data);
            var sent = Assert.Single(handler.Calls);
            Assert.Equal(("POST", "/api/Communicator/v1/EmployeeStateSchedules"), (sent.Method, sent.PathAndQuery));
            // The body is parsed back instead of compared as text, so property order and
            // formatting do not matter, only the values.
            var posted = Newtonsoft.Json.JsonConvert.DeserializeObject<EmployeeStateSchedule>(sent.Body);
            Assert.Equal((73811, 5, "101", 4), (posted.EmployeeID, posted.CompanyID, posted.Actions.Single().Extension, posted.Actions.Single().PhoneActionID));
        }

        [Fact]
        public void The_module_registers_every_client()
        {
            var builder = new ContainerBuilder();
            // The module's dependencies are supplied as ready instances: a plain HttpClient, the
            // base-URL configuration and a token manager with no tokens.
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(Config("CommunicatorUrl", BaseUrl)).As<IConfiguration>();
            builder.RegisterInstance(NoTokens()).As<ITokenManager>();
            new CommunicatorLightConfiguration().RegisterIoC(builder);

            using (var container = builder.Build())
            {
                // Resolving builds each component, so a dependency with no registration would
                // throw here, not only a wrong mapping.
                Assert.IsType<AsteriskClient>(container.Resolve<IAsteriskClient>());
                Assert.IsType<CommunicatorClient>(container.Resolve<ICommunicatorClient>());
                Assert.IsType<AuthenticationClient>(container.Resolve<IAuthenticationClient>());
                Assert.IsType<AsteriskWebsocket>(container.Resolve<IAsteriskWebsocket>());
                Assert.IsType<CommunicatorWebSocket>(container.Resolve<ICommunicatorWebSocket>());
            }
        }
    }
}

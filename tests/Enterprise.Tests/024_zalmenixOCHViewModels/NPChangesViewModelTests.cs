/*
 * Tests that NPChangesViewModel turns the selected number range into a portability update. Editor
 * exposes the protected PortingUpdate, and the factory gives the view model a recording
 * INumberRangeService. The test checks which fields reach the update and for which operator user.
 */
using System;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using Xunit;
using zalmenix.OCH.ViewModels.Transport;

namespace Enterprise.Tests.OCHViewModels
{
    public class NPChangesViewModelTests
    {
        /// <summary>
        /// Keeps only the operator user id and the update from the last call.
        /// </summary>
        private class RecordingNumberRangeService : INumberRangeService
        {
            public int OperatorUser;
            public PortabilityUpdateDTO Update;

            public NumberRangeDTO UpdatePortability(OperatorUserDTO operatorUserDTO, PortabilityUpdateDTO portabilityUpdate)
            {
                OperatorUser = operatorUserDTO.ID;
                Update = portabilityUpdate;
                // Returns null; the test reads nothing from the result.
                return null;
            }

            public PortingDTO RangeUpdate(OperatorUserDTO operatorUserDTO, RangeUpdateDTO rangeUpdate) => throw new NotImplementedException();
        }

        /// <summary>Reaches the update the editor sends; the view model offers it to its base class only.</summary>
        private class Editor : NPChangesViewModel
        {
            /// <summary>
            /// TestCommonInfo supplies operator user 7, which the test expects to reach the
            /// service.
            /// </summary>
            public Editor(TestServiceFactory factory) : base(new TestCommonInfo(), null, factory) { }
            /// <summary>
            /// default(RangeUpdateType) is the enum's zero value.
            /// </summary>
            public void SendUpdate() => PortingUpdate(default(RangeUpdateType));
        }

        [Fact]
        public void An_update_sends_the_selected_ranges_portability_fields_for_the_operator_user()
        {
            var service = new RecordingNumberRangeService();
            var editor = new Editor(new TestServiceFactory().With<INumberRangeService>(service));
            editor.SelectedRange = new NumberRangeDTO
            {
                FirstPhoneNumber = 11223300, LastPhoneNumber = 11223399, SPC = "spc", RoutingInfo = "ri",
                ChargingInfo = "ci", Municipality = "101", ServiceOperatorCPSID = "ignored"
            };

            editor.SendUpdate();

            Assert.Equal(7, service.OperatorUser);
            Assert.Equal(11223300, service.Update.FirstPhoneNumber);
            Assert.Equal(11223399, service.Update.LastPhoneNumber);
            Assert.Equal(new[] { "spc", "ri", "ci", "101" }, new[] { service.Update.SPC, service.Update.RoutingInfo, service.Update.ChargingInfo, service.Update.Municipality });
            // ServiceOperatorCPSID is set on the range but is expected not to be copied into the
            // update.
            Assert.Null(service.Update.ServiceOperatorCPSID);
        }
    }
}

/*
 * Holds a company's telephone-exchange settings: caller-id and name display toggles, call
 * recording, language, time zone, server and a company Guid. Nullable bools carry an unset state.
 * UseOverwriteExtension, IsActive, RecordIn and RecordOut are plain bools that read false when
 * unset. CompanyId links it to CompanyDTO.PBX.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyPBXDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public bool? EnableCIDLocalToMobile { get; set; }
        public bool? EnableNameMobileToLocal { get; set; }
        public bool? EnableMobileCIDEverywhere { get; set; }
        public bool UseOverwriteExtension { get; set; }
        public bool IsActive { get; set; }
        public string Language { get; set; }
        public bool? NoOutgoing { get; set; }
        /// <summary>
        /// Inbound and outbound recording are independent flags, so any of the four combinations is
        /// possible.
        /// </summary>
        public bool RecordIn { get; set; }
        public bool RecordOut { get; set; }
        public bool? ShowMobileExtension { get; set; }
        public bool? EnableChannelSpy { get; set; }
        /// <summary>
        /// Separate from CompanyDTO.ServerId, and nothing here keeps them equal.
        /// </summary>
        public int? Server { get; set; }
        public bool? ShowDNDandBusyonBLF { get; set; }
        public bool? LimitInboundLines { get; set; }
        public bool? EmployeeRecording { get; set; }
        public string TZ { get; set; }
        public bool? BlockMarketingCalls { get; set; }
        public bool? EnableDirectedMobilePickup { get; set; }
        public int? TouchRecordingPolicyID { get; set; }
        public Guid CompanyGuid { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}

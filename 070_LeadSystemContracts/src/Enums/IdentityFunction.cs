/*
 * Named integer codes, each with an explicit value, so the numbers do not depend on declaration
 * order and members can be moved without changing them. The members are not listed in numeric
 * order: the AppointmentStatus entries, 10825 to 10827, come after 10836. C# accepts duplicate
 * values in an enum, so a new member needs a value not already used if it is to be told apart from
 * the others.
 */
namespace LeadSystem.Contracts.Enums
{
    /// <summary>
    /// identity functions
    /// </summary>
    public enum IdentityFunction
    {
        LeadSystem_Lead_Get = 10812,
        LeadSystem_Lead_Update = 10813,
        LeadSystem_Fields_Get = 10815,
        LeadSystem_Campaigns_Get = 10817,
        LeadSystem_LeadSyncLog_Get = 10819,
        LeadSystem_Sync_Campaigns = 10821,
        LeadSystem_Sync_Field = 10822, 
        LeadSystem_Sync_Lead = 10823, 
        LeadSystem_Consultant_Get = 10829,
        LeadSystem_Consultant_Edit = 10830,
        LeadSystem_Consultant_Delete = 10831,
        LeadSystem_Sync_Appointments = 10832,
        LeadSystem_Appointment_Get = 10834,
        LeadSystem_Appointment_Update = 10835,
        LeadSystem_Appointment_Reschedule = 10836,
        LeadSystem_AppointmentStatus_Get = 10825,
        LeadSystem_AppointmentStatus_Edit = 10826,
        LeadSystem_AppointmentStatus_Delete = 10827,
        LeadSystem_Appointment_Cancel = 10837,
        LeadSystem_AppointmentSyncLog_Get = 10839,
        LeadSystem_WhitelabelTenants_Get = 10956,
        LeadSystem_WhitelabelTenants_Edit = 10957,
        LeadSystem_WhitelabelTenants_Delete = 10958,
        LeadSystem_Sync_Calendar = 10959
    }
}

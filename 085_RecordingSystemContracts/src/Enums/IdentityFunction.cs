/*
 * Maps each named right to a fixed number. Most rights come in pairs, a base name and the same
 * name with _Other, but Company_Other has no base partner.
 */
namespace RecordingSystem.Contracts.Enums
{
    public enum IdentityFunction
    {
        /// <summary>
        /// The values are explicit and not contiguous. default(IdentityFunction) is zero, which
        /// matches no member, so a comparison against any member fails on an unset value.
        /// </summary>
        RecordingSystem_Company_Other = 10663,
        RecordingSystem_Company_Get = 10665,
        RecordingSystem_Company_Get_Other = 10666,
        RecordingSystem_Company_Update = 10667,
        RecordingSystem_Company_Update_Other = 10668,
        RecordingSystem_RecordingGroups_Get = 10671,
        RecordingSystem_RecordingGroups_Get_Other = 10672,
        RecordingSystem_RecordingGroups_Edit = 10673,
        RecordingSystem_RecordingGroups_Edit_Other = 10674,
        RecordingSystem_RecordingSchema_Get = 10676,
        RecordingSystem_RecordingSchema_Get_Other = 10677,
        RecordingSystem_RecordingSchema_Edit = 10678,
        RecordingSystem_RecordingSchema_Edit_Other = 10679,
        RecordingSystem_RecordingCombination_Get = 10681,
        RecordingSystem_RecordingCombination_Get_Other = 10682,
        RecordingSystem_RecordingCombination_Edit = 10683,
        RecordingSystem_RecordingCombination_Edit_Other = 10684,
        RecordingSystem_Recordings_Get = 10685,
        RecordingSystem_Recordings_Get_Other = 10686
    }
}

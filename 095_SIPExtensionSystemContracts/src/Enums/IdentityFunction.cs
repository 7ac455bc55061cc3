/*
 * Function identifiers with explicit, non-contiguous numbers grouped by area, so stored values
 * stay stable if members are reordered. No member is 0, so default(IdentityFunction) matches no
 * named value.
 */
namespace SIPExtensionSystem.Contracts.Enums
{
    public enum IdentityFunction
    {
        SIPExtension_Extension_Get = 10234,
        SIPExtension_Extension_Create = 10235,
        SIPExtension_Extension_Update = 10236,
        SIPExtension_Extension_Delete = 10237,
        /// <summary>
        /// An unnumbered member inserted above this one would take 10238 and collide with
        /// SIPExtension_ExtensionState_Get.
        /// </summary>
        SIPExtension_Extension_History = 10403,
        SIPExtension_Extension_OtherCompanies = 10471,
        SIPExtension_Whitelabel_Others = 10472,

        SIPExtension_Extension_CallerId_ChangeOther = 10567,

        SIPExtension_ExtensionState_Get = 10238,
        SIPExtension_ExtensionState_Create = 10239,
        SIPExtension_ExtensionState_Update = 10240,
        SIPExtension_ExtensionState_Delete = 10241,


        Developer_SyncEvents = 10453,

        SIPExtension_PhoneType_Get = 10455,
        SIPExtension_PhoneType_Edit = 10456,
        SIPExtension_PhoneType_Delete = 10457,


    }
}

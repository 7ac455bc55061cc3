/*
 * Maps each offer-system function to a fixed integer code. Most names follow an area-then-action
 * pattern with Get, Edit or Delete. The values are explicit and not contiguous, so the enum cannot
 * be walked as a range, and a new member needs its own explicit code. Changing an existing value
 * changes the integer seen by any code that stores or compares it.
 */
namespace OfferSystem.Contracts.Enums
{
    public enum IdentityFunction
    {
        /// <summary>
        /// No member is 0, so default(IdentityFunction) matches no named function.
        /// </summary>
        OfferSystem_OfferStatus_Get = 10849,
        OfferSystem_OfferStatus_Edit = 10850,
        OfferSystem_OfferStatus_Delete = 10851,
        OfferSystem_OfferType_Get = 10853,
        OfferSystem_OfferType_Edit = 10854,
        OfferSystem_OfferType_Delete = 10855,
        OfferSystem_TemplateType_Get = 10857,
        OfferSystem_TemplateType_Edit = 10858,
        OfferSystem_TemplateType_Delete = 10859,
        OfferSystem_Placeholder_Get = 10861,
        OfferSystem_Placeholder_Edit = 10862,
        OfferSystem_Placeholder_Delete = 10863,
        OfferSystem_CustomPlaceholder_Get = 10865,
        OfferSystem_CustomPlaceholder_Edit = 10866,
        OfferSystem_CustomPlaceholder_Delete = 10867,
        OfferSystem_Template_Get = 10870,
        OfferSystem_Template_Edit = 10871,
        OfferSystem_Template_Delete = 10872,
        OfferSystem_Offer_Get = 10874,
        OfferSystem_Offer_Edit = 10875,
        OfferSystem_Offer_Delete = 10876,
        OfferSystem_OfferTypeConfig_Get = 10878,
        OfferSystem_OfferTypeConfig_Edit = 10879,
        OfferSystem_OfferTypeConfig_Delete = 10880,
        OfferSystem_WhitelabelContractConfiguration_Get = 10932,
        OfferSystem_WhitelabelContractConfiguration_Edit = 10933,
        OfferSystem_WhitelabelContractConfiguration_Delete = 10934,
        OfferSystem_ContractRecipient_Get = 10936,
        OfferSystem_ContractRecipient_Edit = 10937,
        OfferSystem_ContractRecipient_Delete = 10938,
        /// <summary>
        /// A few areas use other actions, such as Generate, Void and Contracts, instead of the Get,
        /// Edit and Delete set.
        /// </summary>
        OfferSystem_WhitelabelInvitation_Generate = 10941,
        OfferSystem_OfferContract_Get = 10951,
        OfferSystem_OfferContract_Edit = 10952,
        OfferSystem_OfferContract_Void = 10953,
        OfferSystem_Syncs_Contracts = 10961,
        OfferSystem_EmployeeSigners_Get = 10964,
        OfferSystem_EmployeeSigners_Edit = 10965,
        OfferSystem_EmployeeSigners_Delete = 10966,
        OfferSystem_Functions_EditContractSigners = 10968,
        OfferSystem_SignerText_Get = 10970,
        OfferSystem_SignerText_Edit = 10971,
        OfferSystem_SignerText_Delete = 10972
    }
}

/*
 * Maps permission identifiers to fixed integers. Every member has an explicit value, so reordering
 * members changes nothing, but editing a number does.
 */
namespace CompanyService.Contracts.Enums
{
    public enum IdentityFunction
    {
        /// <summary>
        /// The three prefixed members use small, unrelated values, apart from the CompanyService
        /// block.
        /// </summary>
        jalvano_CrossWhiteLabels = 31,
        jalvano_EditCustomerWithNoCVR = 72,
        jalvano_IsUserAtleastSupporter = 10019,
        /// <summary>
        /// From here to CompanyPhone_Delete the values run contiguously from 10349 to 10385.
        /// Company has six members, covering get, edit and delete plus their other-white-label
        /// variants, at 10350 to 10355. Each later area takes a Get, Edit, Delete triple, for
        /// example EmployeeCompany at 10356 to 10358. Location phones use Create instead of Edit.
        /// </summary>
        CompanyService_Get_Other_Whitelabel = 10349,
        CompanyService_Company_Get = 10350,
        CompanyService_Company_Get_Other = 10351,
        CompanyService_Company_Edit = 10352,
        CompanyService_Company_Edit_Other_Whitelabel = 10353,
        CompanyService_Company_Delete = 10354,
        CompanyService_Company_Delete_Other_Whitelabel = 10355,
        CompanyService_EmployeeCompany_Get = 10356,
        CompanyService_EmployeeCompany_Edit = 10357,
        CompanyService_EmployeeCompany_Delete = 10358,
        CompanyService_CompanyLocation_Get = 10359,
        CompanyService_CompanyLocation_Edit = 10360,
        CompanyService_CompanyLocation_Delete = 10361,
        CompanyService_CompanyLocation_Phone_Get = 10362,
        CompanyService_CompanyLocation_Phone_Create = 10363,
        CompanyService_CompanyLocation_Phone_Delete = 10364,
        CompanyService_CompanyInfosec_Get = 10365,
        CompanyService_CompanyInfosec_Edit = 10366,
        CompanyService_CompanyInfosec_Delete = 10367,
        CompanyService_CompanyMarketingInfo_Get = 10368,
        CompanyService_CompanyMarketingInfo_Edit = 10369,
        CompanyService_CompanyMarketingInfo_Delete = 10370,
        CompanyService_CompanyGroup_Get = 10371,
        CompanyService_CompanyGroup_Edit = 10372,
        CompanyService_CompanyGroup_Delete = 10373,
        CompanyService_CustomerNumber_Get = 10374,
        CompanyService_CustomerNumber_Edit = 10375,
        CompanyService_CustomerNumber_Delete = 10376,
        CompanyService_Signature_Get = 10377,
        CompanyService_Signature_Edit = 10378,
        CompanyService_Signature_Delete = 10379,
        CompanyService_CompanyPriceList_Get = 10380,
        CompanyService_CompanyPriceList_Edit = 10381,
        CompanyService_CompanyPriceList_Delete = 10382,
        CompanyService_CompanyPhone_Get = 10383,
        CompanyService_CompanyPhone_Edit = 10384,
        CompanyService_CompanyPhone_Delete = 10385,
        /// <summary>
        /// The block jumps here to 10417, so values between 10386 and 10416 are not members.
        /// Casting such an integer to this enum still succeeds, without a named member.
        /// </summary>
        CompanyService_ContactPersons_Get = 10417,
        CompanyService_ContactPersons_Edit = 10418,
        CompanyService_ContactPersons_Delete = 10419,
        /// <summary>
        /// Stands apart at 10453 and is the highest value in the enum.
        /// </summary>
        Developer_SyncEvents = 10453
    }
}

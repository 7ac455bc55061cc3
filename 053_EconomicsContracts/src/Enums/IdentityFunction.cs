/*
 * Maps function names to fixed numeric ids that are not in ascending order, so each member's
 * number, not its position, is what identifies it.
 */
namespace Economics.Contracts.Enums
{
    public enum IdentityFunction
    {
        ipoffice_CrossWhiteLabels = 31,
        Economic_API_Account_Get = 10542,
        Economic_API_Company_Get = 10544,
        Economic_API_Currencies_Get = 10546,
        Economic_API_Customer_Create = 10550,
        Economic_API_Customer_Edit = 10549,
        Economic_API_Customer_Get = 10548,
        Economic_API_CustomerGroup_Get = 10553,
        Economic_API_EconomicService_Manage = 10554,
        /// <summary>
        /// Values are written explicitly, so no member depends on the one above it, and no member
        /// is 0, which means default(IdentityFunction) matches no named function.
        /// </summary>
        Economic_API_CreateInvoices = 10149,
        Economic_API_BookInvoices = 10150,
        Economic_API_GetinvoicesForAllTheWhiteLabels = 10152,
        Economic_API_GetInvoicesForCurrentWhitelabel = 10151,
        Economic_API_Order_Create = 10557,
        Economic_API_Order_Delete = 10558,
        Economic_API_Order_Get = 10556,
        Economic_API_PaymentTerms_Gets = 10560,
        Economic_API_Product_Get = 10562,
        ipoffice_EditContactPersons = 10119,
        ipoffice_CreateEconomicCustomer = 63,
        Economic_Orders_Get = 10694,
        Economic_Orders_Get_Other = 10695,
        Economic_Orders_Create = 10696,
        Economic_Orders_Create_Other = 10697,
        Economic_Orders_Update = 10699,
        Economic_Orders_Update_Other = 10670,
        Economic_API_Company_Edit = 10709,
        Economic_API_StartEconomicJob = 10809,
        Economic_API_Company_Report_Get = 10939
    }
}

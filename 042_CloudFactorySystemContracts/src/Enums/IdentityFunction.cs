/*
 * Numeric function ids grouped by feature: tokens, product mapping, support data, customers and
 * customer mappings. The values are explicit and not contiguous; 11077, 11079, 11083, 11085 and
 * 11087 are skipped.
 */
namespace CloudFactorySystem.Contracts.Enums
{
    public enum IdentityFunction
    {
        CloudFactorySystem_Tokens_Get = 11074,
        CloudFactorySystem_Tokens_Edit = 11075,
        CloudFactorySystem_Tokens_Delete = 11076,
        CloudFactorySystem_Developer_RefreshTokens = 11078,

        CloudFactorySystem_ProductMapping_Get = 11080,
        CloudFactorySystem_ProductMapping_Edit = 11081,
        CloudFactorySystem_ProductMapping_Delete = 11082,

        CloudFactorySystem_SupportData_Get = 11084,

        CloudFactorySystem_Customers_Get = 11086,
        CloudFactorySystem_Customers_Get_Other = 11094,

        CloudFactorySystem_CustomerMappings_Get = 11088,
        CloudFactorySystem_CustomerMappings_Get_Other = 11089,
        CloudFactorySystem_CustomerMappings_Edit = 11090,
        /// <summary>
        /// Within this group the values do not follow declaration order (Delete is 11091,
        /// Edit_Other is 11092), so go by the number, not the position.
        /// </summary>
        CloudFactorySystem_CustomerMappings_Edit_Other = 11092,
        CloudFactorySystem_CustomerMappings_Delete = 11091,
        CloudFactorySystem_CustomerMappings_Delete_Other = 11093,

        /// <summary>
        /// Declared apart from the other customer entries, with the much higher value 11129.
        /// </summary>
        CloudFactorySystem_Customers_Get_Whitelabel = 11129,
    }
}

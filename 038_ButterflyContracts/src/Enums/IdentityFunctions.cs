/*
 * Maps permission names to fixed numeric ids for order types, product groups, orders, products and
 * cross-company or cross-whitelabel access. Every value is explicit and not in declaration order.
 * For example, Order_Order_OtherCompanies is 10884, which lies between Get (10883) and Create
 * (10887).
 */
namespace Butterfly.Contracts.Enums
{
    public enum IdentityFunctions
    {
        ipoffice_CrossWhiteLabels = 31,
        Order_Manage_OrderType_Edit = 10163,
        Order_Manage_OrderType_Delete = 10164,
        Order_Manage_ProductGroup_Edit = 10165,
        Order_Manage_ProductGroup_Delete = 10166,
        Order_Order_Get = 10883,
        Order_Order_Create = 10887,
        Order_Order_Edit = 10888,
        Order_Order_Delete = 10889,
        Order_Order_OtherCompanies = 10884,
        Order_Product_Get = 10891,
        Order_Product_Create = 10892,
        Order_Product_Edit = 10893,
        Order_Product_Delete = 10894,
        Order_Whitelabel_Others = 10885
    }
}

/*
 * Names integer function ids grouped by area through their prefixes, each pinned to an explicit
 * value. Declaration order does not follow numeric order, so values, not positions, identify a
 * member.
 */
namespace Warehouse.Contracts.Enums
{
    public enum IdentityFunction
    {
        /// <summary>
        /// The one member without the Warehouse_ prefix, and the lowest value, 10989.
        /// </summary>
        jalvano_PrintShippingLabel = 10989,

        Warehouse_Access                          = 11037,

        Warehouse_DeliveryNote_Read   = 11022,
        Warehouse_DeliveryNote_Edit   = 11021,

        Warehouse_Wares_Adjustment          = 11029,
        Warehouse_Wares_LimitedRead         = 11024,
        Warehouse_Wares_TallyAdministration = 11026,
        Warehouse_Wares_Tallying            = 11027,
        Warehouse_Wares_Movement            = 11028,
        Warehouse_Wares_ShowValue           = 11030,
        Warehouse_Wares_UnlimitedRead       = 11025,
        Warehouse_Wares_ConvertWare         = 11116,
        Warehouse_Wares_AdjustQuantity      = 11117,

        Warehouse_PurchaseOrder_Read        = 11033,
        Warehouse_PurchaseOrder_Edit        = 11032,
        Warehouse_PurchaseOrder_ReceiveWares= 11034,

        Warehouse_Statistics_StorageCard = 11039,

        Warehouse_Locations_Manage = 11035,
        Warehouse_Suppliers_Manage = 11036,

        Warehouse_PurchaseOrder_EditInvoices = 11144,
        Warehouse_PurchaseOrder_ReadInvoices = 11145,
        
        /// <summary>
        /// The whitelabel access members take 11041 to 11043 and 11095, declared out of numeric
        /// order.
        /// </summary>
        Warehouse_WhitelabelAccess_Hjoerring = 11042,
        Warehouse_WhitelabelAccess_Graasten = 11041,
        Warehouse_WhitelabelAccess_Copenhagen = 11043,
        Warehouse_WhitelabelAccess_MivoNix= 11095,
        
        Warehouse_Administration_ClearProductCache = 11071,
        Warehouse_Administration_PrintDeliveryNote = 11096
    }
}

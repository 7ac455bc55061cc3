/*
 * Fixed numeric function ids for porting-service operations; most operations come as a plain form
 * and an _Other form, each with its own id.
 */
namespace PortingService.Contracts.Enums
{
    // Identity Function Ids
    public enum IdentityFunction
    {
        PortingService_Porting_Create = 10412,
        PortingService_Porting_Create_Other = 10612,
        PortingService_Porting_Get = 10413,
        PortingService_Porting_Get_Other = 10611,
        PortingService_Porting_Edit = 10414,
        PortingService_Porting_Edit_Other = 10613,
        PortingService_Porting_Delete = 10415,
        PortingService_Porting_Delete_Other = 10614,
        /// <summary>
        /// PortingLine ids exist only for Get.
        /// </summary>
        PortingService_PortingLine_Get = 10615,
        PortingService_PortingLine_Get_Other = 10616,
        /// <summary>
        /// Has no plain counterpart in this enum.
        /// </summary>
        PortingService_Whitelabel_Other = 10610,
    }
}

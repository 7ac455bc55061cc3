/*
 * Maps permissions for webhook management and for getting, editing and deleting mobiles, each with
 * an _Other variant, to fixed numeric ids.
 */
namespace ResellerSystem.Contracts.Enums
{
    public enum IdentityFunction
    {
        ResellerSystem_WebHook_Manage = 10974, 

        ResellerSystem_Mobiles_Get = 10977,
        ResellerSystem_Mobiles_Get_Other = 10978,
        ResellerSystem_Mobiles_Edit = 10979,
        ResellerSystem_Mobiles_Edit_Other = 10980,
        ResellerSystem_Mobiles_Delete = 10981,
        ResellerSystem_Mobiles_Delete_Other = 10982
    }
}

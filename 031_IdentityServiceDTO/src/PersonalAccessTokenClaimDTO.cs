/*
 * Links a PersonalAccessTokenID to one integer RoleFunction value.
 */
namespace IdentityService.DTO
{
    public class PersonalAccessTokenClaimDTO
    {
        public int ID { get; set; }
        public int PersonalAccessTokenID { get; set; }

        public int RoleFunction { get; set; }
    }
}

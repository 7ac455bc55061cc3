/*
 * Pairs an integer WlOperatorId with a Login string.
 */
namespace IdentityService.DTO
{
    public class LoginAndWLO
    {
        public int WlOperatorId { get; set; }

        public string Login { get; set; }
    }
}

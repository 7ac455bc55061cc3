/*
 * Stores a public and a secret token pair for one app, keyed by Id and WLOperatorId.
 */
namespace Economics.Contracts.DTOs
{
    public class EconomicAppDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public string AppPublicToken { get; set; }

        public string AppSecretToken { get; set; }
    }
}

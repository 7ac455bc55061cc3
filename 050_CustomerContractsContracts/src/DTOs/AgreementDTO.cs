/*
 * Carries an agreement id with integer company and customer group values.
 */
namespace CustomerContracts.Contracts.DTOs
{
    public class AgreementDTO
    {
        public virtual int Id { get; set; }
        public virtual int Company { get; set; }
        public virtual int CustomerGroup { get; set; }
    }
}

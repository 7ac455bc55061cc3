/*
 * Describes one signer for a new contract. SignerType has no member with value 0, so leaving it
 * unset yields a value that matches neither named member.
 */
using OfferSystem.Contracts.Enums;

namespace OfferSystem.Contracts.DTOs
{
    public class SignerDTO
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string SignText { get; set; }
        public SignerType SignerType { get; set; }
        public int Order { get; set; }
    }
}

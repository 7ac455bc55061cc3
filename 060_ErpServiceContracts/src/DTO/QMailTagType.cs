/*
 * Numbers the two kinds of mail tag from one, so zero matches neither.
 */
namespace ErpService.Contracts.DTO
{
    public enum QMailTagType
    {
        LiteralValue = 1,
        Attachment = 2
    }
}

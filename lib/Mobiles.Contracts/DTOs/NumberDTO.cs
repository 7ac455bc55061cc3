namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// A number as the mobiles contracts name it. Only used as the element type of
    /// NumberCentral's MoveWLResult.MovedNumbers, which nobody reads, so it has no members.
    /// </summary>
    public class NumberDTO
    {
    }
}

/*
 * Pairs a cancellation category's string Id with its display Label.
 */
namespace VelroRaSystem.Contracts.DTOs
{
    public class CancellationCategoryDTO
    {
        public string Id { get; set; }
        public string Label { get; set; }
    }
}

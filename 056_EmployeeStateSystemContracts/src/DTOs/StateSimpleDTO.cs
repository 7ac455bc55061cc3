/*
 * Carries the same state fields as StateDTO, minus the Created, CreatedUser, LastEdit and
 * LastEditUser audit fields.
 */
namespace EmployeeStateSystem.Contracts.DTOs
{
    public class StateSimpleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DefaultColor { get; set; }
        public bool IsDefault { get; set; }
        public int Priority { get; set; }
        public int DisplayOrder { get; set; }
        public bool Hidden { get; set; }
        public string Icon { get; set; }
    }
}

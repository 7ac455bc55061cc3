namespace VelroRa.Models
{
    /// <summary>
    /// Result of the create-user dialog: the employee the new user is made for.
    /// </summary>
    public class CreateUser
    {
        public int EmployeeId { get; set; }
    }
}

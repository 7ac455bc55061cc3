using System;

namespace TeamsPresence.Presentation;

/// <summary>
/// Grid row for one staff member as the Teams presence service knows them.
/// </summary>
public class Employee
{
    public int Id { get; set; }
    public int EmployeeId { get; set; }
    public int CompanyId { get; set; }
    public string Name { get; set; }
    public string EmailAddress { get; set; }
    public bool IsActive { get; set; }
    public string GraphId { get; set; }
    public DateTime? Closed { get; set; }
    public bool Blacklisted { get; set; }
    /// <summary>
    /// Whether the staff member was found in the company's Microsoft tenant (has a Graph id).
    /// </summary>
    public bool InTenant { get; set; }
}

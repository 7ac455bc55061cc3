using System;
using TeamsPresence.Contracts.Enums;

namespace TeamsPresence.Presentation;

/// <summary>
/// Grid row for one presence change of a staff member, on Teams or on the PBX.
/// </summary>
public class PresenceLog
{
    public int Id { get; set; }
    public int EmployeeId { get; set; }
    public int CompanyId { get; set; }
    public Platform Platform { get; set; }
    public Activity Activity { get; set; }
    public Availability Availability { get; set; }
    public DateTime Created { get; set; }
    public Employee Employee { get; set; }
}

/*
 * Plain data holder for one client connection: its connection id and machine, the employee,
 * company and WLOperatorId it belongs to, and the user agent, origin and connect time.
 */
using System;

namespace SelnoNex.Contracts.DTOs
{
    public class ConnectedClientDTO
    {
        public string ConnectionId { get;set;}
        public string MachineName { get; set; }

        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }

        public string UserAgent { get; set; }
        public string Origin { get; set; }
        public DateTime Connected { get; set; }
    }
}

namespace Communicator.Services.DTO
{
    using System.Collections.Generic;

    /// <summary>
    /// A text message template of a company. ID 0 means not stored yet. The four flags say with
    /// whom it is shared: everyone (IsGlobal), the locations in Locations (IsLocation), only its
    /// owner EmployeeID (IsPrivate) or the employees in Employees (IsEmployee).
    /// </summary>
    public class MessageTemplate
    {
        public int ID { get; set; }

        public int CompanyID { get; set; }

        public int EmployeeID { get; set; }

        public string Name { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }

        public bool IsGlobal { get; set; }

        public bool IsLocation { get; set; }

        public bool IsPrivate { get; set; }

        public bool IsEmployee { get; set; }

        public List<TemplateLocation> Locations { get; set; } = new List<TemplateLocation>();

        public List<TemplateEmployee> Employees { get; set; } = new List<TemplateEmployee>();
    }
}

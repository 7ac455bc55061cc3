using System;

namespace Communicator.Services.DTO
{
    /// <summary>
    /// One leg of a switch box; Number is the leg number, GoToExtension where its calls go.
    /// </summary>
    public class SwitchBoxExtension
    {
        public int Id { get; set; }

        public int SwitchBoxID { get; set; }

        public int Number { get; set; }

        public string Name { get; set; }

        public string GoToExtension { get; set; }

        public string Comment { get; set; }

        public DateTime LastEdit { get; set; }

        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public string LastEditUser { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace Communicator.Services.DTO
{
    /// <summary>
    /// A switch box: one extension whose calls go to the active leg, or to FailExtension.
    /// </summary>
    public class SwitchBox
    {
        public int Id { get; set; }

        public int Company { get; set; }

        public decimal Extension { get; set; }

        public string FailExtension { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public DateTime LastEdit { get; set; }

        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public string LastEditUser { get; set; }

        public List<SwitchBoxExtension> SwitchBoxExtensions { get; set; } = new List<SwitchBoxExtension>();
    }
}

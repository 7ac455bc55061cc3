/*
 * Describes an organization by name, title and type, all as virtual strings.
 */
using System;

namespace GoogleIntegration.Contracts.DTOs
{
        public class OrganizationDTO
        {
            public virtual string Name { get; set; }

            public virtual string Title { get; set; }

            public virtual string Type { get; set; }
        }
}

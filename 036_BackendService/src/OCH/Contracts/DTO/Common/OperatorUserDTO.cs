/*
 * Wraps an operator user's integer ID; the Obsolete parameterless constructor leaves ID at 0.
 */
using System;

namespace BackendService.OCH.Contracts.DTO.Common
{
    public class OperatorUserDTO
    {
        [Obsolete()]
        public OperatorUserDTO()
        {
        }

        public OperatorUserDTO(int id)
        {
            ID = id;
        }

        public int ID { get; set; }
    }
}

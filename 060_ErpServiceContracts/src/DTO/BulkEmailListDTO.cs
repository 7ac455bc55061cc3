/*
 * Describes a named bulk email list for one WLOperatorID, with its recipient entries and audit
 * fields. Created is a plain DateTime, while LastEdit is nullable.
 */
using System;
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class BulkEmailListDTO
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Virtual, so a subclass may override it. No list is created here, so it starts null.
        /// </summary>
        public virtual List<RecipientListDTO> Recipients { get; set; }

        public DateTime Created { get; set; }
        public Nullable<DateTime> LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public string CreatedUser { get; set; }
    }
}

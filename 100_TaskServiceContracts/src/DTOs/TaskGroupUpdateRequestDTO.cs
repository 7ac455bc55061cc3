using System;
using System.Collections.Generic;
using TaskService.Contracts.Enums;

namespace TaskService.Contracts.DTOs
{
    /// <summary>
    /// A bulk update applied to every task listed in TaskIds. The other fields are nullable, so
    /// each one can be left unset.
    /// </summary>
    public class TaskGroupUpdateRequestDTO
    {
        /// <summary>
        /// This may be null or empty, since the contract does not require any entry.
        /// </summary>
        public List<int> TaskIds { get; set; }
        
        public int? EmployeeId { get; set; }
        public int? TaskGroupId { get; set; }
        public int? PriorityId { get; set; } 
        public int? StatusId { get; set; }
        public int? CompanyId { get; set; } 
        /// <summary>
        /// ReminderDateEnabled and ReminderDate are separate fields and can be set apart from each
        /// other.
        /// </summary>
        public bool? ReminderDateEnabled { get; set; }
        public DateTime? ReminderDate { get; set; }




        /// <summary>
        /// Used with NameUpdateType. NONE is 0, so a request that leaves the type unset gets NONE.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Only used if Name is set.
        /// 
        /// 0 = doesn't update
        /// 1 = Beginning
        /// 2 = Replace
        /// 3 = End
        /// </summary>
        public UpdateType NameUpdateType { get; set; }

        /// <summary>
        /// Nullable, so a request can leave it unset, which differs from sending false.
        /// </summary>
        public bool? FollowTask { get; set; }

        /// <summary>
        /// Only if FollowTask == true
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// Only if FollowTask == true
        /// </summary>
        public string Comment { get; set; }

    }

}

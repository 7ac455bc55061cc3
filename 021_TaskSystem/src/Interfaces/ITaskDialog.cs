/*
 * Contract for a dialog that updates several tasks at once, given the lookup lists the user
 * chooses from.
 */
using System.Collections.Generic;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using WPFDialogs.DialogResults;
using TaskService.Contracts.DTOs;
using EmployeeService.Contracts.DTOs;

namespace TaskSystem.Interfaces
{
    public interface ITaskDialog
    {
        DialogResult ShowGroupUpdate(
            int wlOperatorId,
            List<int> taskIds,
            List<TaskStatusSimpleDTO> taskStatuses,
            List<TaskPrioritySimpleDTO> taskPriorities,
            List<TaskGroupSimpleDTO> groups,
            List<EmployeeSimpleDTO> employees,
            List<CompanyDTO> companies);
    }
}

/*
 * Opens the dialog for updating a group of tasks at once. The class keeps the window manager,
 * event aggregator, task line service and dialog handler passed to its constructor. Each
 * ShowGroupUpdate call builds a TaskGroupUpdateViewModel from them, passes on the operator id,
 * task ids and lookup lists, and returns that view model's Show result unchanged.
 */
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using TaskService.Contracts.DTOs;
using EmployeeService.Contracts.DTOs;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using TaskSystem.Interfaces;
using TaskSystem.Interfaces.Services;
using TaskSystem.ViewModels.Dialogs;
using TaskSystem.Views.Dialogs;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

namespace TaskSystem
{
    public class TaskDialog : ITaskDialog
    {
        private readonly IWindowManager windowManager;
        private readonly IEventAggregator eventAggregator;
        private readonly ITaskLineService taskService;
        private readonly IDialogHandler dialogHandler;

        public TaskDialog(IWindowManager windowManager,
                     IEventAggregator eventAggregator,
                     ITaskLineService taskService,
                     IDialogHandler dialogHandler)
        {
            this.windowManager = windowManager;
            this.eventAggregator = eventAggregator;
            this.taskService = taskService;
            this.dialogHandler = dialogHandler;
        }

        public DialogResult ShowGroupUpdate(int wlOperatorId, List<int> taskIds, List<TaskStatusSimpleDTO> taskStatuses, List<TaskPrioritySimpleDTO> taskPriorities, List<TaskGroupSimpleDTO> groups, List<EmployeeSimpleDTO> employees, List<CompanyDTO> companies)
        {
            // A new view model is built on each call, so no dialog state is carried from one group
            // update to the next.
            var viewModel = new TaskGroupUpdateViewModel(eventAggregator, windowManager, taskService, dialogHandler);
            return viewModel.Show(wlOperatorId, taskIds, taskStatuses, taskPriorities, groups, employees, companies);
        }
    }
}

/*
 * Opens the task details WPF form inside the main window, either from ready-made support data or
 * from a task id. The id path first checks that the task exists for the current operator. It then
 * loads task statuses through the injected services and packs them into a parameter dictionary
 * keyed by FormParameterNames.Data. Finally it opens the form through the main form's message
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using jalvoTra.Interfaces;
using TaskService.Contracts.DTOs;
using TaskSystem;
using TaskSystem.Interfaces.Services;
using TaskSystem.Models;
using TaskSystem.Presentation;
using TaskSystem.ViewModels;
using Telerik.WinControls;
using Translations;

namespace jalvoTra
{
    public class OpenProgramHandler : IOpenProgramHandler
    {
        private readonly ITaskLineService taskService;
        private readonly ITaskStatusService taskStatusService;

        public OpenProgramHandler(ITaskLineService taskService, ITaskStatusService taskStatusService)
        {
            this.taskService = taskService;
            this.taskStatusService = taskStatusService;
        }

        public void OpenTaskDetail(OpenTaskSupportData supportData)
        {
            var parameters = new Dictionary<string, object>()
            {
                {FormParameterNames.Data, supportData }
            };

            RadMain.Instance.OpenWpfForm(typeof(TaskDetailsViewModel), parameters);
        }

        public async Task OpenTaskDetail(int taskId)
        {
            // A failed existence check shows a translated message naming the task id and stops
            // without opening the form.
            var taskExists = await taskService.CheckTaskExists(Helper.WLOperatorID, taskId);
            if (!taskExists.Success)
            {
                RadMessageBox.Show("Task not found".GetTranslation(), "Task".GetTranslation() + $": {taskId}", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            var statuses = await taskStatusService.GetStatuses();
            // When the statuses cannot be loaded, the method returns without opening the form and
            // without showing a message here.
            if (!statuses.Success)
            {
                return;
            }

            var supportData = new OpenTaskSupportData()
            {
                Task = null,
                TaskId = taskId,
                TaskStatuses = statuses.Success ? statuses.Data : new List<TaskStatusSimpleDTO>(),
            };
            var parameters = new Dictionary<string, object>()
            {
                {FormParameterNames.Data, supportData }
            };

            // BeginInvoke posts the open to the main form's message loop and returns at once, so
            // the returned Task completes before the form is shown.
            RadMain.Instance.BeginInvoke(new MethodInvoker(() =>
            {
                RadMain.Instance.OpenWpfForm(typeof(TaskDetailsViewModel), parameters);
            }));
        }
    }
}

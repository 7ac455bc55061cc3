/*
 * Gives each task-service operation a fixed integer, grouped by entity into Get, Edit, Delete and
 * Other variants. The values are set explicitly, so reordering members changes nothing. Changing a
 * number changes the integer that member converts to.
 */
namespace TaskService.Contracts.Enums
{
    public enum IdentityFunction
    {
        // Task
        TaskService_Task_Get = 10391,
        TaskService_Task_Edit  = 10392,
        TaskService_Task_Edit_Other = 10407,
        TaskService_Task_Delete = 10393,
        TaskService_Task_OtherWhitelabel  = 10394,

        TaskService_TaskItem_Get  = 10395,
        TaskService_TaskItem_Create  = 10396,
        TaskService_TaskItem_Update = 10397,
        TaskService_TaskItem_Update_Other = 10408,
        TaskService_TaskItem_Delete = 10398,

        TaskService_TaskStatus_Edit = 10399,
        /// <summary>
        /// Here Delete is 10340, below Edit at 10399, because the numbering follows the explicit
        /// values rather than the order of declaration.
        /// </summary>
        TaskService_TaskStatus_Delete = 10340,

        TaskService_TaskPriority_Edit = 10341,
        TaskService_TaskPriority_Delete = 10342,

        TaskService_TaskSetup_Other_Get = 10404,
        TaskService_TaskSetup_Other_Edit = 10405,
        TaskService_TaskSetup_Other_Delete = 10406,

        TaskService_MailDefaults_Get = 10409

    }

}

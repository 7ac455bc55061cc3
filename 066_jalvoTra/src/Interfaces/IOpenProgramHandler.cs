using System.Threading.Tasks;
using TaskSystem.Models;

namespace jalvoTra.Interfaces
{
    /// <summary>
    /// Opens a task's detail window in the main window.
    /// </summary>
    public interface IOpenProgramHandler
    {
        void OpenTaskDetail(OpenTaskSupportData supportData);
        Task OpenTaskDetail(int taskId);
    }
}

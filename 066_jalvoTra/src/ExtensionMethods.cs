using WebOrderModel;

namespace jalvoTra
{
    /// <summary>Extension methods on the order model's types that the screens share.</summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// The address task mails of this login are sent from: the login's own task sender, or for
        /// the signed-in employee the one of the employee's task setup; empty when neither is set.
        /// </summary>
        public static string GetTaskSenderEmail(this MyLogin login)
        {
            if (login == null) return string.Empty;
            if (!string.IsNullOrWhiteSpace(login.SenderForTask)) return login.SenderForTask;
            if (Helper.loginResult?.UserLogin?.ID == login.ID && !string.IsNullOrWhiteSpace(Helper.EmployeeTaskSetup?.SenderForTask))
                return Helper.EmployeeTaskSetup.SenderForTask;
            return string.Empty;
        }
    }
}

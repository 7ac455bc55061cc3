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

        /// <summary>Puts every pair of source into the dictionary; a key it already has gets the source's value.</summary>
        public static void AddRange<TKey, TValue>(this System.Collections.Generic.IDictionary<TKey, TValue> target, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>> source)
        {
            foreach (var pair in source)
                target[pair.Key] = pair.Value;
        }

        /// <summary>The column's date; null when the row, the column or the value is missing (Helper.GetNullableDate).</summary>
        public static System.DateTime? GetNullableDate(this System.Data.DataRow row, string column)
        {
            return Helper.GetNullableDate(row, column);
        }

        /// <summary>Shows the error to the user with the given details (Helper.ShowException).</summary>
        public static void ShowException(this System.Exception ex, string details)
        {
            Helper.ShowException(ex, details);
        }

        /// <summary>Puts the column in the place of the template's column of that field (Helper.ReplaceColumnWithThis).</summary>
        public static void ReplaceColumnWithThis(this Telerik.WinControls.UI.GridViewTemplate template, string fieldName, Telerik.WinControls.UI.GridViewDataColumn column)
        {
            Helper.ReplaceColumnWithThis(template, fieldName, column);
        }
    }
}

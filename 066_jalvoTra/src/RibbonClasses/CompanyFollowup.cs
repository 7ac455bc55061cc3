/*
 * Adds behaviour to the company follow-up grid. After a data refresh, it shows or hides the
 * NoServiceCalls column according to the @includeServiceCalls SQL parameter. On save, it writes
 * only the NoServiceCalls flag of the changed rows back to Companies, with one UPDATE for each
 * flag value. It returns true to report that it handled the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    class CompanyFollowup : RibbonClass
    {
        public override void OnCommand(MyjalvoTraRibbon command)
        {

        }

        public override void OnSelectedRowChanged()
        {

        }
        /// <summary>
        /// Nothing changes when the grid lacks the column or no parameter has that name. The
        /// unboxing cast requires GetValue to yield a bool.
        /// </summary>
        internal override void OnAfterRefreshData()
        {
            if (RadProgram.MdiChild.RadGrid.Columns.Contains("NoServiceCalls"))
            {
                var sqlParameterInfoDisplay = RadProgram.sqlparameters.Where(w => w.ParameterName == "@includeServiceCalls").FirstOrDefault();
                if (sqlParameterInfoDisplay != null)
                {
                    RadProgram.MdiChild.RadGrid.Columns["NoServiceCalls"].IsVisible = (bool)sqlParameterInfoDisplay.GetValue();
                }
            }
        }
        /// <summary>
        /// Returns true only when the first table is processed without an exception. A null set, a
        /// set with no tables or a caught exception all give false. Only the ID and NoServiceCalls
        /// columns are read.
        /// </summary>
        public override bool OnHandleSaveChanges(System.Data.DataSet dsChanged)
        {
            if (dsChanged != null)
            {
                if (dsChanged.Tables.Count > 0)
                {
                    try
                    {
                        // Rows are split by flag. For example, IDs 3 and 7 with flag 1 and ID 5
                        // with flag 0 lead to one UPDATE for 3,7 and another for 5. Rows with a
                        // null flag match neither filter. ID must hold an int.
                        List<int> companiesWithNoServiceCalls = dsChanged.Tables[0].Select("NoServiceCalls = 1").AsEnumerable().
                                   Select(x => (int)x["ID"]).ToList();

                        List<int> companiesWithServiceCalls = dsChanged.Tables[0].Select("NoServiceCalls = 0").AsEnumerable().
                                   Select(x => (int)x["ID"]).ToList();


                        if (companiesWithNoServiceCalls.Any())
                        {
                            UpdateCompanies(companiesWithNoServiceCalls, true);
                        }
                        if (companiesWithServiceCalls.Any())
                        {
                            UpdateCompanies(companiesWithServiceCalls, false);
                        }

                        return true;
                    }
                    catch (Exception ex)
                    {
                        Helper.ShowException(ex);
                    }
                }
            }

            return false;
        }

        private void UpdateCompanies(List<int> companyIDs, bool value)
        {
            // Builds, for example, UPDATE Companies SET NoServiceCalls = 1 WHERE ID IN ('3','7').
            // Callers pass only non-empty lists, because an empty IN list would not be valid SQL.
            string query = "UPDATE Companies SET NoServiceCalls = "+ (value ? "1" : "0") +
                " WHERE ID IN (" + string.Join(",", companyIDs.ConvertAll(x => string.Format("'{0}'", x))) + ")";

            MDIMain.ExecuteNonQuery(query);
        }
    }
}

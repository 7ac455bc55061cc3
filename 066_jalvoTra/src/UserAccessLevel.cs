/*
 * Reads every row of AccessLevels once, ordered by name, into a static list shared by the whole
 * process, and finds levels by id in that list. The list is never reloaded, so later database
 * changes are not seen while the process runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
namespace jalvoTra
{
    public class UserAccessLevel
    {
        private static List<UserAccessLevel> _AllAccessLevels = null;

        public int ID { get; set; }
        public string Name { get; set; }
        public int AccessLevel { get; set; }
        public bool AllCompanies { get; set; }
        public bool GlobalSearch { get; set; }

        public UserAccessLevel(int id, string name, int access, bool Allcompanies, bool GlobalSearch)
        {
            this.ID = id;
            this.Name = name;
            this.AccessLevel = access;
            this.AllCompanies = Allcompanies;
            this.GlobalSearch = GlobalSearch;
        }

        public static List<UserAccessLevel> AllAccessLevels
        {
            get
            {
                if (_AllAccessLevels == null)
                {
                    _AllAccessLevels = new List<UserAccessLevel>();
                    // isnull turns a NULL GlobalSearch into false in the extra IsGlobalSearch
                    // column, which the constructor reads instead of GlobalSearch.
                    foreach (DataRow row in MDIMain.GetDataTable("select *, isnull(GlobalSearch,0) IsGlobalSearch from AccessLevels with (nolock) order by Name").Rows)
                    {
                        _AllAccessLevels.Add(new UserAccessLevel((int)row["Id"], (string)row["Name"], (int)row["AccessLevel"], (bool)row["AllCompanies"], (bool)row["IsGlobalSearch"]));
                    }
                }

                return _AllAccessLevels;
            }
        }

        public static UserAccessLevel FindById(int p)
        {
            // Linear search that returns null for an unknown id.
            return AllAccessLevels.Where(v => v.ID == p).FirstOrDefault();
        }
    }

}

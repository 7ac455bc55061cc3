/*
 * Holds the editing state for one employee–company access record: the company list, the employee
 * id/name pairs, the theme and the record itself. The constructor passes the view to the
 * FormViewModel base, fills the lists and theme through their properties and sets the form title.
 * Each setter ignores an assignment of the same reference; any other assignment raises a change
 * notification so bound controls refresh.
 */
using EmployeeCompanyAccess.Presentation;
using EmployeeCompanyAccess.Views.Dialogs;
using elbeLix;
using System.Collections.Generic;
using WPFDialogs.DialogResults;
using WPFDialogs.ViewModels;
using Telerik.Windows.Controls;

namespace EmployeeCompanyAccess.ViewModels.Dialogs
{
    public class EmployeeCompanyAccessDetailViewModel : FormViewModel<DialogResult<EmployeeCompany>>
	{
        #region Variables

		List<Company> companies = new List<Company>();
        /// <summary>
        /// Starts as an empty record, so Detail is not null until a caller assigns something else.
        /// </summary>
        EmployeeCompany detail = new EmployeeCompany();
		Theme theme;
        /// <summary>
        /// Keys are nullable employee ids; values are the names shown for them.
        /// </summary>
        List<KeyValuePair<int?, string>> employees = new List<KeyValuePair<int?, string>>();

        #endregion

        #region Constructor

        public EmployeeCompanyAccessDetailViewModel(EmployeeCompanyAccessDetailView view, List<Company> companies, List<KeyValuePair<int?, string>> employees, Theme theme, string formTitle) : base(view)
        {
            this.Companies = companies;
            this.Employees = employees;
            this.Theme = theme;

            this.FormTitle = formTitle;
        }

		#endregion

		#region Properties

		public EmployeeCompany Detail { get => detail; set
            {
                if(detail == value) return;
                detail = value;

                NotifyOfPropertyChange(() => Detail);
            }
        }

        public Theme Theme { get => theme;
			set
            {
                if(theme == value) return;
                theme = value;

                NotifyOfPropertyChange(() => Theme);
            }
        }

        public List<Company> Companies { get => companies;
			set
            {
                if(companies == value) return;
                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }

		public List<KeyValuePair<int?, string>> Employees
		{
			get => employees;
			set
			{
				if (employees == value)
					return;

				employees = value;

				NotifyOfPropertyChange(() => Employees);
			}
		}

		#endregion
	}
}

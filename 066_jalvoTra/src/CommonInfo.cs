/*
 * Exposes application-wide state through ICommonInfo by forwarding to the static Helper and to the
 * active program window held by RadMain. Handlers for the company-change event are attached to and
 * detached from Helper's event directly, so this instance keeps no handler list of its own. Row
 * lookups read the current MDI child and fall back to 0 or null when no main window, program or
 * child exists. User and WCFUser are built lazily on first read and cached per instance.
 */
using System;
using Architecture.Contracts;
using BackendService.WCF.DataService.Contracts;

namespace jalvoTra
{
    public class CommonInfo : ICommonInfo
    {
        /// <summary>
        /// Removing a handler only works with the same delegate instance that was added, since both
        /// accessors pass it straight to Helper.
        /// </summary>
        public event Action<int> SelectedCompanyChangedEvent
        {
            add
            {
                Helper.SelectedCompanyChangedEvent += value;
            }
            remove
            {
                Helper.SelectedCompanyChangedEvent -= value;
            }
        }

        public int SelectedCompany { get => Helper.CurrentCompany; }
        public int WlOperatorID => Helper.loginResult.System.WLOperatorId;
        public int? OchOperatorUserId => Helper.OchOperatorUserId;
        /// <summary>
        /// A result of 0 means either that no window chain exists or that the child itself reports
        /// row id 0.
        /// </summary>
        public int SelectedRowId
        {
            get
            {
                if (RadMain.Instance != null && RadMain.Instance.Currentprogram != null && RadMain.Instance.Currentprogram.MdiChild != null)
                {
                    mdiChild mdiChild = RadMain.Instance.Currentprogram.MdiChild;
                    return mdiChild.SelectedRowId;
                }

                return 0;
            }
        }

        private BackendService.WCF.DataService.Contracts.IUser _wcfUser;
        private User _user;

        /// <summary>
        /// The column name is looked up in the current child's SelectedRow; null comes back only
        /// when the window chain is incomplete.
        /// </summary>
        public object getRowValue(string rowColumnName)
        {
            if (RadMain.Instance != null && RadMain.Instance.Currentprogram != null && RadMain.Instance.Currentprogram.MdiChild != null)
            {
                return RadMain.Instance.Currentprogram.MdiChild.SelectedRow[rowColumnName];
            }

            return null;
        }

        public Architecture.Contracts.IUser User
        {
            get
            {
                // Created on first read, subscribed once to later language changes, and reused.
                if (_user == null)
                {
                    User newUser = new User();
                    // The handler captures the new local object, so language changes reach the
                    // cached instance that the getter returns.
                    Translations.Translation.LanguageChangedEvent += (lang) => newUser.SetLanguage(lang);
                    _user = newUser;
                }
                return _user;
            }
        }

        public BackendService.WCF.DataService.Contracts.IUser WCFUser
        {
            get
            {
                if (_wcfUser == null)
                {
                    _wcfUser = new WCFUser();
                }
                return _wcfUser;
            }
        }
    }
}

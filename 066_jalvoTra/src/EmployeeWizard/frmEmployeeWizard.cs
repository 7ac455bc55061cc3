/*
 * Runs the employee wizard on a Telerik RadWizard, where each WizardPage carries its
 * IEmployeeWizardPage in Tag. Next and Back ask the current page's object for the page to jump to
 * and switch there directly. SelectedPageChanging validates the page being left and records it in
 * currentPage. The lookup caches in EmployeeWizardHelper are filled on a background task at start
 * and cleared only when closing actually goes ahead, after the close handler has decided between
 * saving and cancelling.
 */
using jalvoTra.EmployeeWizard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using TranslationsWinForm;

namespace jalvoTra.EmployeeWizard
{
    public partial class frmEmployeeWizard : RadForm
    {
        /// <summary>
        /// Login, function key and location pages, followed by the count and completion pages;
        /// handed to pages through Pages before navigation and saving.
        /// </summary>
        private List<IEmployeeWizardPage> employeeWizardPages = null;
        private WizardPage currentPage = null;
        /// <summary>
        /// While false, SelectedPageChanging returns at once, so a jump made by the code here is
        /// neither validated nor recorded in currentPage.
        /// </summary>
        private bool EnableEvent = true;
        public frmEmployeeWizard()
        {
            InitializeComponent();
            // Create all the wizard pages.
            FillEmployeeWizardPage();
            // Remove the help button.
            radWizard1.HelpButton.Image = null;
            radWizard1.HelpButton.Text = "";

            radWizard1.CancelButton.Click += CancelButton_Click;
            radWizard1.NextButton.Click += NextButton_Click;
            radWizard1.BackButton.Click += BackButton_Click;
            radWizard1.FinishButton.Click += FinishButton_Click;
            radWizard1.FinishButton.Text = Translations.Translation.GetTranslation("Save");
            // Back, Cancel and Finish act on press; the page-changing and closing handlers read
            // IsPressed of these buttons to tell which one started the action.
            radWizard1.BackButton.ClickMode = ClickMode.Press;
            radWizard1.CancelButton.ClickMode = ClickMode.Press;
            radWizard1.FinishButton.ClickMode = ClickMode.Press;

            this.Text = Translations.Translation.GetTranslation(this.Text);

            // Preloads the helper's caches so their queries do not run on the UI thread.
            Task.Run(() =>
            {
                EmployeeWizardHelper.Init();
            });

            FormTranslations.TranslateForm(Controls);
        }

        private void FinishButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            // currentPage is null before the first recorded page change and after a failed
            // validation; Next does the same check.
            if (currentPage == null || currentPage.Tag == null)
            {
                return;
            }

            IEmployeeWizardPage wizardPage = currentPage.Tag as IEmployeeWizardPage;
            // The page needs the full list to pick its neighbour; a null result means staying on
            // the current page.
            wizardPage.Pages = employeeWizardPages;
            IEmployeeWizardPage pageToGo = wizardPage.GetPreviousPage();
            if (pageToGo != null)
            {
                EnableEvent = false;
                radWizard1.SelectedPage = GetWizardPage(pageToGo);
                EnableEvent = true;
            }
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            if (currentPage == null || currentPage.Tag == null)
            {
                return;
            }
            IEmployeeWizardPage wizardPage = currentPage.Tag as IEmployeeWizardPage;
            wizardPage.Pages = employeeWizardPages;
            IEmployeeWizardPage pageToGo = wizardPage.GetNextPage();
            if (pageToGo != null)
            {
                EnableEvent = false;
                radWizard1.SelectedPage = GetWizardPage(pageToGo);
                EnableEvent = true;
            }

        }

        private WizardPage GetWizardPage(IEmployeeWizardPage employeePage)
        {
            // Pages are matched by the runtime type of their Tag, so each IEmployeeWizardPage type
            // may appear only once. A disposed page has its old content disposed and detached
            // before its current ContentArea is attached.
            WizardPage wPage = radWizard1.Pages.Where(p => p.Tag.GetType() == employeePage.GetType()).SingleOrDefault();
            if (employeePage.IsDisposed)
            {
                if(wPage.ContentArea != null)
                {
                    wPage.ContentArea.Dispose();
                }
                wPage.ContentArea = null;
            }
            employeePage.Pages = employeeWizardPages;
            wPage.ContentArea = employeePage.ContentArea;
            return wPage;
        }

        private void radWizard1_SelectedPageChanging(object sender, SelectedPageChangingEventArgs e)
        {
            if (e.SelectedPage == null || !EnableEvent)
            {
                return;
            }
            IEmployeeWizardPage newPage = e.SelectedPage.Tag as IEmployeeWizardPage;
            // Validates the page being left: e.SelectedPage is still the current page, and
            // e.NextPage the one being entered. Pressing Back skips validation. A failure clears
            // currentPage, so Next and Back do nothing until a page change succeeds.
            if (!radWizard1.BackButton.IsPressed && newPage != null && !newPage.IsInputValid())
            {
                currentPage = null;
                e.Cancel = true;
            }
            else
            {
                currentPage = e.SelectedPage;
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void FillEmployeeWizardPage()
        {
            EmployeeCompletionPage completionPage = new EmployeeCompletionPage();
            EmployeeCountPage countPage = new EmployeeCountPage();

            employeeWizardPages = new List<IEmployeeWizardPage>();

            // initialize "welcome" page
            WizardWelcomePage welcomePage = new WizardWelcomePage();
            // The welcome page is tagged with the count page and shows its content, so the count
            // page is never given a WizardPage of its own.
            CreateWizardPage(welcomePage, countPage);
            welcomePage.ContentArea = countPage.ContentArea;
            radWizard1.Pages.Add(welcomePage);
            radWizard1.WelcomePage = welcomePage;

            // initialize "completion" page
            WizardCompletionPage wCompletion = new WizardCompletionPage();
            CreateWizardPage(wCompletion, completionPage);
            radWizard1.CompletionPage = wCompletion;
            radWizard1.Pages.Add(wCompletion);

            employeeWizardPages.Add(new EmployeeLoginPage());
            employeeWizardPages.Add(new EmployeeFunctionKeyPage());
            employeeWizardPages.Add(new EmployeeLocationPage());
            // initiate wizard pages
            foreach (IEmployeeWizardPage ewp in employeeWizardPages)
            {
                WizardPage wp = new WizardPage();
                CreateWizardPage(wp, ewp);
                radWizard1.Pages.Add(wp);
            }

            // Added only after the loop, so these two are not given a second WizardPage, yet
            // GetWizardPage and the pages' navigation can still find them in the list.
            employeeWizardPages.Add(countPage);
            employeeWizardPages.Add(completionPage);
        }

        /// <summary>
        /// Fills a <see cref="WizardPage"/> with data from an <see cref="IEmployeeWizardPage"/>.
        /// </summary>
        /// <param name="wizardPage">Target page which will be updated.</param>
        /// <param name="employeeWizardPage">An IEmployeeWizardPage object.</param>
        private void CreateWizardPage(WizardPage wizardPage, IEmployeeWizardPage employeeWizardPage)
        {
            wizardPage.Title = employeeWizardPage.Title;
            // Tag is the link every later lookup uses to get from a WizardPage to its
            // IEmployeeWizardPage.
            wizardPage.Header = string.Empty;
            wizardPage.Tag = employeeWizardPage;
        }

        private void frmEmployeeWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (radWizard1.SelectedPage is WizardCompletionPage)
            {
                // On the completion page, Cancel asks for confirmation and Finish saves; a failed
                // save keeps the form open.
                if (radWizard1.CancelButton.IsPressed)
                {
                    OnCancel(e);
                }
                else if (radWizard1.FinishButton.IsPressed)
                {
                    e.Cancel = !EmployeeCompletionPage.SaveChanges(employeeWizardPages);
                }
                else
                {
                    // Closing by other means, such as the title bar, asks whether to save; No
                    // closes without saving.
                    DialogResult result = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes?"), Translations.Translation.GetTranslation("Employee Wizard"), MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);
                    if (result == DialogResult.Yes)
                    {
                        e.Cancel = !EmployeeCompletionPage.SaveChanges(employeeWizardPages);
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
                
            }
            else
            {
                OnCancel(e);
            }

            if (!e.Cancel)
            {
                // Runs only when the close goes ahead, so a refused close keeps the cached data
                // for the still-open wizard.
                EmployeeWizardHelper.Dispose();
            }
        }


        private void OnCancel(FormClosingEventArgs e)
        {
            DialogResult result = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Are you sure you want to cancel the wizard?"), Translations.Translation.GetTranslation("Employee Wizard"), MessageBoxButtons.YesNo, RadMessageIcon.Question);

            // Any answer but Yes keeps the form open.
            if (!(result == DialogResult.Yes))
            {
                e.Cancel = true;
            }
        }
    }
}

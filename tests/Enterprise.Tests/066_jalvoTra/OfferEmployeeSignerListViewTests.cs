using System.Collections.Generic;
using System.Reflection;
using EmployeeService.Contracts.DTOs;
using jalvoTra;
using OfferSystem.Presentations;
using OfferSystem.ViewModels.Dialogs;
using WpfWinforms;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The offer signers' list (OfferEmployeeSignerListView, made with the container as FormLoader
    /// makes it) and its details pane (the signer detail view model, as the list makes it for the
    /// program's details panel), with the details window open.
    /// </summary>
    [Collection("Shell")]
    public class OfferEmployeeSignerListViewTests
    {
        private readonly ShellFixture shell;

        public OfferEmployeeSignerListViewTests(ShellFixture shell) => this.shell = shell;

        [Fact]
        public void A_signer_chosen_reaches_the_details_pane_with_the_lists_employees_already_there()
        {
            using (new ScreenDriver(shell))
            using (var form = new OfferEmployeeSignerListView(IOC.diContainer))
            {
                // The pane as the list makes it, here with no panel to show it in.
                var details = (WinformsCaliburnBootstrapper<EmployeeSignerDetailViewModel>)System.Activator.CreateInstance(typeof(WinformsCaliburnBootstrapper<EmployeeSignerDetailViewModel>), null, IOC.diContainer);
                typeof(OfferEmployeeSignerListView).GetField("detailsBootStrapper", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, details);
                var employees = new List<EmployeeSimpleDTO> { new EmployeeSimpleDTO { Id = 7451, Name = "Sofie Signer" } };
                form.ViewModel.Employees = employees;
                form.ViewModel.SelectedEmployeeSigner = new EmployeeSigner { EmployeeId = 7451, SignerEmployeeId = 7451 };
                List<EmployeeSimpleDTO> employeesWhenSignerShown = null;
                details.ViewModel.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(EmployeeSignerDetailViewModel.SelectedEmployeeSigner)) employeesWhenSignerShown = details.ViewModel.Employees;
                };
                bool open = RadMain.Instance.DetailsWindowOpen;
                RadMain.Instance.DetailsWindowOpen = true;
                try
                {
                    form.SelectionChanged();
                }
                finally
                {
                    RadMain.Instance.DetailsWindowOpen = open;
                }

                Assert.Same(employees, employeesWhenSignerShown);
            }
        }
    }
}

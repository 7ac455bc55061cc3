/*
 * Lets the user choose a department and then one of the standard texts that belong to it. When the
 * view loads, departments come from the task client and all standard texts from the document
 * client. Both calls share one try block, so a failure in either shows one error box and keeps
 * whatever had loaded before it. StandardTextsFiltered is rebuilt on every read from the full list
 * and the selected department, and changing SelectedDepartmentID re-raises it so bound lists
 * refresh. CanBtnInsert turns true once a standard text id above zero is selected.
 */
using ApiClients.ErpDocumentAPI;
using ApiClients.TaskAPI;
using BulkMailing.Models;
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace BulkMailing.ViewModels
{
    public class StandardTextViewModel : Screen
    {
        private readonly ITaskClient taskClient;
        private readonly IErpDocumentClient erpDocumentClient;
        private int selectedDepartmentID;
        private int selectedStandardTextID;
        private List<StandardTextDTO> standardTexts;
        /// <summary>
        /// A single collection instance is kept and refilled, so bindings keep the same object
        /// across reads.
        /// </summary>
        private ObservableCollection<StandardTextDTO> standardTextsFiltered;

        public StandardTextViewModel(ITaskClient taskClient, IErpDocumentClient erpDocumentClient)
        {
            Departments = new ObservableCollection<DepartmentDTO>();
            standardTextsFiltered = new ObservableCollection<StandardTextDTO>();

            this.taskClient = taskClient;
            this.erpDocumentClient = erpDocumentClient;
        }
        public int SelectedStandardTextID
        {
            get { return selectedStandardTextID; }
            set
            {
                if (selectedStandardTextID != value)
                {
                    selectedStandardTextID = value;
                    NotifyOfPropertyChange(() => SelectedStandardTextID);
                    // Raising CanBtnInsert lets the insert button's enabled state follow the
                    // selection.
                    NotifyOfPropertyChange(() => CanBtnInsert);
                }
            }
        }

        public int SelectedDepartmentID
        {
            get { return selectedDepartmentID; }
            set
            {
                if (selectedDepartmentID != value)
                {
                    selectedDepartmentID = value;
                    // Raising StandardTextsFiltered makes bound views read the getter again and
                    // refill the list for the new department; the selected text id is not reset.
                    NotifyOfPropertyChange(() => SelectedDepartmentID);
                    NotifyOfPropertyChange(() => StandardTextsFiltered);
                    NotifyOfPropertyChange(() => CanBtnInsert);

                }

            }
        }

        public ObservableCollection<DepartmentDTO> Departments { get; private set; }

        public ObservableCollection<StandardTextDTO> StandardTextsFiltered
        {
            get
            {
                // Each read clears and refills the shared collection. Before the texts are loaded,
                // or when nothing matches, it is empty. Example: with department 2 selected, only
                // texts whose DepartmentID is 2 are added.
                standardTextsFiltered.Clear();
                standardTexts?.Where(x => x.DepartmentID == selectedDepartmentID).ToList().ForEach(x => standardTextsFiltered.Add(x));
                return standardTextsFiltered;
            }
        }

        public bool CanBtnInsert
        {
            get
            {
                // Ids of 0 or below, including the starting 0, count as no selection.
                return selectedStandardTextID >0;
            }
        }

        public void BtnInsert()
        {

        }
        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            try
            {
                List<DepartmentDTO> departments = await taskClient.GetDepartments();
                // A null department list adds nothing; departments are added to the existing
                // collection.
                departments?.ForEach(x => Departments.Add(x));

                // Assigned after the departments, so if the department call throws, standardTexts
                // stays null and the filtered list stays empty.
                standardTexts = await erpDocumentClient.GetStandardTexts();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show($"Could not load standard texts: {ex.Message}", "Load standard texts", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

            // Raised after the try/catch, so the filtered list is rebuilt whether or not loading
            // succeeded.
            NotifyOfPropertyChange(() => StandardTextsFiltered);
        }


        public void KeyCommand(ActionExecutionContext aec)
        {
            if (aec.EventArgs is KeyEventArgs)
            {
                var args = aec.EventArgs as KeyEventArgs;

                if (args.Key == Key.Return)
                {
                    
                }
            }
        }
    }
}

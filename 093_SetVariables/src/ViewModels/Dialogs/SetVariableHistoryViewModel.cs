using ApiClients.SetVariableServiceAPI;
using AutoMapper;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using SetVariables.Presentations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows;
using WpfControls;

namespace SetVariables.ViewModels.Dialogs
{
    /// <summary>
    /// Dialog listing the change history of one set variable; the company and variable are chosen
    /// by Show before the window opens, and the rows are loaded when the view has loaded.
    /// </summary>
    public class SetVariableHistoryViewModel : CommonListViewModel
    {
        private readonly IMapper mapper;
        private readonly IWindowManager windowManager;
        private readonly ISetVariableAPIClient client;

        private int setVariableId;

        ObservableCollection<SetVariableHistoryModel> setVariableHistory = new ObservableCollection<SetVariableHistoryModel>();
        public ObservableCollection<SetVariableHistoryModel> SetVariableHistory
        {
            get { return setVariableHistory; }
            set
            {
                if (setVariableHistory == value)
                    return;

                setVariableHistory = value;
                NotifyOfPropertyChange(() => SetVariableHistory);
            }
        }

        public SetVariableHistoryViewModel(IMapper mapper, IWindowManager windowManager, ISetVariableAPIClient client, IConfiguration configuration, IEventAggregator eventAggregator)
            : base(configuration, eventAggregator)
        {
            this.mapper = mapper;
            this.windowManager = windowManager;
            this.client = client;
        }

        public override async void ViewLoaded()
        {
            await LoadData();
            base.ViewLoaded();
        }

        /// <summary>
        /// On a failed call the rows shown so far are kept.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await client.GetSetVariableHistory(CompanyId, setVariableId);
                if (!response.Success)
                    return;

                SetVariableHistory = new ObservableCollection<SetVariableHistoryModel>(mapper.Map<List<SetVariableHistoryModel>>(response.Data));
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Stores the company and variable, then opens a modal window and blocks until it closes.
        /// </summary>
        public void Show(int companyId, int setVariableId, string title)
        {
            CompanyId = companyId;
            this.setVariableId = setVariableId;

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 450;
            settings.MinHeight = 600;

            windowManager.ShowDialog(this, null, settings);
        }
    }
}

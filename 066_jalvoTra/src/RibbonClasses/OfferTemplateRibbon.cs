/*
 * Ribbon handler for the offer template list and detail forms. Upload and preview act only on a
 * detail view, while download works from either view. Row selection in the list enables download
 * only when a template is selected, and any other form leaves it enabled. Preview and download
 * disable their button while the view model's task runs and restore it in finally.
 */
using Autofac;
using DocumentHelper;
using Events;
using OfferSystem.Presentations;
using System.Windows.Forms;
using WebOrderModel;
using WpfControls;


namespace jalvoTra.RibbonClasses
{
    public class OfferTemplateRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private Caliburn.Micro.IEventAggregator _eventAggregator = null;
        public Caliburn.Micro.IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null) { _eventAggregator.Subscribe(this); }
            }
        }

        public ILifetimeScope DIContainer { get; set; }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            switch (command.Command)
            {
                case "UploadTemplate":
                    UploadTemplate();
                    break;
                case "DownloadTemplate":
                    DownloadTemplateAsync();
                    break;
                case "CreateTemplatePreview":
                    CreateTemplatePreview();
                    break;
            }
        }

        private async void CreateTemplatePreview()
        {
            if (RadProgram.MdiChild is OfferTemplateDetailView detailView)
            {
                try
                {
                    // The busy flag is set before the button is disabled and cleared after it is
                    // re-enabled, always on the captured detailView.
                    detailView.ViewModel.ShowBusyIndicator = true;

                    SetCommandVisibility("CreateTemplatePreview", false);
                    await detailView.ViewModel.CreateTemplatePreview();
                }
                finally
                {
                    SetCommandVisibility("CreateTemplatePreview", true);
                    detailView.ViewModel.ShowBusyIndicator = false;
                }
            }
        }

        private async void DownloadTemplateAsync()
        {
            try
            {
                // The button is disabled before the type check, so even when neither template view
                // is active it is briefly disabled and then re-enabled.
                SetCommandVisibility("DownloadTemplate", false);
                if (RadProgram.MdiChild is OfferTemplateDetailView detailView)
                {
                    await detailView.ViewModel.DownloadTemplate();
                }
                else if (RadProgram.MdiChild is OfferTemplateListView listView)
                {
                    await listView.ViewModel.DownloadTemplate();
                }
            }
            finally
            {
                SetCommandVisibility("DownloadTemplate", true);
            }
        }

        private void UploadTemplate()
        {
            if(RadProgram.MdiChild is OfferTemplateDetailView childControl)
            {
                // Upload is not awaited and leaves the button untouched, unlike preview and
                // download.
                childControl.ViewModel.UploadTemplate();
            }
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {
            // Defaults to true, so any active form other than the template list leaves download
            // enabled.
            var enabled = true;
            if (RadProgram.MdiChild is OfferTemplateListView childControl)
            {
                enabled = childControl.ViewModel.SelectedTemplate != null;
            }

            SetCommandVisibility("DownloadTemplate", enabled);
        }
        #endregion


    }
}

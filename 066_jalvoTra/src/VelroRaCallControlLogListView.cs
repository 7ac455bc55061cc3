/*
 * Shows a call control log list in a WPF form. Load pushes filters and company into the view
 * model, applies the theme, replays a layout parked by SetLayoutData and reruns a pending search.
 * A save-done event closes the form or has the ribbon class run OnOpenForm.
 */
using Autofac;
using Events;
using VelroRa.ViewModels;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WpfControls;

namespace jalvoTra
{
    public partial class VelroRaCallControlLogListView : WpfForm<CallControlLogListViewModel>, Caliburn.Micro.IHandle<SaveDoneEvent>, Caliburn.Micro.IHandle
                                                        
    
    {
        
        public VelroRaCallControlLogListView(Autofac.IContainer container) : base(container) { }

        private bool bootStrapperIsReady = false;
        private string layout = null;
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            if (EventSender != null)
                EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                // Filters are keyed by Identity; a repeated Identity makes ToDictionary throw.
                ViewModel.Filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.CompanyId = Helper.CurrentCompany;
            }

            this.OnThemeChanged();
            // Raised before the replay so SetLayoutData applies the parked layout instead of
            // parking it again.
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            this.OnThemeChanged();

            string search = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;                
                OnRefreshBySearchBox(search);                
            }
        }

        /// <summary>
        /// Yields an empty string without a view model or stream; otherwise reads the stream from
        /// its current position to the end.
        /// </summary>
        public string GetLayoutData()
        {
            string layoutString = "";
            if (ViewModel != null)
            {
                Stream layoutData = ViewModel.GetLayout();
                if (layoutData != null)
                {
                    StreamReader streamReader = new StreamReader(layoutData);
                    layoutString = streamReader.ReadToEnd();
                }
            }

            return layoutString;
        }
        /// <summary>
        /// Before load even a null or blank value overwrites the parked layout; after load blank
        /// text is ignored and other text is encoded as UTF-8 for SetLayout.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
                layout = layoutData;
            else if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);

                //Create the stream object
                MemoryStream stream = new MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// Closes the form when SaveEvent is null or CloseOnSucces is set; otherwise calls
        /// OnOpenForm on the ribbon class if one exists.
        /// </summary>
        void Caliburn.Micro.IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            HasChanges = false;
            //Denna ska stänga formuläret efter spara.
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
                Close();
            else
            {
                //Uppdatera hela formen med save.
                if (RadProgram.ribclass != null)
                    RadProgram.ribclass.OnOpenForm();
            }
        }
        /// <summary>
        /// Getter always returns false; the setter still passes values to the base.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return false;
            }
            set { base.HasChanges = value; }
        }
    }
}

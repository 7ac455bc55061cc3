/*
 * Hosts a single token's detail view model in a WPF form. On load it hands the company to the view
 * model, wires load-time and close events, translates, replays any layout parked before load and
 * reruns a pending search. Unsaved-change state comes straight from the token's object state.
 */
using Autofac;
using GarbeVia.ViewModels;
using Events;
using Events.Delegates;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WpfControls;

namespace jalvoTra
{
    public partial class CloudFactoryTokenDetailView : WpfForm<CloudFactoryTokenDetailViewModel>
    {
        public CloudFactoryTokenDetailView(Autofac.IContainer container) : base(container) { }
        
        private bool bootStrapperIsReady = false;
        private string layout = null;

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender?.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;

                ViewModel.ShowLoadedEvent += ShowLoadTime;
                // Routes CloseProgramEvent to ViewModel_CloseProgramEvent, letting the view model
                // close this form.
                ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
                ViewModel.Translate();
            }

            this.OnThemeChanged();
            // Flag goes up before the replay so SetLayoutData applies the parked layout instead of
            // storing it again.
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
        /// Parks the string until load; afterwards blank input is ignored and other text is passed
        /// to the view model as a UTF-8 memory stream.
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
        public override bool HasChanges
        {
            get
            {
                // Any object state other than Unchanged counts as unsaved; the setter ignores
                // assigned values.
                if(ViewModel != null) return ViewModel.CloudFactoryToken.ObjectState != WpfControls.Layout.ObjectState.Unchanged;
                return false;
            }
            set { }
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }
    }
}

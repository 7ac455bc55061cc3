/*
 * Shows billing call data in a WPF form filtered by a date range. WPF_LoadCompleted fetches
 * btnDateTime from RadProgram by btnDateName, starts both ends at the current UTC time and passes
 * the filters and range to the view model. Load then replays a layout parked by SetLayoutData and
 * reruns a pending search.
 */
using Autofac;
using Communicator.Light.Client;
using GarvoMex.ViewModels;
using Events;
using Events.Delegates;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WebOrderModel;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public partial class EnreachBillingCdrDataView : WpfForm<CdrDataViewModel>
    {
        public EnreachBillingCdrDataView(Autofac.IContainer container) : base(container) { }

        private bool bootStrapperIsReady = false;
        public override void WPF_LoadCompleted()
        {
            ViewModel.ShowLoadedEvent += ShowLoadTime;


            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            // Both ends start at the current UTC time, giving an initial range of essentially zero
            // width.
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;
            if (ViewModel != null)
            {
                // ToDictionary requires a distinct Identity per filter, and ToDateValue.Value
                // requires the to-date to be set.
                ViewModel.Filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.SetDateRange(btnDateTime.FromDateValue, btnDateTime.ToDateValue.Value);
               
            }
        }
        /// <summary>
        /// Claims the command only when its ERPID equals 1588 and a view model exists; any other
        /// command returns false.
        /// </summary>
        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            if (command.ERPID != 1588) return false;
            if (ViewModel == null) return false;
            

            return true;
        }

        private string layout = null;
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            
            // Set before the replay, otherwise SetLayoutData would store the layout again rather
            // than apply it.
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
        /// Parks the text before load; afterwards blank text is skipped and the rest is handed over
        /// as a UTF-8 stream.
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
                return ViewModel == null;
            }
            set { }
        }
    }
}

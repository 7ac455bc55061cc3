/*
 * Hosts the call-record list view model in a form. Once the bootstrapper view has loaded, it
 * passes the current company and filter values to the view model and sizes the ShowPrice and
 * Answered ribbon toggles. It then applies any layout that arrived early, loads the data and
 * reapplies the search text. Before each ribbon command is handled, the toggle states are copied
 * into the view model. Layout is exchanged as text: it is read from the view model's layout stream
 * and written back as a UTF-8 memory stream.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Translations;
using ZalmenixLogger;
using WebOrderModel;
using WebOrderDB.COtherDB;
using WPFDialogs.Forms;
using Autofac;
using CDR.ViewModels;
using elbeLix;
using System.IO;
using Telerik.WinControls.Layouts;
using jalvoTra.Properties;
using Telerik.WinControls.UI.Data;
using Statistics.ViewModels.Enums;
using WPFDialogs.Dialog;
using UCControls.Converter;
using Telerik.WinControls.UI;
using CDR.Enums;

namespace jalvoTra
{
    public class CDRListView : WpfForm<CDRListViewModel>
    {

        /// <summary>
        /// Ribbon toggles found by name at load; either stays null if the ribbon has no such item
        /// of this type, and the code below then treats it as unchecked.
        /// </summary>
        RadToggleButtonElement answeredButton;
        RadToggleButtonElement showPriceButton;
        /// <summary>
        /// Set once the bootstrapper view has loaded; until then SetLayoutData only stores its
        /// input in layout, which the load handler replays and clears.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;


        public CDRListView(Autofac.IContainer container) : base(container)
        {
        }

        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            if (EventSender != null)
            {
                EventSender.Subscribe(this);
            }
            
            if (ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;
                
                // Each filter's Identity becomes a key mapped to its StringValues; ToDictionary
                // throws if two filters share an Identity.
                var filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = filter;
            }

            
            showPriceButton = RadProgram.GetRadItem("ShowPrice") as RadToggleButtonElement;
            answeredButton = RadProgram.GetRadItem("Answered") as RadToggleButtonElement;
            if (showPriceButton != null)
            {
                showPriceButton.AutoSize = false;
                showPriceButton.Size = new System.Drawing.Size(109, 71);

                if (ViewModel != null)
                {
                    // Only the price toggle's initial state reaches the view model here; the
                    // Answered toggle is set checked below and its state is copied on the next
                    // ribbon command.
                    ViewModel.ShowPrice = showPriceButton != null ? showPriceButton.CheckState == CheckState.Checked : false;
                }
                
            }
            if (answeredButton != null)
            {
                answeredButton.AutoSize = false;
                answeredButton.Size = new System.Drawing.Size(109, 71);
                answeredButton.IsChecked = true;
                
            }
            OnThemeChanged();
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            // The search box text is read before the await so it can be reapplied once LoadData
            // has filled the list; empty or whitespace-only text is skipped.
            var searchText = RadProgram.Search;
            await ViewModel.LoadData();
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
            RadProgram.DetailsElementHost.AutoSize = false;
        }

        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            string commandName = command.Name.Trim();

            if (ViewModel != null)
            {
                // Copied before base handling so whatever the command triggers sees the current
                // toggle states; a button that was not found counts as unchecked.
                ViewModel.Answered = answeredButton != null ? answeredButton.CheckState == CheckState.Checked : false;
                ViewModel.ShowPrice = showPriceButton != null ? showPriceButton.CheckState == CheckState.Checked : false;
            }

            return base.OnCommand(command);
        }
        /// <summary>
        /// Returns layout as string data
        /// </summary>
        /// <returns></returns>
        public string GetLayoutData()
        {
            string output = "";
            if (ViewModel != null)
            {

                var steam = ViewModel.GetLayout();
                if (steam != null)
                {
                    StreamReader reader = new StreamReader(steam);
                    output = reader.ReadToEnd();
                }
            }

            return output;
        }
        /// <summary>
        /// Set layout of data
        /// </summary>
        /// <param name="layoutData"></param>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
            if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream inStr = new System.IO.MemoryStream(bytes);
                ViewModel.SetLayout(inStr);
            }
            
        }


    }
}

/*
 * Shows a sales number overview form that loads its data asynchronously once the bootstrapper view
 * has loaded, and keeps the search box text across that load. Layout text given before loading
 * finishes is held in a field and passed back through SetLayoutData after the ready flag is set.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using Caliburn.Micro;
using CustomerContracts.ViewModels;
using ErpService.Contracts.DTO;
using Events;
using WpfControls;
using CustomerContracts.DTOs;
using CustomerContracts.Enums;
using NumberCentral;
using ContractRating.Contracts;
using ErpService;
using CustomerContracts.Model;
using CommonDTO;
using WebOrderModel;
using WebOrderDB;
using NumberCentral.ViewModels;



namespace jalvoTra
{
    public class SalesNumberOverviewView : WpfForm<SalesNumberOverviewViewModel>
    {
        bool bootStrapperIsReady = false;
        string layout = null;

        public SalesNumberOverviewView(IContainer container) : base(container)
        {
        }

        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            if (this.EventSender != null)
            {
                this.EventSender.Subscribe(this);
            }

            if (this.ViewModel != null)
            {
                var test = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                
            }

            this.OnThemeChanged();
            // The flag is set before the held layout is replayed, so SetLayoutData does not store
            // it again.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                this.layout = null;
            }
            this.OnThemeChanged();

            // The search text is captured before LoadData is awaited, then restored and rerun;
            // empty or whitespace text is not reapplied.
            var searchText = this.RadProgram.Search;
            await this.ViewModel.LoadData();
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                this.RadProgram.Search = searchText;
                this.OnRefreshBySearchBox(searchText);
            }
        }

        public string GetLayoutData()
        {
            var data = "";
            if (this.ViewModel != null)
            {
            }

            return data;
        }

        public void SetLayoutData(string layoutData)
        {
            // Before loading, the latest layout text replaces any text held earlier.
            if (!bootStrapperIsReady)
            {
                this.layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(byteArray);
            }
        }
    }
}

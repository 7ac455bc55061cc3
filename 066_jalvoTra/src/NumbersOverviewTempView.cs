/*
 * Shows a WPF numbers overview view model inside a WinForms form and starts its data load once the
 * view has loaded. After subscribing to events and applying the theme, OnBootStrapperViewLoaded
 * awaits LoadData. Only after that does it rerun any remembered search text, so the search runs
 * against loaded data.
 */
using Autofac;
using NumberCentral.ViewModels;
using System;
using System.Linq;
using System.Windows.Controls;
using Events;
using Events.Delegates;
using elbeLix;
using Action = Events.Action;
using Telerik.WinControls;

namespace jalvoTra
{
    public class NumbersOverviewTempView : WpfForm <NumbersOverviewViewModel>
    {
        bool bootStrapperIsReady = false;
        string layout = null;
        public NumbersOverviewTempView(Autofac.IContainer container) : base(container)
        {
        }

        /// <summary>
        /// Because this is async void, the caller does not wait for LoadData, and an exception from
        /// it is raised on the UI synchronization context instead of reaching the caller.
        /// </summary>
        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            if (EventSender != null)
            {
                EventSender.Subscribe(this);
            }

            if (ViewModel != null)
            {
                var filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
            }

            OnThemeChanged();

            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            // Read before the await, so this is the search text present when loading started.
            var searchText = RadProgram.Search;
            await ViewModel.LoadData();

            // tillbaka från tidigare sök
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }

        public string GetLayoutData()
        {
            string retVal = "";

            return retVal;
        }

        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
        }
    }
}

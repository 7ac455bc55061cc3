/*
 * Toggles a show-all-companies filter from the ribbon. Each "showallcompanies" command, matched
 * case-insensitively, flips a flag and publishes a FilteringEvent on the UI thread, with column
 * "ShowAllCompanies" and the flag as "True" or "False".
 */
using ContractRating.Contracts.DTOs;
using Events;
using Caliburn.Micro;
using zalmenix.OCH.View;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvoTra.RibbonClasses
{
    public class SelnoNexRibbon : RibbonClass, Events.IEventAggregatorHandler
    {
        Caliburn.Micro.IEventAggregator _eventAggregator = null;
        bool showAllCompanies = false;
        /// <summary>
        /// Assigning through the EventAggregator setter subscribes the ribbon as soon as it is
        /// built.
        /// </summary>
        public SelnoNexRibbon(Caliburn.Micro.IEventAggregator eventAggregator) : base()
        {
            EventAggregator = eventAggregator;
        }
        public override async void OnCommand(WebOrderModel.MyjalvoTraRibbon command)
        {
            switch (command.Command.ToLower())
            {
                case "showallcompanies": await ShowAllCompanies(); break;
            }
        }
        public override void OnSelectedRowChanged()
        {
        }
        public Caliburn.Micro.IEventAggregator EventAggregator
        {
            get => _eventAggregator; set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                    _eventAggregator.Subscribe(this);
            }
        }
        async System.Threading.Tasks.Task ShowAllCompanies()
        {
            // The flag starts false, so the first command publishes "True" and the next one
            // "False".
            showAllCompanies = !showAllCompanies;
            await EventAggregator.PublishOnUIThreadAsync(new FilteringEvent()
            {
                ColumnName = "ShowAllCompanies",
                Values = new List<string>() { showAllCompanies.ToString() }
            });
        }
    }
}

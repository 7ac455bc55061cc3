/*
 * Serves as the ribbon for the cloud factory token detail view, which has a single RefreshTokens
 * command. On open, that command is hidden if the employee lacks the developer refresh-tokens
 * function. When the command runs, the button is hidden while the view model's refresh is awaited
 * and shown again afterwards, so it cannot be pressed a second time while a refresh is still
 * running.
 */
using Events;
using System;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using WebOrderModel;
using Telerik.WinControls;
using System.Windows.Forms;

namespace jalvoTra.RibbonClasses
{
    public class CloudFactoryTokenRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private IEventAggregator _eventAggregator = null;
        private ILifetimeScope _dIContainer = null;
        bool showActivePrices = false;

        #region PROPERTIES
        public IEventAggregator EventAggregator
        {
            get
            {
                return _eventAggregator;
            }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }
        public ILifetimeScope DIContainer
        {
            get
            {
                return _dIContainer;
            }
            set
            {
                _dIContainer = value;
            }
        }
        #endregion

        #region METHODS

        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // The command name is lowercased before matching, so "RefreshTokens" from the ribbon
            // reaches this case; other names fall through and do nothing.
            switch (command.Command.ToLower())
            {
                case "refreshtokens":
                    await RefreshTokens();
                    break;
            }
        }

        public override bool OnOpenForm()
        {
            bool hasAccess =
                jalvoTra.Helper.ValidateEmployeeFunction(EmployeeFunctions.CloudFactorySystem_Developer_RefreshTokens);
            if (!hasAccess)
            {
                // This call passes true as the third argument, while the two calls in
                // RefreshTokens leave it out.
                SetCommandVisibility("RefreshTokens", false, true);
            }

            return base.OnOpenForm();
        }


        private async System.Threading.Tasks.Task RefreshTokens()
        {
            // If the active child is not the token detail view, nothing is hidden or refreshed.
            var program = RadProgram.MdiChild as CloudFactoryTokenDetailView;
            if (program == null)
            {
                return;
            }

            SetCommandVisibility("RefreshTokens", false);

            await program.ViewModel.RefreshTokens();

            SetCommandVisibility("RefreshTokens", true);
        }



        public override void OnSelectedRowChanged()
        {
        }


        #endregion
    }

}

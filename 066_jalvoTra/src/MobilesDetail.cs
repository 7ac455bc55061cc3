/*
 * Hosts the mobile detail view model in a WPF-in-WinForms MDI child and connects it to the rest of
 * the application. When the view loads, the form subscribes to the event aggregator. It then
 * copies the mobile, support data, cancel callback and public IP address list from the program
 * parameters into the view model, sets the window title, and pushes the current theme and
 * active-company setting. Saving publishes a SaveEvent, and the view model answers with a
 * SaveDoneEvent that either closes the form or asks the ribbon to reopen its state. An
 * OpenTaskEvent opens the task detail form for the given task id.
 */
using Mobiles.Contracts.DTOs;
using Caliburn.Micro;
using jalvoTra;
using Mobiles.Presentation;
using Translations;
using Mobiles.ViewModels;
using Telerik.WinControls.UI;
using Serilog;
using WebOrderDB;
using Events;
using Translation = Translations.Translation;
using jalvoTra.Extensions;
using Autofac;
using System.Collections.Generic;

namespace jalvoTra
{
    public class MobilesDetail : WpfForm<MobileDetailsViewModel>, IHandle<SaveDoneEvent>, IHandle<OpenTaskEvent>
    {
        public MobilesDetail(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            if (EventSender != null)
            {
                // Subscribing here lets this instance receive SaveDoneEvent, OpenTaskEvent and the
                // base class's BusyStateChangedEvent.
                EventSender.Subscribe(this);
            }

            // The base Parameters getter never returns null, so the guard that matters is
            // ViewModel, which is null until a bootstrapper exists.
            if (ViewModel != null && Parameters != null)
            {
                if (Parameters.TryGetValue(FormParameterNames.Mobile, out object MobileObject))
                {
                    Mobiles.Presentation.Mobile mobile = MobileObject as Mobiles.Presentation.Mobile;
                    ViewModel.Mobile = mobile;
                    // The title is the mobile number, or the translated "New Mobile" text when the
                    // number is null or empty.
                    this.Text = string.IsNullOrEmpty(mobile.MobileNumber) ? Translation.GetTranslation("New Mobile") : mobile.MobileNumber;
                }

                if (Parameters.TryGetValue(FormParameterNames.Data, out object data))
                {
                    Mobiles.Presentation.MobileSupportData supportData = data as Mobiles.Presentation.MobileSupportData;
                    ViewModel.SupportData = supportData;
                }

                if (Parameters.TryGetValue(FormParameterNames.Cancel, out object cancel))
                {
                    System.Action<Mobiles.Presentation.Mobile> cancelAdd = cancel as System.Action<Mobiles.Presentation.Mobile>;
                    ViewModel.CancelAdd = cancelAdd;
                }

                if (Parameters.TryGetValue(FormParameterNames.IpAddresses, out object ipAddressesObj))
                {
                    List<PublicMobileIpAddressDTO> ipAddresses = ipAddressesObj as List<PublicMobileIpAddressDTO>;
                    ViewModel.FilteredPublicMobileIpAddresses = ipAddresses;
                }
                else
                {
                    // When the key is absent, the view model gets an empty list rather than
                    // keeping its previous value.
                    ViewModel.FilteredPublicMobileIpAddresses = new List<PublicMobileIpAddressDTO>();
                }
            }

            // These run after the parameters are copied, so the view model already holds its
            // mobile and support data when theme and company events arrive.
            OnThemeChanged();
            OnShowOnlyActiveCompaniesChanged();
        }

        public Mobiles.Presentation.MobileSupportData SupportData
        {
            get
            {
                if (ViewModel != null)
                {
                    return ViewModel.SupportData;
                }
                return null;
            }
        }

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            HasChanges = false;
            // A null SaveEvent is treated like a save that asked to close.
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                this.Close();
            }
            else
            {
                if (RadProgram.ribclass != null)
                {
                    // When the form stays open, the ribbon class is asked to rerun its form-open
                    // handling.
                    RadProgram.ribclass.OnOpenForm();
                }
            }
        }

        public override bool OnSave()
        {
            // The SaveEvent carries no view model type here, unlike the base override. The outcome
            // arrives later through SaveDoneEvent.
            PublishEvent(new SaveEvent(false));

            return false;
        }

        public override bool OnSave(bool AllowRefresh)
        {
            // AllowRefresh false sets the same flag that SaveAndClose sets to true.
            PublishEvent(new SaveEvent(!AllowRefresh));
            return false;
        }

        public override void OnFormClosed()
        {
            if (EventSender != null)
            {
                EventSender.Unsubscribe(this);
            }
            // The base call runs last because it unsubscribes again and disposes the lifetime
            // scope behind the aggregator.
            base.OnFormClosed();
        }

        public override bool HasChanges
        {
            // The form counts as changed whenever the state is not Unchanged, including when
            // ViewModel or Mobile is null, because null != Unchanged. Writes are ignored.
            get => ViewModel?.Mobile?.ObjectState != Mobiles.Presentation.MobilesObjectState.Unchanged;
            set
            {
            }
        }

        void IHandle<OpenTaskEvent>.Handle(OpenTaskEvent message)
        {
            var program = Helper.GetProgram("frmRadTaskDetail");
            var taskDetails = new frmRadTaskDetail();

            taskDetails.Program = program;
            taskDetails.SelectedRowId = message.TaskId;
            // The task form is built from the "frmRadTaskDetail" program definition and opened
            // with the event's TaskId selected.
            RadMain.Instance.OpenForm(program, taskDetails);
        }

        public Mobiles.Presentation.Mobile SelectedMobile
        {
            get
            {
                // There is no null check here, so ViewModel must exist before this is read.
                return ViewModel.Mobile;
            }
        }
        /// <summary>
        /// All three export commands are switched off for this form.
        /// </summary>
        public override bool DisableExportToExcel => true;
        public override bool DisableExportToCsv => true;
        public override bool DisableExportToExcelGrouping => true;
    }
}

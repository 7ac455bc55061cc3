/*
 * Edits one bulk mailing recipient list through events. Both OnSave overloads publish a SaveEvent
 * and return false; the SaveDoneEvent handler then clears the change flag and either closes the
 * form or reopens it through the ribbon class. On load it sets its title and passes the selected
 * row id to the view model; on close it unsubscribes and forces all windows to refresh.
 */
namespace jalvoTra
{
    public partial class BulkMailingListsForm : WpfForm<BulkMailing.ViewModels.BulkMailingRecipientListsViewModel>, Caliburn.Micro.IHandle<Events.SaveDoneEvent>
    {
        public BulkMailingListsForm(Autofac.IContainer container) : base(container) { }

        #region DataFetching and setup

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            if (this.SelectedRow != null)
            {
                // Title is the selected row's Name column, translated; with no selected row it is
                // a new mailing list.
                this.Text = Translations.Translation.GetTranslation(this.SelectedRow["Name"].ToString());
            }
            else
            {
                this.Text = Translations.Translation.GetTranslation("New mailing list");
            }

            if (this.EventSender != null)
            {
                this.EventSender.Subscribe(this);
            }
            if (this.ViewModel != null)
            {
                // SelectedRowId identifies the list being edited.
                this.ViewModel.MailingID = this.SelectedRowId;
            }

            this.OnThemeChanged();
        }
        #endregion

        #region IEventHandling

        void Caliburn.Micro.IHandle<Events.SaveDoneEvent>.Handle(Events.SaveDoneEvent e)
        {
            this.HasChanges = false;
            // A missing SaveEvent is treated as a request to close.
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                this.Close();
            }
            else if (this.RadProgram.ribclass != null)
            {
                this.RadProgram.ribclass.OnOpenForm();
            }
        }

        #endregion

        #region program

        public override bool OnSave()
        {
            this.PublishEvent(new Events.SaveEvent(false));
            // Always false; the result arrives through the SaveDoneEvent handler.
            return false;
        }

        public override bool OnSave(bool AllowRefresh)
        {
            // AllowRefresh is inverted before being passed to the event.
            this.PublishEvent(new Events.SaveEvent(!AllowRefresh));
            return false;
        }

        public override void OnFormClosed()
        {
            if (this.EventSender != null)
            {
                this.EventSender.Unsubscribe(this);
            }

            // Runs after unsubscribing, forcing every window to refresh.
            RadMain.Instance.RefreshAllWindows(ipoRefreshReason.ForceToRefresh);
            base.OnFormClosed();
        }

        public override bool HasChanges
        {
            // Reads the view model's flag; the setter discards its value.
            get => this.ViewModel.HasChanges;
            set
            {
            }
        }

        #endregion
    }
}

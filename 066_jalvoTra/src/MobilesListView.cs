/*
 * Hosts the mobile list view model in a form. Once the bootstrapper view has loaded, it subscribes
 * to the event aggregator and opens one detail child window per mobile when an open-page event
 * arrives. It closes those windows when a mobile is deleted or is gone from the list after a save.
 * Layout data that arrives before loading is held and applied on load. New and save actions are
 * sent out as published events rather than handled here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Caliburn.Micro;
using Communicator.Services.DTO;
using Events;
using Events.Enums;
using Mobiles.DTO;
using Mobiles.ViewModels;
using Mobiles.Presentation;
using Telerik.WinControls.UI;

namespace jalvoTra {


	public class MobilesListView : WpfForm<MobileListViewModel>, ISupportLayoutSerialize, IHandle<OpenPageEvent>, IHandle<SaveDoneEvent>, IHandle<DeletedEvent<Mobiles.Presentation.Mobile>> {

		/// <summary>
		/// Maps each mobile to its open detail window, so a second open request brings the existing
		/// window forward; PageDisposed removes an entry when its window is disposed.
		/// </summary>
		private Dictionary<Mobiles.Presentation.Mobile, jalvoTra.mdiChild> mobilePages = new Dictionary<Mobiles.Presentation.Mobile, jalvoTra.mdiChild>();
		private bool bootStrapperIsReady = false;
		/// <summary>
		/// Layout text received before the bootstrapper was ready; OnBootStrapperViewLoaded applies
		/// it and then clears it.
		/// </summary>
		private string layout = null;

		public MobilesListView(IContainer container)
			: base(container) {
		}

		protected override void OnBootStrapperViewLoaded() {
			base.OnBootStrapperViewLoaded();
			base.EventSender.Subscribe(this);
			this.bootStrapperIsReady = true;

			if (!String.IsNullOrWhiteSpace(this.layout)) {
				this.SetLayoutData(this.layout);
				this.layout = null;
			}

			this.OnThemeChanged();

            // The search text is read before OnCompanyChanged runs; if it is not blank, it is
            // written back and the list is refreshed with it afterwards.
            string search = RadProgram.Search;

			this.OnCompanyChanged();

            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
				this.OnRefreshBySearchBox(search);
            }

            // Details visibility, button visibility and details position come from RegEdit; the
            // stored position is cast to MobileDetailsLocation.
            using(RegEdit regedit = new RegEdit())
            {
                this.ViewModel.ToggleShowDetails(regedit.ShowDetails);
                this.ViewModel.ToggleButtons(regedit.ShowAllDetails);
                this.ViewModel.ChangeOptionLocation((MobileDetailsLocation)(regedit.DetailsPosition));
            }
		}

		/// <summary>
		/// Reads the view model's layout stream to the end as text; returns an empty string when
		/// there is no view model or no stream.
		/// </summary>
		public string GetLayoutData() {
			String result = "";

			if (this.ViewModel != null) {
				var stream = this.ViewModel.GetLayout();
				if (stream != null) {
					var streamReader = new System.IO.StreamReader(stream);
					result = streamReader.ReadToEnd();
				}
			}

			return result;
		}

		public void SetLayoutData(String layoutData) {

			// Before loading, the text is only stored, so the last call wins.
			if (!this.bootStrapperIsReady) {
				this.layout = layoutData;
				return;
			}

			if (this.ViewModel != null && !String.IsNullOrWhiteSpace(layoutData)) {
				// The text is encoded as UTF-8 into a memory stream, the form the view model's
				// SetLayout takes.
				var array = System.Text.Encoding.UTF8.GetBytes(layoutData);
				var mem = new System.IO.MemoryStream(array);

				this.ViewModel.SetLayout(mem);
			}
		}

		public MobileSupportData SupportData {
			get {
				return this.ViewModel != null ? this.ViewModel.SupportData : null;
			}
		}

		public Mobiles.Presentation.Mobile SelectedMobile {
			get {
				return this.ViewModel != null ? this.ViewModel.SelectedMobile : null;
			}
		}

		public List<Mobiles.Presentation.Mobile> SelectedMobiles {
			get {
				// Returns an empty list rather than null when there is no view model; MobileList
				// does the same.
				return this.ViewModel != null ? this.ViewModel.SelectedMobiles : new List<Mobiles.Presentation.Mobile>();
			}
		}

		public List<Mobiles.Presentation.Mobile> MobileList {
			get {
				return this.ViewModel != null ? this.ViewModel.Mobiles.ToList() : new List<Mobiles.Presentation.Mobile>();
			}
		}

		#region IHandle<OpenPageEvent> Members

		void IHandle<OpenPageEvent>.Handle(OpenPageEvent message) {
			// Only messages whose Selected is a MobileDetailsDTO are handled; all others are
			// ignored.
			MobileDetailsDTO dto = message.Selected as MobileDetailsDTO;

			if (dto != null) {
				mdiChild frm = null;

				// A live window for this mobile is activated instead of opening another; a
				// disposed one falls through and is replaced.
				if (this.mobilePages.TryGetValue(dto.Mobile, out frm)) {
					if (!frm.IsDisposed) {
						RadMain.Instance.SetActiveWindow(frm);
						return;
					}
				}

				Dictionary<string, object> param = new Dictionary<string, object>();
				param.Add(FormParameterNames.Mobile, dto.Mobile);
				param.Add(FormParameterNames.Data, dto.SupportData);
				param.Add(FormParameterNames.IpAddresses, dto.FilteredPublicMobileIpAddresses);

				// Cancel is passed to the new form only when it is set.
				if (dto.CancelAdd != null) {
					param.Add(FormParameterNames.Cancel, dto.CancelAdd);
				}

				mdiChild page = this.OpenForm(message.ViewModelType, param);

				if (page != null) {
					// The Disposed handler lets the map drop this window when it goes away.
					page.Disposed += this.PageDisposed;
					this.mobilePages[dto.Mobile] = page;
				}
			}
		}

		private void PageDisposed(Object sender, EventArgs e) {
			// The sender is a window, so the entry is found by value and removed by its key.
			if (this.mobilePages.Values.Contains(sender)) {
				KeyValuePair<Mobiles.Presentation.Mobile, mdiChild> pair = this.mobilePages.Where(p => p.Value == sender).FirstOrDefault();
				this.mobilePages.Remove(pair.Key);
			}
		}

		#endregion

		#region IHandle<DeletedEvent<Mobiles.Presentation.Mobile>> Members

		void IHandle<DeletedEvent<Mobiles.Presentation.Mobile>>.Handle(DeletedEvent<Mobiles.Presentation.Mobile> message) {
			this.CloseDetialTab(message.DeletedObject);
		}

		private void CloseDetialTab(Mobiles.Presentation.Mobile mobile) {
			mdiChild frm = null;

			if (this.mobilePages.TryGetValue(mobile, out frm)) {
				if (!frm.IsDisposed) {
					// The mobile's state is reset to Unchanged before its window is closed.
					mobile.SetObjectState(MobilesObjectState.Unchanged);
					frm.Close();
				}
			}
		}

		public override void OnNew() {
			this.PublishEvent(new NewEvent());
		}
		#endregion

		/// <summary>
		/// Closes detail windows for mobiles no longer in the list. Then it closes this form when
		/// there is no SaveEvent or CloseOnSucces is set; otherwise it calls ribclass.OnOpenForm if
		/// ribclass exists.
		/// </summary>
		void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e) {
			this.CloseDeleted();

			if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces) {
				this.Close();
			} else {
				if (RadProgram.ribclass != null) {
					RadProgram.ribclass.OnOpenForm();
				}
			}
		}

		private void CloseDeleted() {
			if (ViewModel == null || !mobilePages.Any()) return;

			List<Mobiles.Presentation.Mobile> toClose = new List<Mobiles.Presentation.Mobile>();

			// Mobiles are collected first and closed afterwards, because closing a window can run
			// PageDisposed, which removes entries from the map being enumerated.
			foreach (Mobiles.Presentation.Mobile mobile in mobilePages.Keys) {
				if (!this.MobileList.Contains(mobile)) {
					toClose.Add(mobile);
				}
			}

			for (int i = 0; i < toClose.Count; i++) {
				this.CloseDetialTab(toClose[i]);
			}
		}

		public override void OnCompanyChanged() {
			// A fresh map is used, so windows opened earlier are no longer tracked; their Disposed
			// handler finds no match and does nothing.
			this.mobilePages = new Dictionary<Mobiles.Presentation.Mobile, mdiChild>();
			base.OnCompanyChanged();
		}

		public override bool OnSave() {
			// Only publishes SaveEvent(false) and returns false; the save is done by a subscriber,
			// and its completion comes back as SaveDoneEvent.
			this.PublishEvent(new SaveEvent(false));
			return false;
		}

		public override bool OnSave(bool AllowRefresh) {
			return this.OnSave();
		}

		public override void OnFormClosed() {
			if (this.EventSender != null) {
				this.EventSender.Unsubscribe(this);
			}

			base.OnFormClosed();
		}

		public override bool HasChanges {
			// True when any listed mobile's state is not Unchanged; the setter ignores assigned
			// values.
			get => this.MobileList.Any(m => m.ObjectState != MobilesObjectState.Unchanged);
			set {
			}
		}

		public override void Expand() {
			// The toggle event is published before the base form expands; Collapse does the same
			// with false.
			this.PublishEvent(new ExpandToggleEvent(true));
			base.Expand();
		}

		internal override void Collapse() {
			this.PublishEvent(new ExpandToggleEvent(false));
			base.Collapse();
		}
	}

}

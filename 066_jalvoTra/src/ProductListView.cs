/*
 * Shows a product list form that opens one detail page per product, relays save requests as
 * events, and keeps the grid layout as text. Open pages are tracked in a dictionary keyed by
 * product. Each page's Disposed event removes its entry, so a product reopened after its page
 * closes gets a fresh page. Layout text that arrives before the bootstrapper view has loaded is
 * held in a field and applied at the end of loading. Saving publishes a SaveEvent and then reacts
 * to the SaveDoneEvent that comes back.
 */
using System;
using System.Collections.Generic;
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
using CustomerContracts.Layout;
using CommonDTO;
using WebOrderModel;
using WebOrderDB;
using NumberCentral.ViewModels;

namespace jalvoTra {
	internal class ProductListView : WpfForm<CustomerContracts.ViewModels.ProductListViewModel>, ISupportLayoutSerialize, IHandle<OpenPageEvent>, IHandle<SaveDoneEvent> {
		/// <summary>
		/// Maps each product to its open page; entries are added when a page opens and removed in
		/// PageDisposed.
		/// </summary>
		private Dictionary<Product, mdiChild> productPages = new Dictionary<Product, mdiChild>();
		bool bootStrapperIsReady = false;
		private string layout = null;

		public ProductListView(IContainer container) : base(container) {
		}

		protected override void OnBootStrapperViewLoaded() {
			base.OnBootStrapperViewLoaded();

			EventSender.Subscribe(this);

			if (ViewModel != null) { 
				var test = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
			}

			OnThemeChanged();
			
			// Setting the flag before applying the held layout lets SetLayoutData take its apply
			// path instead of storing the text again.
			this.bootStrapperIsReady = true;
			if (!string.IsNullOrWhiteSpace(this.layout)) {
				this.SetLayoutData(this.layout);
				this.layout = null;
			}
			this.OnThemeChanged();

			// The search text is read before LoadProducts and written back afterwards, then the
			// search filter is rerun on the loaded list.
			var searchText = this.RadProgram.Search;
			this.ViewModel.LoadProducts();
			if (!string.IsNullOrWhiteSpace(searchText)) {
				this.RadProgram.Search = searchText;
				this.OnRefreshBySearchBox(searchText);
			}
		}

		void IHandle<OpenPageEvent>.Handle(OpenPageEvent message) {
			var product = message.Selected as ProductViewDTO;

			if (product != null) {
				mdiChild page = null;

				// this functionality is based on having one instance of the chosen Product sent to the Data-Form and the chosen Data sent as a parameter
				if (this.productPages.TryGetValue(product.Product, out page)) {
					if (!page.IsDisposed) {
						RadMain.Instance.SetActiveWindow(page);
						return;
					}
				}
				var parameters = new Dictionary<string, object>();

				parameters.Add(FormParameterNames.Product, product.Product);
				parameters.Add(FormParameterNames.Data, product.ContractData);
				parameters.Add(FormParameterNames.Products, product.Products);
				page = this.OpenForm(message.ViewModelType, parameters);

				if (page != null) {
					page.Disposed += PageDisposed;
					this.productPages[product.Product] = page;
				}
			}
		}
		public override bool OnSave() {
			this.PublishEvent(new SaveEvent(false));
			// Returns false after publishing; the outcome arrives later through the SaveDoneEvent
			// handler.
			return false;
		}
		public override bool OnSave(bool AllowRefresh) {
			return OnSave();
		}

		void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e) {
			// A missing SaveEvent is treated like close-on-success.
			if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces) {
				this.Close();
			}
			else if (this.RadProgram.ribclass != null) {
				this.RadProgram.ribclass.OnOpenForm(); // This is necessery when the user has made changes and want to save before going to another page
			}
		}
		void PageDisposed(object sender, EventArgs e) {
			// Pages are matched by reference; a sender that is not in the dictionary is ignored.
			if (this.productPages.Values.Contains(sender)) {
				var classes = this.productPages.Where(p => p.Value == sender).FirstOrDefault();

				this.productPages.Remove(classes.Key);
			}
		}

		public string GetLayoutData() {
			var data = "";
			if (this.ViewModel != null) {
				// Grab the serialized stream from the viewmodel and read it
				var stream = this.ViewModel.GetLayout();
				if (stream != null) {
					StreamReader sr = new StreamReader(stream);
					data = sr.ReadToEnd();
				}
			}

			return data;
		}

		public void SetLayoutData(string layoutData) {
			if (!bootStrapperIsReady)
			{
				this.layout = layoutData;
				return;
			}

			if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
			{
				var byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
				var stream = new MemoryStream(byteArray);

				this.ViewModel.SetLayout(stream);
			}
		}

		public List<Product> ProductList {
			get {
				return ViewModel != null ? ViewModel.Products.ToList() : new List<Product>();
			}
		}

		public override bool HasChanges {
			get {
				// Any product whose state is not Unchanged counts as a change; with no view model
				// the list is empty, so the result is false.
				return ProductList.Any(m => m.ObjectState != ObjectState.Unchanged);
			}
			set { }
		}

		public override void Expand() {
			this.PublishEvent(new ExpandToggleEvent(true));
			base.Expand();
		}

		internal override void Collapse() {
			this.PublishEvent(new ExpandToggleEvent(false));
			base.Collapse();
		}

	}
}

/*
 * Shows one product's detail form and fills its view model from the parameters passed when the
 * form was opened: the contract data, the product itself (which also sets the window title) and
 * the full product list. Saving publishes a SaveEvent. The returning SaveDoneEvent clears the
 * change flag and then either closes the form or reopens the current ribbon state.
 */
using System.ComponentModel;
using Autofac;
using Caliburn.Micro;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.ViewModels;
using ErpService.Contracts.DTO;
using Events;
using WpfControls;
using CustomerContracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.Layout;
using CustomerContracts;
using System.Collections.Generic;
using NumberCentral;
using ErpService;
using System;

namespace jalvoTra {
	internal class ProductView : WpfForm<CustomerContracts.ViewModels.ProductViewModel>, IHandle<SaveDoneEvent> {

		public ProductView(Autofac.IContainer container) : base(container) {
		}
		protected override async void OnBootStrapperViewLoaded() {
			base.OnBootStrapperViewLoaded();

			if (this.EventSender != null) {
				this.EventSender.Subscribe(this);
			}
			this.ViewModel.CurrentCompany = companyId;

			if (this.ViewModel != null && this.Parameters != null) {

				object dataParam;
				if (this.Parameters.TryGetValue(FormParameterNames.Data, out dataParam)) {
					var data = dataParam as ContractDataDTO;
					this.ViewModel.ContractData = data;
				}

				object param;
				if (this.Parameters.TryGetValue(FormParameterNames.Product, out param)) {
					var message = param as Product;
					await this.ViewModel.InitializeProduct(message);
					// Titles longer than 20 characters are cut to 17 characters plus an ellipsis,
					// keeping the result at 20; for example, a 25-character name becomes its first
					// 17 characters followed by "...".
					this.Text = string.IsNullOrEmpty(message.Name) ? "Produkt" : message.Name;
					if (Text.Length>20) {
						Text = Text.Substring(0, 17) + "...";
					}
				}

				object dataParam2;
				if (this.Parameters.TryGetValue(FormParameterNames.Products, out dataParam2)) {
					var data = dataParam2 as List<Product>;
					this.ViewModel.AllProducts = data;
				}
			}

			this.OnThemeChanged();
		}

		void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e) {
			this.HasChanges = false;

			if (e.SaveEvent==null || e.SaveEvent.CloseOnSucces) {
				this.Close();
			}
			else if (this.RadProgram.ribclass != null) {
				this.RadProgram.ribclass.OnOpenForm(); // This is necessery when the user has made changes and want to save before going to another page
			}
		}

		public override bool OnSave() {
			this.PublishEvent(new SaveEvent(false, typeof(CustomerContracts.ViewModels.ProductViewModel)));
			return false;
		}

		public override bool OnSave(bool AllowRefresh) {
			// The SaveEvent's first argument is the negation of AllowRefresh, so saving with
			// refresh allowed passes false.
			this.PublishEvent(new SaveEvent(!AllowRefresh));
			return false;
		}

		public override bool HasChanges {
			get {
				// With no view model or no product, this reports a change.
				return this.ViewModel == null || this.ViewModel.Product == null || this.ViewModel.Product.ObjectState != ObjectState.Unchanged;
			}
			set { }
		}
	}
}

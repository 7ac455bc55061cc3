/*
 * Edits one offer. Two template lists support drag and drop between them, a grid builds its
 * columns from attributes on the row properties, and two dropdowns restore their bindings when
 * their selection is cleared. A drag puts the item's data context in the payload under DragData. A
 * drop adds that item to the target list, and a completed drag removes it from the source, so
 * together they move it. Both steps mark an unchanged, editable offer as modified. The view also
 * registers itself with its view model for translation whenever the DataContext changes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using WpfControls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using WpfControls.Attributes;
using WpfControls.Layout;
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using OfferSystem.Behaviors;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;

namespace OfferSystem.Views
{
	/// <summary>
	/// Interaction logic for OfferDetailView.xaml
	/// </summary>
	public partial class OfferDetailView : UserControl, ITranslateView
	{
		public OfferDetailView()
		{
			InitializeComponent();
			// Both lists get the same handlers, so templates can be dragged in either direction.
			DragDropManager.AddDragInitializeHandler(AllTemplates, OnDragInitialize);
			DragDropManager.AddDragInitializeHandler(SelectedTemplates, OnDragInitialize);
			DragDropManager.AddGiveFeedbackHandler(AllTemplates, OnGiveFeedback);
			DragDropManager.AddGiveFeedbackHandler(SelectedTemplates, OnGiveFeedback);
			DragDropManager.AddDragDropCompletedHandler(AllTemplates, OnDragCompleted);
			DragDropManager.AddDragDropCompletedHandler(SelectedTemplates, OnDragCompleted);
			DragDropManager.AddDropHandler(AllTemplates, OnDrop);
			DragDropManager.AddDropHandler(SelectedTemplates, OnDrop);

			// Each time an OfferDetailViewModel becomes the DataContext, it is given this view as
			// its translator.
			DataContextChanged += OfferDetailView_DataContextChanged;

			RowReorderBehavior.SetIsEnabled(textLines, true);
		}

		private void OfferDetailView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (ViewModel != null)
			{
				ViewModel.TranslateView = this;
			}
		}

		public OfferDetailViewModel ViewModel => DataContext as OfferDetailViewModel;

		private void OnDragInitialize(object sender, DragInitializeEventArgs args)
		{
			args.AllowedEffects = DragDropEffects.All;
			IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
			// The dragged item is the data context of the element the drag started on, and it also
			// serves as the drag visual's content.
			object customerContact = (args.OriginalSource as FrameworkElement).DataContext;
			payload.SetData("DragData", customerContact);
			args.Data = payload;

			args.DragVisual = new ContentControl
			{
				Content = customerContact,
				ContentTemplate = LayoutRoot.Resources["ApplicationTemplate"] as DataTemplate
			};
		}

		private void OnGiveFeedback(object sender, GiveFeedbackEventArgs args)
		{
			args.SetCursor(Cursors.Arrow);
			args.Handled = true;
		}

		private void OnDrop(object sender, DragEventArgs args)
		{
			// The item is appended to the list it was dropped on; its removal from the source list
			// happens in OnDragCompleted.
			object item = (args.Data as DataObject).GetData("DragData");
			((IList)(sender as ListBox).ItemsSource).Add(item);

			// Only an Unchanged offer becomes Modified, so offers in any other state keep their
			// state, and a read-only view never changes it.
			if (ViewModel.Offer.ObjectState == ObjectState.Unchanged && !ViewModel.IsReadOnly)
			{
				ViewModel.Offer.ObjectState = ObjectState.Modified;
			}
		}

		public void OnDragCompleted(object sender, DragDropCompletedEventArgs args)
		{
			// A drag with no effect leaves the item in its source list.
			if (args.Effects == DragDropEffects.None)
			{
				return;
			}
			object item = DragDropPayloadManager.GetDataFromObject(args.Data, "DragData");
			((IList)(sender as ListBox).ItemsSource).Remove(item);

			if (ViewModel.Offer.ObjectState == ObjectState.Unchanged && !ViewModel.IsReadOnly)
			{
				ViewModel.Offer.ObjectState = ObjectState.Modified;
			}
		}

		public void TranslateNow()
		{
			Translations.WPF.WPFFormTranslations.Translate(gridMain);
		}

		public void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
		{
			PropertyDescriptor customerProperty = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
			e.Column.IsReadOnly = customerProperty.IsReadOnly;

			if (e.Column.UniqueName == "ObjectStateImage")
			{
				// Define image column
				GridViewImageColumn column = new GridViewImageColumn();
				column.DataMemberBinding = new Binding("ObjectStateImage");
				column.ImageStretch = Stretch.None;
				column.Header = "";
				column.IsReorderable = false;
				column.IsFilterable = false;
				column.Width = 26;
				column.IsResizable = false;
				e.Column = column;
			}

			Attribute attribute = customerProperty.Attributes[typeof(DisplayAttribute)];
			DisplayAlignmentAttribute displayAlignmentAttribute =
				customerProperty.Attributes[typeof(DisplayAlignmentAttribute)] as DisplayAlignmentAttribute;
			if (displayAlignmentAttribute != null)
			{
				e.Column.TextAlignment = displayAlignmentAttribute.Alignment;
			}

			DisplayDataFormatAttribute displayDataFormatAttribute =
				customerProperty.Attributes[typeof(DisplayDataFormatAttribute)] as DisplayDataFormatAttribute;
			if (displayDataFormatAttribute != null)
			{
				GridViewDataColumn column = (GridViewDataColumn)e.Column;
				column.DataFormatString = displayDataFormatAttribute.Format;
				e.Column = column;
			}

			DisplayViewLengthAttribute displayViewLengthAttribute =
				customerProperty.Attributes[typeof(DisplayViewLengthAttribute)] as DisplayViewLengthAttribute;
			if (displayViewLengthAttribute != null)
			{
				// Only one sizing rule applies: a positive Width wins, then MinWidth if it is set,
				// else ViewLength. For example, Width 80 sets 80 pixels and ignores MinWidth.
				if (displayViewLengthAttribute.Width > 0)
				{
					e.Column.Width = new GridViewLength(displayViewLengthAttribute.Width, GridViewLengthUnitType.Pixel);
				}
				else if (displayViewLengthAttribute.MinWidthSet)
				{
					e.Column.MinWidth = displayViewLengthAttribute.MinWidth;
				}
				else
				{
					e.Column.Width = displayViewLengthAttribute.ViewLength;
				}
			}

			// If attribute == null it means it was not marked with DisplayAttribute, 
			// which means it should not show on the grid
			if (attribute == null || (attribute as DisplayAttribute).GetOrder() == 0)
			{
				e.Column.ClearFilters();
				e.Column.IsVisible = false;
				e.Column.IsFilterable = false;
			}
		}

		private void typeDropdown_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RadComboBox dropdown = sender as RadComboBox;
			if (dropdown.SelectedIndex == -1)
			{
				//We get here because the viewmodel selects the default type in resetState which breaks the SelectedValue binding for some reason
				dropdown.SetBinding(RadComboBox.SelectedValueProperty, "Offer.OfferTypeId");
				e.Handled = true;
			}

			// The view model is told of the change even when the selection was cleared.
			ViewModel.OfferTypeChanged();
		}

		private void statusDropdown_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RadComboBox dropdown = sender as RadComboBox;
			if (dropdown.SelectedIndex == -1)
			{
				//We get here because the viewmodel selects the default type in resetState which breaks the SelectedValue binding for some reason
				dropdown.SetBinding(RadComboBox.SelectedValueProperty, "Offer.OfferStatusId");
				e.Handled = true;
			}
		}
	}
}

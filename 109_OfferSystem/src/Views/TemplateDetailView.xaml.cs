/*
 * Code-behind for the template detail form. When the DataContext becomes a
 * TemplateDetailViewModel, the view registers itself as that view model's TranslateView, so the
 * view model can call TranslateNow to translate the controls in gridMain. The product group grid
 * deletes through ObjectState and ProductGroupRemoved, and it shapes its generated columns from
 * attributes on the bound properties. Unlike the list views, ViewModel is read from DataContext on
 * each access and is not cached.
 */
using OfferSystem.ViewModels;
using OfferSystem.Presentations;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using System.Windows;
using WpfControls;
using WpfControls.Layout;
using Translations.WPF;
using WpfControls.Attributes;

namespace OfferSystem.Views
{
    /// <summary>
    /// Interaction logic for TemplateDetailView.xaml
    /// </summary>
    public partial class TemplateDetailView : UserControl, ITranslateView
    {
        public TemplateDetailView()
        {
            InitializeComponent();
            this.DataContextChanged += TemplateDetailView_DataContextChanged;
        }
        public TemplateDetailViewModel ViewModel
        {
            get
            {
                return this.DataContext as TemplateDetailViewModel;
            }
        }
        private void TemplateDetailView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of another type, or null, leaves no view registered.
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
            }
        }

        public void TranslateNow()
        {
            WPFFormTranslations.Translate(gridMain);
        }
        /// <summary>
        /// Unlike the list views, unsaved rows (Id 0) are only removed from the collection and
        /// never marked Deleted. ProductGroupRemoved is called for every row, with Id 0 for unsaved
        /// ones.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<TemplateProductGroup>().ToList().ForEach(m =>
            {
                if (m.Id == 0) ViewModel.SelectedProductGroups.Remove(m);
                else m.ObjectState = ObjectState.Deleted;
                ViewModel.ProductGroupRemoved(m.Id);
            });
            // Cancelled so the grid does not remove persisted rows that are now only marked
            // Deleted.
            e.Cancel = true;
        }
        public void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            PropertyDescriptor prop = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            // Every generated column takes its read-only flag from the property descriptor first.
            e.Column.IsReadOnly = prop.IsReadOnly;
            if (e.Column.UniqueName == "ObjectStateImage")
            {
                // ObjectStateImage becomes a fixed 26-pixel image column with no header,
                // reordering, filtering or resizing, and the attribute rules below still apply to
                // it.
                GridViewImageColumn imageColumn = new GridViewImageColumn();
                imageColumn.DataMemberBinding = new System.Windows.Data.Binding("ObjectStateImage");
                imageColumn.ImageStretch = System.Windows.Media.Stretch.None;
                imageColumn.Header = "";
                imageColumn.IsReorderable = false;
                imageColumn.IsFilterable = false;
                imageColumn.Width = 26;
                imageColumn.IsResizable = false;
                e.Column = imageColumn;
            }
            var attribute = prop.Attributes[typeof(System.ComponentModel.DataAnnotations.DisplayAttribute)];

            DisplayAlignmentAttribute attAlignment = (DisplayAlignmentAttribute)prop.Attributes[typeof(DisplayAlignmentAttribute)];
            if (attAlignment != null)
            {
                e.Column.TextAlignment = attAlignment.Alignment;
            }
            DisplayDataFormatAttribute attFormat = (DisplayDataFormatAttribute)prop.Attributes[typeof(DisplayDataFormatAttribute)];

            if (attFormat != null)
            {
                var dCol = ((GridViewDataColumn)e.Column);
                dCol.DataFormatString = attFormat.Format;
                e.Column = dCol;
            }
            DisplayViewLengthAttribute attWidth = (DisplayViewLengthAttribute)prop.Attributes[typeof(DisplayViewLengthAttribute)];

            if (attWidth != null)
            {
                // Width wins over the other two settings. With Width 80 the column is 80 pixels
                // and MinWidth is ignored. With Width 0 and MinWidthSet only MinWidth is set;
                // otherwise ViewLength is used as the width.
                if (attWidth.Width > 0)
                {
                    e.Column.Width = new GridViewLength(attWidth.Width, Telerik.Windows.Controls.GridViewLengthUnitType.Pixel);
                }
                else if (attWidth.MinWidthSet)
                {
                    e.Column.MinWidth = attWidth.MinWidth;
                }
                else
                {
                    e.Column.Width = attWidth.ViewLength;
                }
            }
            // GetOrder returns null when no Order was given, and null == 0 is false. So only a
            // missing DisplayAttribute or an explicit Order of 0 hides the column, clears its
            // filters and makes it unfilterable.
            if (attribute == null || (attribute as System.ComponentModel.DataAnnotations.DisplayAttribute).GetOrder() == 0)
            {
                e.Column.ClearFilters();
                e.Column.IsVisible = false;
                e.Column.IsFilterable = false;
            }

        }

        private void typeDropdown_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler assumes it is attached to a RadComboBox; any other sender gives null
            // here.
            var control = sender as RadComboBox;
            // Index -1 means nothing is selected. The binding of SelectedValue to
            // Template.TemplateTypeId is set again on the combo box, and the event is marked
            // handled so it goes no further.
            if (control.SelectedIndex == -1)
            {
                control.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "Template.TemplateTypeId");
                e.Handled = true;
            }
        }
    }
}

/*
 * Code-behind for a contract detail view whose grid columns are shaped from attributes on the
 * bound item properties: read-only state, text alignment, data format string, width and
 * visibility.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls.Attributes;

namespace OfferSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for OfferContractDetailView.xaml
    /// </summary>
    public partial class OfferContractDetailView : UserControl
    {
        public OfferContractDetailView()
        {
            InitializeComponent();
        }
        public void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var p = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            e.Column.IsReadOnly = p.IsReadOnly;
            var atr = p.Attributes[typeof(System.ComponentModel.DataAnnotations.DisplayAttribute)];
            var align = (DisplayAlignmentAttribute)p.Attributes[typeof(DisplayAlignmentAttribute)];
            if (align != null)
            {
                e.Column.TextAlignment = align.Alignment;
            }//fi

            var dataFormat = (DisplayDataFormatAttribute)p.Attributes[typeof(DisplayDataFormatAttribute)];
            if (dataFormat != null)
            {
                var column = (GridViewDataColumn)e.Column;
                column.DataFormatString = dataFormat.Format;
                e.Column = column;
            }

            // At most one width setting applies: a positive Width fixes the column in pixels, else
            // MinWidth is used if marked as set, else the ViewLength value becomes the width.
            var length = (DisplayViewLengthAttribute)p.Attributes[typeof(DisplayViewLengthAttribute)];
            if (length != null)
            {
                if (length.Width > 0)
                {
                    e.Column.Width = new Telerik.Windows.Controls.GridViewLength(length.Width, GridViewLengthUnitType.Pixel);
                }
                else if (length.MinWidthSet)
                {
                    e.Column.MinWidth = length.MinWidth;
                }
                else
                {
                    e.Column.Width = length.ViewLength;
                }
            }//fi
            // A column is hidden and unfilterable when its property has no Display attribute or an
            // Order of 0; GetOrder is null when Order is unset, and null is not 0, so a Display
            // attribute without Order keeps the column visible.
            if (atr == null || (atr as System.ComponentModel.DataAnnotations.DisplayAttribute).GetOrder() == 0)
            {
                e.Column.ClearFilters();
                e.Column.IsVisible = false;
                e.Column.IsFilterable = false;
            }//fi
        }
    }
}

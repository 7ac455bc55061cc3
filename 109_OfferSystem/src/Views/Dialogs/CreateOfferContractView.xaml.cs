/*
 * Code-behind for a contract dialog whose signers grid is set up from view-model metadata. When
 * the DataContext becomes a CreateOfferContractViewModel, row reordering on the signers grid
 * follows its HasEditAccess flag. AutoGeneratingColumn shapes each generated column from
 * attributes on the bound property: read-only state, alignment, format, width and visibility. It
 * also swaps the SignerType column for a combo box that lists every SignerType value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OfferSystem.Behaviors;
using OfferSystem.Contracts.Enums;
using OfferSystem.ViewModels.Dialogs;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls.Attributes;
using WpfControls.Controls;
using Helper = WpfControls.Controls.Helper;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace OfferSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for CreateOfferContractView.xaml
    /// </summary>
    public partial class CreateOfferContractView : UserControl
    {
        public CreateOfferContractView()
        {
            InitializeComponent();
            this.DataContextChanged += CreateOfferContractView_DataContextChanged;
        }

        public CreateOfferContractViewModel ViewModel => this.DataContext as CreateOfferContractViewModel;

        /// <summary>
        /// Runs on every DataContext change; a null or non-matching context leaves the earlier
        /// reorder setting in place.
        /// </summary>
        private void CreateOfferContractView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if(ViewModel == null) return;
            RowReorderBehavior.SetIsEnabled(signers, ViewModel.HasEditAccess);
        }

        public void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var p = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            e.Column.IsReadOnly = p.IsReadOnly;
            var atr = p.Attributes[typeof(System.ComponentModel.DataAnnotations.DisplayAttribute)];
            var align = (DisplayAlignmentAttribute)p.Attributes[typeof(DisplayAlignmentAttribute)];
            if(align != null) {
                e.Column.TextAlignment = align.Alignment;
            }//fi

            var dataFormat = (DisplayDataFormatAttribute)p.Attributes[typeof(DisplayDataFormatAttribute)];
            if(dataFormat != null) {
                var column = (GridViewDataColumn)e.Column;
                column.DataFormatString = dataFormat.Format;
                e.Column = column;
            }

            // Only one width rule applies. A positive Width gives a fixed pixel column (Width 120
            // gives 120 px) and then MinWidth and ViewLength are ignored; otherwise MinWidth
            // applies if marked as set, else ViewLength becomes the width.
            var length = (DisplayViewLengthAttribute)p.Attributes[typeof(DisplayViewLengthAttribute)];
            if(length != null) {
                if(length.Width > 0) {
                    e.Column.Width = new Telerik.Windows.Controls.GridViewLength(length.Width, GridViewLengthUnitType.Pixel);
                }
                else if(length.MinWidthSet)
                {
                    e.Column.MinWidth = length.MinWidth;
                }
                else
                {
                    e.Column.Width = length.ViewLength;
                }
            }//fi
            // GetOrder returns null when Order is not set, and null is not 0, so a Display
            // attribute without Order keeps the column visible; only a missing attribute or Order
            // = 0 hides the column and turns off its filtering.
            if (atr == null || (atr as System.ComponentModel.DataAnnotations.DisplayAttribute).GetOrder() == 0) {
                e.Column.ClearFilters();
                e.Column.IsVisible = false;
                e.Column.IsFilterable = false;
            }//fi
            // The replacement column is a new object, so the visibility, width, alignment and
            // format set above on the generated column do not carry over; header and read-only
            // state are copied by hand.
            if (e.Column.UniqueName == "SignerType")
            {
                var column = new DynamicComboBoxColumn<Presentations.ContractSigner, SignerType>(GetSignerTypes, m => m.SignerType, false);
                column.DataMemberBinding = new System.Windows.Data.Binding("SignerType");
                column.Header = p.DisplayName;
                column.IsReadOnly = p.IsReadOnly;
                e.Column = (GridViewColumn)column;
            }
        }

        private List<SignerType> GetSignerTypes()
        {
            return Enum.GetValues(typeof(SignerType)).Cast<SignerType>().ToList();
        }
    }
}

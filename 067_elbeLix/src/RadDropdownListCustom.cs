/*
 * Provides two drop-down list variants that, on validation, set the selection to the item whose
 * text exactly matches the typed text, or clear it when the text is blank. iRadDropDownList also
 * enables mouse-wheel scrolling only while its popup is open. When PreventDoubleDropDown is set,
 * it also switches auto-complete to Append while the popup is open and back to SuggestAppend when
 * it closes. DerivedRadDropDownListElement does the same validation at element level and presents
 * itself to themes as the base element type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls;

namespace elbeLix
{
    public class iRadDropDownList : RadDropDownList
    {
        private bool stopDoubleDropDown = false;

        public  iRadDropDownList()
        {
            // The wheel stays off while the list is closed so scrolling over it does not change
            // the value; the popup handlers toggle it.
            this.EnableMouseWheel = false;
            this.Height = 20;
            this.MinimumSize = new System.Drawing.Size(45, 20);
        }


   
        protected override void OnValidating(CancelEventArgs e)
        {
            // Typed text that matches no item exactly leaves nothing selected.
            this.SelectedIndex = string.IsNullOrWhiteSpace(this.Text) ? -1 : this.FindStringExact(this.Text);
            base.OnValidating(e);
        }

        protected override void element_PopupOpened(object sender, EventArgs e)
        {

            this.EnableMouseWheel = true;
            base.element_PopupOpened(sender, e);

            if (stopDoubleDropDown)
            {
                // Only applied when the flag is set; on close the mode is forced to SuggestAppend
                // regardless of what it was before the popup opened.
                this.AutoCompleteMode = AutoCompleteMode.Append;
            }

        }

        protected override void element_PopupClosed(object sender, RadPopupClosedEventArgs args)
        {
            this.EnableMouseWheel = false;
            base.element_PopupClosed(sender, args);

            if (stopDoubleDropDown)
            {
                this.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }
        }

        [Category("Behavior"), DefaultValue(false)]
        public virtual bool PreventDoubleDropDown
        {
            get
            {
                return stopDoubleDropDown;
            }
            set
            {
                stopDoubleDropDown = value;
            }
        }

    }


    public class DerivedRadDropDownListElement : RadDropDownListElement
    {
        /// <summary>
        /// Validate use DropDownText and try to find DataItem object and set the value
        /// In this way that means you user only certain value that you listed intially at from class definition
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(ValueChangingEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.Text))
                this.SelectedIndex = -1;
            else
            {
                this.SelectedIndex = this.FindStringExact(this.Text);
            }
            base.OnValidating(e);
        }

        protected override Type ThemeEffectiveType
        {
            get
            {
                // Reporting the base element type makes the theme engine style this subclass as a
                // normal RadDropDownListElement.
                return typeof(RadDropDownListElement); //to fix the theme problem
            }
        }
    }
}

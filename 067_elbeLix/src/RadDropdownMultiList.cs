/*
 * Drop-down list that builds its element from CustomEditorElement and keeps that element in the
 * public Editor field, while presenting itself to themes as RadDropDownList. Items is redeclared
 * only to attach a designer collection editor, and that editor adds CustomListDataItem to the item
 * types offered for new items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using Telerik.WinControls;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Design;
using Telerik.WinControls.UI.Design;

namespace elbeLix
{
    public class iRadDropdownMultiList : RadDropDownList
    {
        public CustomEditorElement Editor;

        /// <summary>
        /// The setter ignores assigned values, so the theme class name stays fixed.
        /// </summary>
        public override string ThemeClassName
        {
            get
            {
                return typeof(RadDropDownList).FullName;
            }
            set
            {
            }
        }
        protected override RadDropDownListElement CreateDropDownListElement()
        {
            // Called by the base class while it creates the control; Editor is null until then.
            this.Editor = new CustomEditorElement();
            return this.Editor;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CustomListControlCollectionEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [Description("Gets a collection representing the items contained in this RadDropDownList.")]
        public new RadListDataItemCollection Items
        {
            get
            {
                return base.Items;
            }
        }
    }


    public class CustomListControlCollectionEditor : RadListControlCollectionEditor
    {
        public CustomListControlCollectionEditor(Type itemType)
            : base(itemType)
        {
        }
        protected override Type[] CreateNewItemTypes()
        {
            Type[] currentTypes = base.CreateNewItemTypes();
            // Copies the base types and appends one slot; one base type becomes two, with
            // CustomListDataItem last.
            Type[] newTypes = new Type[currentTypes.Length + 1];
            currentTypes.CopyTo(newTypes, 0);
            newTypes[currentTypes.Length] = typeof(CustomListDataItem);
            return newTypes;
        }
    }
}

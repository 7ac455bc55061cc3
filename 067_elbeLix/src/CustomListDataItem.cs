/*
 * Keeps a Checked value on a Telerik list item in step with the object bound to it: when that
 * object signals a "Checked" change, the item copies the bound item's Selected state.
 */
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace elbeLix
{
    public class CustomListDataItem : RadListDataItem
    {
        /// <summary>
        /// Registers Checked as a RadProperty that defaults to false.
        /// </summary>
        public static readonly RadProperty CheckedProperty =
            RadProperty.Register("Checked", typeof(bool), typeof(CustomListDataItem), new RadElementPropertyMetadata(false));

        public bool Checked
        {
            get { return (bool)this.GetValue(CheckedProperty); }
            set { this.SetValue(CheckedProperty, value); }
        }

        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Subscribes only when the bound value supports change notification.
        /// </summary>
        protected override void SetDataBoundItem(bool dataBinding, object value)
        {
            base.SetDataBoundItem(dataBinding, value);

            if (value is System.ComponentModel.INotifyPropertyChanged)
            {
                System.ComponentModel.INotifyPropertyChanged notifier = value as System.ComponentModel.INotifyPropertyChanged;
                notifier.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
            }
        }

        void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                // Acts only when DataBoundItem is itself a RadListDataItem; otherwise Checked
                // stays as it was.
                RadListDataItem boundItem = this.DataBoundItem as RadListDataItem;
                if (boundItem != null)
                {
                    Checked = boundItem.Selected;
                }
            }
        }
    }
}

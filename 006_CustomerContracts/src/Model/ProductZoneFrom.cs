/*
 * A bindable zone entry whose only state is its ObjectState, set to Added on construction and
 * announced through PropertyChanged.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using CustomerContracts.Layout;

namespace CustomerContracts.Model
{
    public class ProductZoneFrom : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;

        public ProductZoneFrom()
        {
            ObjectState = ObjectState.Added;
        }

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set 
            {
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Within this class only ObjectState raises events, and it is excluded here. This
            // branch therefore acts only if a derived class calls the method with another name.
            if (propertyName != "ObjectState" && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

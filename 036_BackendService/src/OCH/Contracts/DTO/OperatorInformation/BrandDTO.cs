/*
 * WCF data contract for a brand tied to an operator by OperatorID, which is a long while ID is an
 * int. Each setter stores the value and then raises PropertyChanged with the property's name, even
 * when the new value equals the old one.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.OperatorInformation
{
    [DataContract()]
    public class BrandDTO : INotifyPropertyChanged
    {
        private int id;
        private long operatorID;
        private string name;

        #region DataMembers

        [DataMember()] 
        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
                // The literal must match the property name exactly because binding clients match
                // on it; renaming a property means changing its literal too.
                this.NotifyPropertyChanged("ID");
            }
        }

        [DataMember()] 
        public long OperatorID
        {
            get
            {
                return this.operatorID;
            }
            set
            {
                this.operatorID = value;
                this.NotifyPropertyChanged("OperatorID");
            }
        }

        [DataMember()] 
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.NotifyPropertyChanged("Name");
            }
        }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            // PropertyChanged is null while no handler is attached, and invoking a null delegate
            // throws NullReferenceException, so this check is required.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}

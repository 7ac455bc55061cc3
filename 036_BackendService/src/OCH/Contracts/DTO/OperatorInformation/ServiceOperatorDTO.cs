/*
 * WCF data contract for a service operator belonging to an operator through OperatorID. It mirrors
 * BrandDTO exactly: each setter stores the value and then raises PropertyChanged unconditionally.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.OperatorInformation
{
    [DataContract()]
    public class ServiceOperatorDTO : INotifyPropertyChanged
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
                // The event name passed here must equal the property name, or bound views
                // listening for Name will not refresh.
                this.name = value;
                this.NotifyPropertyChanged("Name");
            }
        }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            // The handler list is null until something subscribes, so the check prevents a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}

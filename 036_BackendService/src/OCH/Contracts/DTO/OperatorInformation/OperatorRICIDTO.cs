/*
 * WCF data contract holding a RoutingInfo and ChargingInfo pair with an ID and creation time.
 * Every setter raises PropertyChanged after storing the value, without comparing it to the old
 * one, so assigning the same value still fires the event.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.OperatorInformation
{
    [DataContract()]
    public class OperatorRICIDTO : INotifyPropertyChanged
    {
        private int id;
        /// <summary>
        /// The backing field charginInfo serves the ChargingInfo property. DataMember sits on the
        /// property, so the serialized member is named ChargingInfo and the field's spelling never
        /// reaches the wire.
        /// </summary>
        private string charginInfo;
        private string routingInfo;
        private DateTime created;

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
                id = value;
                NotifyPropertyChanged("ID");
            }
        }

        [DataMember()]
        public string ChargingInfo
        {
            get
            {
                return this.charginInfo;
            }
            set
            {
                charginInfo = value;
                NotifyPropertyChanged("ChargingInfo");
            }
        }

        [DataMember()]
        public string RoutingInfo
        {
            get
            {
                return this.routingInfo;
            }
            set
            {
                routingInfo = value;
                NotifyPropertyChanged("RoutingInfo");
            }
        }

        [DataMember()]
        public DateTime Created
        {
            get
            {
                return this.created;
            }
            set
            {
                created = value;
                // Created is a non-nullable DateTime, so an instance that never sets it serializes
                // DateTime.MinValue.
                NotifyPropertyChanged("Created");
            }
        }
        #endregion

        #region INotifyPropertyChanged


        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            // Without subscribers PropertyChanged is null, and this check keeps the call from
            // throwing NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}

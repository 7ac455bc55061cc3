/*
 * Bindable holder for a porting request's number bounds, state, type and date bounds, each
 * nullable so any can be left empty. Every setter compares the incoming value with its backing
 * field and only on a change stores it and raises PropertyChanged. Repeated assignments of the
 * same value therefore raise no event. Unlike PortingDTO it has no DataContract attribute.
 */
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using System;
using System.ComponentModel;

namespace BackendService.OCH.Contracts.DTO.Transport
{
    public class PortingRequestDTO : INotifyPropertyChanged
    {
        #region properties

        private long? _FromNumber;
        public long? FromNumber 
        {  
            get { return _FromNumber; }
            set
            {
                // Lifted equality on long? treats null as equal to null and unequal to any number,
                // so setting 0 over null counts as a change and raises the event.
                if (_FromNumber != value)
                {
                    _FromNumber = value; 
                    RaisePropertyChanged("FromNumber");
                }
            }
        }

        private long? _ToNumber;
        public long? ToNumber 
        {
            get { return _ToNumber; }
            set
            {
                if (_ToNumber != value)
                {
                    _ToNumber = value;
                    RaisePropertyChanged("ToNumber");
                }
            }
        }

        private PortingState? _State;
        public PortingState? State 
        {
            get { return _State; }
            set
            {
                if (_State != value)
                {
                    _State = value;
                    RaisePropertyChanged("State");
                }
            }
        }
        
        private PortingType? _Type;
        public PortingType? Type 
        {
            get { return _Type; }
            set
            {
                if (_Type != value)
                {
                    _Type = value;
                    RaisePropertyChanged("Type");
                }
            }
        }

        private DateTime? _FromDate;
        public DateTime? FromDate 
        {
            get { return _FromDate; }
            set
            {
                if (_FromDate != value)
                {
                    _FromDate = value;
                    RaisePropertyChanged("FromDate");
                }
            }
        }

        private DateTime? _ToDate;
        public DateTime? ToDate 
        {
            get { return _ToDate; }
            set
            {
                if (_ToDate != value)
                {
                    _ToDate = value;
                    RaisePropertyChanged("ToDate");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            // RaisePropertyChanged is protected so a subclass can raise it too; the null check
            // avoids a NullReferenceException when nothing has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}

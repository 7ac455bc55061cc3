/*
 * Holds one Start/End pair of long values and notifies listeners when either changes. Each setter
 * compares before storing, so only real changes raise PropertyChanged. Nothing checks that Start
 * is not greater than End.
 */
using System.ComponentModel;

namespace BackendService.TORNELIX.Contracts.DTO
{
    public class SerieDTO : INotifyPropertyChanged
    {
        private long _Start;
        public long Start
        {
            get { return _Start; }
            set
            {
                // Assigning 5 when Start is already 5 raises nothing, so a listener sees exactly
                // one event per actual change.
                if (_Start != value)
                {
                    _Start = value;
                    this.RaisePropertyChanged("Start");
                }
            }
        }

        private long _End;
        public long End
        {
            get { return _End; }
            set
            {
                if (_End != value)
                {
                    _End = value;
                    this.RaisePropertyChanged("End");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}

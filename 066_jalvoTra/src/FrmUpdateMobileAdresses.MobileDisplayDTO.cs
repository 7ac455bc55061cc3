/*
 * Holds one grid row per mobile: its identity, contact and address fields for display, plus a
 * selection flag that notifies listeners through PropertyChanged, so a bound grid shows flags that
 * are set in code.
 */
using System.ComponentModel;

namespace jalvoTra
{
    internal class MobileDisplayDTO : INotifyPropertyChanged
    {
        public int ID { get; set; }
        public string? MobileNumber { get; set; }
        public string Name { get; set; }
        public string? Streetname { get; set; }
        public string? HouseNo { get; set; }
        public string ZipCode { get; set; }
        public string? CityName { get; set; }

        private bool _updateAdress;

        public bool UpdateAdress
        {
            get { return _updateAdress; }
            set
            {
                // An assignment of the same value raises no event.
                if (_updateAdress != value)
                {
                    _updateAdress = value;
                    OnPropertyChanged(nameof(UpdateAdress));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is null while nothing has subscribed, so nothing is raised then.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

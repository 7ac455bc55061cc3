/*
 * Wraps a CompanyLocation DTO in a public field so it can be shown as a row in the location list,
 * and implements INotifyPropertyChanged through a private helper that raises PropertyChanged for a
 * given property name.
 */
namespace MessageTemplates.Model
{
    using System.ComponentModel;

    using Communicator.Services.DTO;

    public class CompanyLocationPresenter : INotifyPropertyChanged
    {
        public CompanyLocation Location;

        public CompanyLocationPresenter(CompanyLocation location)
        {
            Location = location;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

/*
 * Holds a company location in a public field for binding; the class declares PropertyChanged, but
 * nothing in it raises the event.
 */
using System.ComponentModel;
using Communicator.Services.DTO;

namespace RunPrograms.Model
{
    /// <summary>
    /// Wraps a company location for binding.
    /// </summary>
    public class CompanyLocationPresenter : INotifyPropertyChanged
    {
        public CompanyLocation Location;

        public CompanyLocationPresenter(CompanyLocation location)
        {
            Location = location;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

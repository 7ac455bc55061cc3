/*
 * Holds an item's progress state for a progress list and notifies bindings when it changes;
 * subclasses can call NotifyPropertyChanged for their own properties.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Mobiles.Dialogs.Enums;
using Mobiles.Dialogs.Interfaces;

namespace Mobiles.Dialogs.PresentationClasses
{
    /// <summary>
    /// Base of the items a progress list dialog follows: State raises PropertyChanged.
    /// </summary>
    public class ProgressListItem : IProgressListItem
    {
        private ProgressState state;

        public event PropertyChangedEventHandler PropertyChanged;

        public ProgressState State
        {
            get => state;
            set
            {
                // Setting the same state again raises no event, so repeated updates cause no
                // refresh.
                if (state == value) return;
                state = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName fills in the caller's name, so the State setter passes "State".
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

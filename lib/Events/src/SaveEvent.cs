using System;

namespace Events
{
    /// <summary>
    /// Asks the view model of ViewModelType to save; CloseOnSucces asks it to close the program
    /// once the save has succeeded.
    /// </summary>
    public class SaveEvent
    {
        public SaveEvent(bool closeOnSucces = false, Type viewModelType = null)
        {
            CloseOnSucces = closeOnSucces;
            ViewModelType = viewModelType;
        }

        public bool CloseOnSucces { get; set; }

        /// <summary>Type of the view model that should save; null when the sender names none.</summary>
        public Type ViewModelType { get; set; }
    }
}

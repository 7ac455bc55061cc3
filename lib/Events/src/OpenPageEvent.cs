using System;

namespace Events
{
    /// <summary>
    /// Asks the shell to open the program whose view model is ViewModelType and hand it Selected.
    /// </summary>
    public class OpenPageEvent
    {
        public OpenPageEvent(Type viewModelType, object selected)
        {
            ViewModelType = viewModelType;
            Selected = selected;
        }

        public Type ViewModelType { get; }

        /// <summary>The data the opened view model starts from (an id, a DTO, a tuple, ...).</summary>
        public object Selected { get; }
    }
}

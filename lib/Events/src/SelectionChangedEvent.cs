using System;

namespace Events
{
    /// <summary>
    /// Published by a view model when its selected item changes; listeners compare ViewModelType
    /// with their own view model's type before acting.
    /// </summary>
    public class SelectionChangedEvent
    {
        public SelectionChangedEvent(object data, Type viewModelType)
        {
            Data = data;
            ViewModelType = viewModelType;
        }

        /// <summary>The newly selected item (may be null).</summary>
        public object Data { get; }

        /// <summary>Type of the view model that published the selection.</summary>
        public Type ViewModelType { get; }
    }
}

using System;

namespace elbeLix
{
    /// <summary>
    /// Stores an old and a new value.
    /// </summary>
    public class OldNewEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Both fields start as default(T) but are always overwritten by the constructor.
        /// </summary>
        T m_oldValue = default(T);
        T m_newValue = default(T);

        /// <summary>
        /// Initializes a new instance of the OldNewEventArgs class.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        public OldNewEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// The setters are protected, so handlers can only read the values and only derived classes
        /// can change them.
        /// </summary>
        public T OldValue
        {
            get { return m_oldValue; }
            protected set { m_oldValue = value; }
        }

        public T NewValue
        {
            get { return m_newValue; }
            protected set { m_newValue = value; }
        }
    }
}

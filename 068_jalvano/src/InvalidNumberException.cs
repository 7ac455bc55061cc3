/*
 * Exception that only passes its message to the base Exception constructor.
 */
namespace jalvano
{
    using System;

    internal class InvalidNumberException : Exception
    {
        public InvalidNumberException(string message)
            : base(message)
        {
        }
    }
}

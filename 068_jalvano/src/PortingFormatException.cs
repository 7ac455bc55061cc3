/*
 * Because it derives from FormatException, handlers catching FormatException also catch it.
 */
namespace jalvano
{
    using System;

    internal class PortingFormatException : FormatException
    {
        public PortingFormatException(string message)
            : base(message)
        {
        }
    }
}

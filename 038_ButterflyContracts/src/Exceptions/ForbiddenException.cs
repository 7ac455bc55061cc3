/*
 * Parameterless exception for a forbidden operation that carries no message or data of its own.
 */
using System;

namespace Butterfly.Contracts.Exceptions
{
    public class ForbiddenException : Exception
    {
        public ForbiddenException()
        {

        }
    }
}

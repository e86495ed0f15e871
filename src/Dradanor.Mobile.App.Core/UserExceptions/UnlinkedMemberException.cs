/*
 * Exception type that carries only a message, with no extra data or behavior.
 */
using System;

namespace Dradanor.Mobile.App.Core.UserExceptions
{
    public class UnlinkedMemberException : Exception
    {
        public UnlinkedMemberException(string message)
            : base(message)
        {
        }
    }
}

/*
 * Exception type that carries only a message.
 */
using System;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class WalletException : Exception
    {
        public WalletException(string message) : base(message)
        {
        }
    }
}

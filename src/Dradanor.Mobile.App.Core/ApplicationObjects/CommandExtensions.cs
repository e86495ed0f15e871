/*
 * Lets callers run a command that takes no parameter by passing null for it.
 */
using System.Windows.Input;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public static class CommandExtensions
    {
        public static void Execute(this ICommand command)
        {
            command.Execute(null);
        }
    }
}

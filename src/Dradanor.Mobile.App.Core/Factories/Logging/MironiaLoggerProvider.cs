/*
 * Logger provider that returns a fresh LogApplicationObject per call, ignoring the category name;
 * disposing it does nothing.
 */
using Microsoft.Extensions.Logging;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;

namespace Dradanor.Mobile.App.Core.Factories
{
	public class MironiaLoggerProvider: ILoggerProvider
	{
		public ILogger CreateLogger(string categoryName)
		{
			return new LogApplicationObject();
		}

		public void Dispose()
		{
		}
    }
}

/*
 * Logger factory that hands out a new LogApplicationObject for every category name; adding
 * providers and disposing have no effect.
 */
using Microsoft.Extensions.Logging;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;


namespace Dradanor.Mobile.App.Core.Factories
{
	public class MironiaLoggerFactory : ILoggerFactory
	{
		public void AddProvider(ILoggerProvider provider)
		{
		}

		public ILogger CreateLogger(string categoryName)
		{
			return new LogApplicationObject();
		}

		public void Dispose()
		{
		}
	}
}

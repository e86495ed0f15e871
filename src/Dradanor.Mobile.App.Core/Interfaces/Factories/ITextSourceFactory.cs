namespace Dradanor.Mobile.App.Core.Interfaces.Factories
{
    /// <summary>
    /// This Factory returns datasource text for any number of screens. Examples of sources
    /// are response text, json file, db, etc...
    /// </summary>
    public interface ITextSourceFactory
    {
        /// <summary>
        /// Returns the text for a key and type datasource
        /// </summary>
        /// <param name="key"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        string GetText(string key, string type);

        /// <summary>
        /// Returns the text for a key in the shared datasource
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        string GetSharedText(string key);
    }
}

namespace Dradanor.Mobile.App.Core.Interfaces
{
    /// <summary>
    /// Interface for the Local File System Service
    /// </summary>
    public interface ILocalFileSystemService
    {
        /// <summary>
        /// Returns the whole file at once as bytes; no stream is offered.
        /// </summary>
        byte[] RetrieveFile(string path);
    }
}

/*
 * Reads a file packaged in the app's Android assets by its path and returns its whole contents as
 * a byte array.
 */
using System.IO;
using Android.App;
using Dradanor.Mobile.App.Core.Interfaces;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidLocalFileSystemService : ILocalFileSystemService
    {
        public byte[] RetrieveFile(string path)
        {
            using var asset = Application.Context.Assets.Open(path);
            using var memory = new MemoryStream();
            asset.CopyTo(memory);
            return memory.ToArray();
        }
    }
}

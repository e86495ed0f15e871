// Stand-in for MvvmCross's resource loader base: a platform supplies the stream of a resource (MvvmCross is not served here).
namespace MvvmCross.Base
{
    public abstract class MvxResourceLoader : IMvxResourceLoader
    {
        public bool ResourceExists(string resourcePath)
        {
            using var stream = OpenResource(resourcePath);
            return stream != null;
        }

        public string GetTextResource(string resourcePath)
        {
            using var stream = OpenResource(resourcePath) ?? throw new FileNotFoundException($"Resource {resourcePath} not found.", resourcePath);
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        protected abstract Stream OpenResource(string resourcePath);
    }
}

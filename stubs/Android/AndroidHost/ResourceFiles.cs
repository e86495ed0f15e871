// Stand-in for the compiled resources of an APK: the app's XML resource files, read from the Resources folder beside the program.
using System.Xml.Linq;

namespace AndroidHost
{
    internal static class ResourceFiles
    {
        private static readonly Dictionary<string, XElement> Cache = new Dictionary<string, XElement>();

        public static XElement Load(string folder, int id)
        {
            var name = ResourceMap.NameOf(id);
            if (name == null || ResourceMap.KindOf(id) != folder)
            {
                // An id that exists but belongs to another resource type also throws
                // Resources.NotFoundException here, as it does on Android.
                throw new Android.Content.Res.Resources.NotFoundException($"Resource ID #0x{id:x} is not a {folder} resource.");
            }

            return Load(folder, name) ?? throw new Android.Content.Res.Resources.NotFoundException(
                $"Resource {folder}/{name} (#0x{id:x}): no file {Path.Combine(Device.ResourcesDirectory, folder, name + ".xml")}.");
        }

        public static XElement Load(string folder, string name)
        {
            var path = Find(folder, name + ".xml");
            if (path == null)
            {
                return null;
            }

            lock (Cache)
            {
                if (!Cache.TryGetValue(path, out var root))
                {
                    root = XDocument.Load(path).Root;
                    Cache[path] = root;
                }

                return root;
            }
        }

        public static IEnumerable<string> All(string folder, string pattern)
        {
            var directory = Path.Combine(Device.ResourcesDirectory, folder);
            return Directory.Exists(directory) ? Directory.GetFiles(directory, pattern).OrderBy(p => p, StringComparer.Ordinal) : Enumerable.Empty<string>();
        }

        private static string Find(string folder, string fileName)
        {
            var directory = Path.Combine(Device.ResourcesDirectory, folder);
            var exact = Path.Combine(directory, fileName);
            if (File.Exists(exact))
            {
                return exact;
            }

            // This fallback accepts a file whose name differs only in case. Android's resource
            // compiler admits only lowercase file names, so Android itself has no such lookup.
            return Directory.Exists(directory)
                ? Directory.GetFiles(directory).FirstOrDefault(p => string.Equals(Path.GetFileName(p), fileName, StringComparison.OrdinalIgnoreCase))
                : null;
        }
    }
}

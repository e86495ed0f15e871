// Stand-in for java.io.File, only as the app's folders are handed out (Context.FilesDir).
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public File(File parent, string child)
            : this(System.IO.Path.Combine(parent.Path, child))
        {
        }

        public string Path { get; }

        /// <summary>
        /// GetFullPath also resolves "." and ".." segments, which java.io.File's getAbsolutePath
        /// leaves in.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public string Name => System.IO.Path.GetFileName(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public override string ToString() => Path;
    }
}

// Stand-in for Android.App.MetaDataAttribute: a manifest <meta-data> of an activity (e.g. its parent activity).
namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Value { get; set; }
    }
}

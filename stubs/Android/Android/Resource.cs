// Stand-in for Android.Resource, the framework's own resource ids.
namespace Android
{
    public class Resource
    {
        public class Id
        {
            public const int Home = 16908332;
        }
    }
}

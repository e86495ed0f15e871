// Stand-in for AndroidX.Core.View.GravityCompat (also keeps the AndroidX.Core.View namespace, which the app imports, in existence).
namespace AndroidX.Core.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }
}

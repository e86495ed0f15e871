// Stand-in for MvvmCross's log host: the logger the setup made from the app's log factory (MvvmCross is not served here).
using Microsoft.Extensions.Logging;

namespace MvvmCross.Logging
{
    public static class MvxLogHost
    {
        public static ILogger Default { get; internal set; }
    }
}

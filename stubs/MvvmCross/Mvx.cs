// Stand-in for MvvmCross's static entry point to the IoC container (MvvmCross is not served here).
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider => MvxIoCProvider.Instance;
    }
}

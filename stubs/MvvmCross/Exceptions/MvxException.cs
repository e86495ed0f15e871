// Stand-in for MvvmCross's exception type (MvvmCross is not served here).
namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message)
            : base(message)
        {
        }
    }
}

// Stand-in for MvvmCross's bundle (MvvmCross is not served here).
namespace MvvmCross.ViewModels
{
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data)
        {
            // A null dictionary stays null here, unlike MvvmCross, which stores an empty one.
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }
}

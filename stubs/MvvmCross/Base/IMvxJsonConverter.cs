// Stand-in for MvvmCross's JSON converter interface (MvvmCross is not served here).
namespace MvvmCross.Base
{
    public interface IMvxJsonConverter
    {
        T DeserializeObject<T>(string inputText);
    }
}

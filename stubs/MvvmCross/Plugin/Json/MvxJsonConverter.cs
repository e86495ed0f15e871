// Stand-in for MvvmCross's JSON plugin converter, on System.Text.Json (MvvmCross is not served here).
using System.Text.Json;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Json
{
    public class MvxJsonConverter : IMvxJsonConverter
    {
        public T DeserializeObject<T>(string inputText)
        {
            return JsonSerializer.Deserialize<T>(inputText);
        }
    }
}

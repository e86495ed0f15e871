// Stand-in for MvvmCross's JSON dictionary text provider: a text, or its key when there is none (MvvmCross is not served here).
using MvvmCross.Localization;

namespace MvvmCross.Plugin.JsonLocalization
{
    public class MvxJsonDictionaryTextProvider : IMvxTextProvider
    {
        private readonly Dictionary<(string, string, string), string> _texts = new Dictionary<(string, string, string), string>();

        public string GetText(string namespaceKey, string typeKey, string name)
        {
            return _texts.TryGetValue((namespaceKey, typeKey, name), out var text) ? text : name;
        }

        internal void Add(string namespaceKey, string typeKey, string name, string text)
        {
            _texts[(namespaceKey, typeKey, name)] = text;
        }
    }
}

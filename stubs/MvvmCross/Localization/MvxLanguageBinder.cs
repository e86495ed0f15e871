// Stand-in for MvvmCross's language binder: texts of one namespace and type from the registered text provider (MvvmCross is not served here).
namespace MvvmCross.Localization
{
    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string _namespaceName;
        private readonly string _typeName;
        private IMvxTextProvider _textProvider;

        public MvxLanguageBinder(string namespaceName = null, string typeName = null)
        {
            _namespaceName = namespaceName;
            _typeName = typeName;
        }

        public string GetText(string entryKey)
        {
            _textProvider ??= Mvx.IoCProvider.Resolve<IMvxTextProvider>();
            return _textProvider.GetText(_namespaceName, _typeName, entryKey);
        }
    }
}

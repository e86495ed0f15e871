// Stand-in for MvvmCross's JSON text provider builder: reads "<root>/<language>/<file>.json", each a flat object of key to text, for every type's file (MvvmCross is not served here).
using MvvmCross.Base;
using MvvmCross.Localization;

namespace MvvmCross.Plugin.JsonLocalization
{
    public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
    {
        private readonly string _generalNamespaceKey;
        private readonly string _rootFolderForResources;
        private readonly MvxJsonDictionaryTextProvider _textProvider = new MvxJsonDictionaryTextProvider();

        protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolderForResources)
        {
            _generalNamespaceKey = generalNamespaceKey;
            _rootFolderForResources = rootFolderForResources;
        }

        public IMvxTextProvider TextProvider => _textProvider;

        protected abstract IDictionary<string, string> ResourceFiles { get; }

        public virtual void LoadResources(string whichLocalizationFolder)
        {
            var resourceLoader = Mvx.IoCProvider.Resolve<IMvxResourceLoader>();
            var jsonConverter = Mvx.IoCProvider.Resolve<IMvxJsonConverter>();
            foreach (var file in ResourceFiles)
            {
                var path = $"{_rootFolderForResources}/{whichLocalizationFolder}/{file.Value}.json";
                if (!resourceLoader.ResourceExists(path))
                {
                    continue;
                }

                var texts = jsonConverter.DeserializeObject<Dictionary<string, string>>(resourceLoader.GetTextResource(path));
                foreach (var text in texts)
                {
                    _textProvider.Add(_generalNamespaceKey, file.Key, text.Key, text.Value);
                }
            }
        }
    }
}

// Stand-in for MvvmCross's messenger plugin: loading it registers the messenger (MvvmCross is not served here).
namespace MvvmCross.Plugin.Messenger
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }
    }
}

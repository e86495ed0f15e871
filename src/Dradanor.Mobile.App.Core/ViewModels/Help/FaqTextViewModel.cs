/*
 * Displays one FAQ entry's heading and text. It receives them through Prepare, either from
 * navigation or by direct call, and it can open a link in the simple web view.
 */
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;
using MvvmCross.Navigation;
using Mvx = MvvmCross.Mvx;



namespace Dradanor.Mobile.App.Core.ViewModels.Help
{
    public class FaqTextViewModel : BaseViewModel, MvvmCross.ViewModels.IMvxViewModel<FaqTextViewModelObject>
    {
        private string _heading;
        private string _text;

        public FaqTextViewModel(IAggregateService aggregateService, ApplicationObjects.AppSession appSession,
             IMvxNavigationService navigationService, IWebAuth webAuth) : base(aggregateService, appSession,
             navigationService, webAuth)
        {
        }

        /// <summary>
        /// Copies both fields, and each raises its own change notification. The parameter must be
        /// non-null.
        /// </summary>
        public void Prepare(FaqTextViewModelObject parameter)
        {
            this.Heading = parameter.Heading;
            this.Text = parameter.Text;
        }

        public string Heading
        {
            get => _heading;
            set
            {
                _heading = value;
                RaisePropertyChanged(() => Heading);
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                RaisePropertyChanged(() => Text);
            }
        }

        public void LoadWebView(string url)
        {
            // Null or empty URLs are ignored without navigating.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // The page opens with a blank title, sharing off, and action items on.
            SimpleWebViewModelObject simpleWebViewObject = new SimpleWebViewModelObject
            {
                Url = url,
                Title = "",
                Shareable = false,
                ActionItems = true
            };
            this.NavigationService.Navigate<Core.ViewModels.Helpers.SimpleWebViewModel, SimpleWebViewModelObject>(simpleWebViewObject);   
        }
    }
}

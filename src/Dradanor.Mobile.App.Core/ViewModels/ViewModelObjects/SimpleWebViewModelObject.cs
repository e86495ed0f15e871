/*
 * Navigation parameter for the simple web view: address, title, sharing and action-item flags,
 * settings visibility, user agent and logout cache clearing.
 */
namespace Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects
{
    public class SimpleWebViewModelObject
    {
        public string Url { get; set; }

        public string Title { get; set; }

        public bool Shareable { get; set; }

        public bool ActionItems { get; set; }

        public bool ShouldShowSettings { get; set; }
        
        public string UserAgent { get; set; }
        
        public bool ClearCacheOnLogout { get; set; }
    }
}

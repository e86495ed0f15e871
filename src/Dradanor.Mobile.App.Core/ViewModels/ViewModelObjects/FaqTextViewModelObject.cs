/*
 * Holds one FAQ entry's heading and text for display.
 */
namespace Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects
{
    public class FaqTextViewModelObject
    {
        public string Heading { get; set; }
        public string Text { get; set; }
    }
}

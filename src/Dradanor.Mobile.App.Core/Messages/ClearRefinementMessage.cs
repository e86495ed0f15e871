/*
 * Names one facet whose refinement is to be cleared. Facet is set once, at construction.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages
{
    public class ClearRefinementMessage : MvxMessage
    {
        public string Facet { get; private set; }
        
        public ClearRefinementMessage(object sender, string facet) : base(sender)
        {
            Facet = facet;
        }
    }
}

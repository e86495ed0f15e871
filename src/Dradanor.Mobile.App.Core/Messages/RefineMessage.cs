/*
 * Carries a refinement change: the new RefinementState, the refinement name and, optionally, its
 * value.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages
{
    public class RefineMessage : MvxMessage
    {
        public RefinementState CurrentState { get; private set; }
        public string RefinementName { get; private set; }
        public string RefinementValue { get; private set;  }
        
        /// <summary>
        /// value defaults to null when the caller passes only a name, so subscribers should expect
        /// a null RefinementValue.
        /// </summary>
        public RefineMessage(object sender, RefinementState newState, string name, string value = null)
            : base(sender)
        {
            CurrentState = newState;
            RefinementName = name;
            RefinementValue = value;
        }
    }
}

/*
 * Delivers loaded benefit categories for one BenefitType. The list is stored as passed, so
 * subscribers share the same list instance as the sender.
 */
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.Models.Benefits;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class BenefitsLoadedMessage : MvxMessage
{
    public BenefitType Type { get; private set; }

    public List<BenefitsCategory> Benefits { get; private set; }

    public BenefitsLoadedMessage(object sender, BenefitType type, List<BenefitsCategory> benefits) : base(sender)
    {
        Type = type;
        Benefits = benefits;
    }
}

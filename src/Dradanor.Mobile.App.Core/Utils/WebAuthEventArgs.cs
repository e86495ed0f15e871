/*
 * Event data carrying the member summary loaded after sign-in.
 */
using System;
using Dradanor.Mobile.App.Core.Models.Member;

namespace Dradanor.Mobile.App.Core.Utils
{
    public class WebAuthEventArgs : EventArgs
    {
        public MemberSummaryModel Model { get; set; }
    }
}

namespace Dradanor.Mobile.App.Core.Handlers
{
    public class DefaultVersionHandler : DefaultHandler<bool, VersionHandlerRequest>
    {
        /// <summary>
        /// Any version request not claimed earlier in the chain resolves to false rather than
        /// throwing.
        /// </summary>
        public override bool Handle(VersionHandlerRequest request)
        {
            // This is how the legacy app completed the check.
            return false;
        }
    }
}

/*
 * Sets up the MvvmCross JSON text provider to load localized text from the Text folder under the
 * app's general namespace. The resource map has one entry, whose key and file name are both the
 * shared constant.
 */
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.Utils;
using MvvmCross.Plugin.JsonLocalization;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class TextProviderBuilder : MvxTextProviderBuilder
    {
        private const string RootFolder = "Text";

        public TextProviderBuilder()
            : base(Constants.GeneralNamespace, RootFolder)
        {
        }

        protected override IDictionary<string, string> ResourceFiles => new Dictionary<string, string>
        {
            { Constants.Shared, Constants.Shared }
        };
    }
}

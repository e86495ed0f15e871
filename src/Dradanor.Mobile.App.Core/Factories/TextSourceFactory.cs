/*
 * Looks up localized strings through MvvmCross language binders under the general namespace. It
 * keeps one binder for the most recently requested type and a separate binder for shared texts,
 * which is built on first use.
 */
using System;
using MvvmCross.Localization;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces.Factories;
using Dradanor.Mobile.App.Core.Utils;

namespace Dradanor.Mobile.App.Core.Factories
{
    public class TextSourceFactory : ITextSourceFactory
    {
        private IMvxLanguageBinder _textSource;
        private IMvxLanguageBinder _sharedTextSource;
        private string _type;

        public string GetText(string key, string type)
        {

            // A binder is rebuilt only when none exists or the type changes, compared
            // case-insensitively. After GetText(k, "Home"), a call with "home" reuses it but
            // "Login" replaces it. The null check comes first so _type is read only after it has
            // been set.
            if (_textSource == null
                || !_type.Equals(type, StringComparison.OrdinalIgnoreCase))
            {
                // https://github.com/MvvmCross/MvvmCross/blob/develop/Plugins/JsonLocalization/MvvmCross.Plugin.JsonLocalization/MvxFileTextProvider.cs
                _textSource = new MvxLanguageBinder(Constants.GeneralNamespace, type);
                _type = type;
            }

            return _textSource.GetText(key);
        }

        public string GetSharedText(string key)
        {
            if (_sharedTextSource == null)
            {
                // https://github.com/MvvmCross/MvvmCross/blob/develop/Plugins/JsonLocalization/MvvmCross.Plugin.JsonLocalization/MvxFileTextProvider.cs
                _sharedTextSource = new MvxLanguageBinder(Constants.GeneralNamespace, Constants.Shared);
            }

            return _sharedTextSource.GetText(key);
        }
    }
}

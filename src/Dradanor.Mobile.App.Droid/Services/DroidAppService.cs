/*
 * Android implementation of IAppService. The provider and location overloads return newly
 * constructed models built only from their parameterless constructors. The office-model overloads
 * throw NotSupportedException, so only the provider forms can be used on this platform.
 */
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.Providers;
using System;
using System.Runtime.CompilerServices;

namespace Dradanor.Mobile.App.Droid.Services
{
    class DroidAppService : IAppService
    {
        /// <summary>
        /// Nothing from provider is copied into the returned model.
        /// </summary>
        public AddToContactsModel GetAddToContactsModel(ProviderModel provider)
        {
            return new AddToContactsModel();
        }

        public DirectionsModel GetDirectionsModel(ProviderLocationModel location, string title)
        {
            return new DirectionsModel();
        }

        public ShareModel GetShareModel(ProviderLocationModel location, string title)
        {
            return new ShareModel();
        }

        /// <summary>
        /// Any call with a BaseOfficeModel fails with NotSupportedException here, and the same
        /// holds for the two overloads below.
        /// </summary>
        public AddToContactsModel GetAddToContactsModel(BaseOfficeModel officeModel)
        {
            throw new NotSupportedException();
        }

        public DirectionsModel GetDirectionsModel(BaseOfficeModel officeModel)
        {
            throw new NotSupportedException();
        }

        public ShareModel GetShareModel(BaseOfficeModel officeModel)
        {
            throw new NotSupportedException();
        }
    }
}

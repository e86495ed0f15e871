/*
 * Builds the parameters for a single claim-details request from the claim identifier and sequence
 * number, a fixed application id and the contract identifier taken from the session.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimDetailsRequestModel : IBaseRequest
{
	private readonly AppSession _app;

	public string ClaimIdentifier { get; set; }

	public string ClaimSequenceNumber { get; set; }

	public string ApplicationId { get; set; }

	public string SubscriberIdentifier { get; set; }

	public ClaimDetailsRequestModel()
	{
		// AppSession must already be registered in the MvvmCross container when this constructor
		// runs.
		_app = Mvx.IoCProvider.Resolve<AppSession>();
	}

	public ParameterList Parameters()
	{
		ParameterList parameterList = ParameterList.Create("ClaimIdentifier", ClaimIdentifier);
		parameterList.Add("ClaimSequenceNumber", ClaimSequenceNumber);
		parameterList.Add("ApplicationId", "AccessBlue");
		// Taken from the session rather than from the SubscriberIdentifier property, and null when
		// the session has no member summary.
		parameterList.Add("SubscriberIdentifier", _app.MemberSummary?.ContractIdentifier);
		return parameterList;
	}
}

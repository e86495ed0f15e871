/*
 * Builds the query for a claims search by keeping its filter, sort and paging values in one
 * ParameterList, which Parameters hands out. The string-keyed properties read and write that list
 * directly, so setting a property changes the outgoing request. The parameterless constructor
 * fills in defaults: newest beginning service date first, page 1, all types and statuses, and the
 * last three years. The copying constructor takes the filters of an earlier request but fills the
 * contract and member codes from the current session.
 */
using System;
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimsRequestModel : IBaseRequest
{
    readonly AppSession _app;
    readonly ParameterList _parameterList;
    /// <summary>
    /// Evaluated once per instance. The start is three years back plus one day and the end is
    /// today, so the window spans exactly three years, counting both ends.
    /// </summary>
    readonly DateTime _defaultStartDate = DateTime.Today.AddYears(-3).AddDays(1),
        _defaultEndDate = DateTime.Today;

    /// <summary>
    /// These constants are the parameter names stored in the list. The default SortColumn reuses
    /// the BeginningServiceDate name as the column to sort on.
    /// </summary>
    private const string SortColumnKey = "SortColumn";
    private const string SortOrderKey = "SortOrder";
    private const string PageNumberKey = "PageNumber";
    private const string BeginningServiceDateKey = "BeginningServiceDate";
    private const string EndingServiceDateKey = "EndingServiceDate";
    private const string ClaimTypeKey = "ClaimType";
    private const string ClaimStatusKey = "ClaimStatus";
    private const string ProviderIdKey = "ProviderId";
    private const string MemberIndexKey = "memberIdIndex";
    private const string ResultSetIdKey = "ResultSetId";
    private const string ClaimIdentifierKey = "ClaimIdentifiers";

    public string ContractIdentifier { get; set; }

    public string MemberCode { get; set; }

    /// <summary>
    /// Copies the filters of an earlier request. ClaimIdentifiers and SelectedMembers are not
    /// carried over, and the contract and member codes come from the session instead.
    /// </summary>
    public ClaimsRequestModel(ClaimsRequestModel claimsRequestModel)
    {
        _app = Mvx.IoCProvider.Resolve<AppSession>();

        _parameterList = new ParameterList();
        SortColumn = BeginningServiceDateKey;
        SortOrder = "Descending";
        PageNumber = 1;

        // An empty sort column or sort order, or a page number of zero or below, keeps the default
        // set just above.
        if (!string.IsNullOrEmpty(claimsRequestModel.SortColumn))
            SortColumn = claimsRequestModel.SortColumn;

        if (!string.IsNullOrEmpty(claimsRequestModel.SortOrder))
            SortOrder = claimsRequestModel.SortOrder;

        if (claimsRequestModel.PageNumber > 0)
            PageNumber = claimsRequestModel.PageNumber;

        // These are copied as they are, so null or empty values pass through without falling back
        // to defaults.
        BeginningServiceDate = claimsRequestModel.BeginningServiceDate;
        EndingServiceDate = claimsRequestModel.EndingServiceDate;
        ClaimType = claimsRequestModel.ClaimType;
        ClaimStatus = claimsRequestModel.ClaimStatus;
        ProviderId = claimsRequestModel.ProviderId;
        ResultSetId = claimsRequestModel.ResultSetId;

        // This will prevent users from accidentally unlinking by searching with
        // a saved ContractId and MemberCode from a Claims Filter or a
        // Saved Claim
        var contractParameter = _parameterList.Find(r => r.Value == "ContractIdentifier");
        if (contractParameter != null)
        {
            _parameterList.Remove(contractParameter);
        }

        var memberCodeParameter = _parameterList.Find(r => r.Value == "MemberCode");
        if (memberCodeParameter != null)
        {
            _parameterList.Remove(memberCodeParameter);
        }

        // Read from AppSession at copy time; each value is null when the session has no member
        // summary or no active member.
        _parameterList.Add("ContractIdentifier", _app.MemberSummary?.ContractIdentifier);
        _parameterList.Add("MemberCode", _app.ActiveMember?.MemberCode);
    }

    /// <summary>
    /// Unlike the copy constructor, this one adds no ContractIdentifier or MemberCode entries to
    /// the list; the properties with those names are plain and are never written into it.
    /// </summary>
    public ClaimsRequestModel()
    {
        _app = Mvx.IoCProvider.Resolve<AppSession>();

        _parameterList = new ParameterList();
        SortColumn = BeginningServiceDateKey;
        SortOrder = "Descending";
        PageNumber = 1;

        ClaimType = "All";
        ClaimStatus = "All";
        // ToShortDateString follows the current culture, so the format of the date text depends on
        // device settings.
        BeginningServiceDate = _defaultStartDate.ToShortDateString();
        EndingServiceDate = _defaultEndDate.ToShortDateString();
        ResultSetId = null;
    }
    
    /// <summary>
    /// Each property from here on is a view over _parameterList, keyed by the constants above, so a
    /// get returns whatever the list holds at that moment.
    /// </summary>
    public string ResultSetId
    {
        get => _parameterList.GetValue(ResultSetIdKey);
        set => _parameterList.SetValue(ResultSetIdKey, value);
    }
    
    public string SortColumn
    {
        get => _parameterList.GetValue(SortColumnKey);
        set => _parameterList.SetValue(SortColumnKey, value);
    }

    public string SortOrder
    {
        get => _parameterList.GetValue(SortOrderKey);
        set => _parameterList.SetValue(SortOrderKey, value);
    }

    public int PageNumber
    {
        get => _parameterList.GetValue<int>(PageNumberKey);
        // Stored as text; for example, 2 is written as "2" and read back through GetValue<int>.
        set => _parameterList.SetValue(PageNumberKey, value.ToString());
    }

    public string BeginningServiceDate
    {
        get => _parameterList.GetValue(BeginningServiceDateKey);
        set => _parameterList.SetValue(BeginningServiceDateKey, value);
    }

    public string EndingServiceDate
    {
        get => _parameterList.GetValue(EndingServiceDateKey);
        set => _parameterList.SetValue(EndingServiceDateKey, value);
    }

    public string ClaimType
    {
        get => _parameterList.GetValue(ClaimTypeKey);
        set => _parameterList.SetValue(ClaimTypeKey, value);
    }

    public string ClaimStatus
    {
        get => _parameterList.GetValue(ClaimStatusKey);
        set => _parameterList.SetValue(ClaimStatusKey, value);
    }

    public string ProviderId
    {
        get => _parameterList.GetValue(ProviderIdKey);
        set => _parameterList.SetValue(ProviderIdKey, value);
    }

    public List<string> ClaimIdentifiers
    {
        get => _parameterList.GetListValue(ClaimIdentifierKey);
        // Stored as a list value under the ClaimIdentifiers name rather than as a single string.
        set => _parameterList.SetListValue(ClaimIdentifierKey, value);
    }

    /// <summary>
    /// Kept only on the object and not part of the list that Parameters returns.
    /// </summary>
    public List<string> SelectedMembers { get; set; }

    /// <summary>
    /// Returns the backing list itself, not a copy, so property sets made afterward show up in it.
    /// </summary>
    public ParameterList Parameters()
    {
        return _parameterList;
    }

}

// Stand-in for the member's back-end: the contents of data.json and the look-ups every area shares.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Dradanor.Server;

public class ServerData
{
    public SsoData Sso { get; set; }
    public List<PersonData> Members { get; set; } = new();
    public List<ContractData> Contracts { get; set; } = new();
    public List<ClaimData> Claims { get; set; } = new();
    public List<BenefitCategoryData> Benefits { get; set; } = new();
    public List<CostsData> Costs { get; set; } = new();
    public List<NetworkData> Networks { get; set; } = new();
    public List<ProviderData> Providers { get; set; } = new();
    public List<CustomerServiceData> CustomerService { get; set; } = new();
    public List<OfficeData> Offices { get; set; } = new();
    public List<HelpSectionData> Help { get; set; } = new();
    public List<PromotionData> Promotions { get; set; } = new();
    public Dictionary<string, bool> FeatureFlags { get; set; } = new();
    public Dictionary<string, VersionData> Versions { get; set; } = new();
    public ServiceAvailabilityData ServiceAvailability { get; set; } = new();
    public List<PlaceData> Places { get; set; } = new();
    public Dictionary<string, string> SitePages { get; set; } = new();

    public static ServerData Load(string path)
    {
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            Converters = { new JsonStringEnumConverter() }
        };
        return JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path), options);
    }

    public PersonData Person(string cimKey) => Members.FirstOrDefault(m => m.CimKey == cimKey);

    public List<ContractData> ContractsOf(string cimKey) => Contracts.Where(c => c.Members.Any(m => m.CimKey == cimKey)).ToList();

    public ContractData DefaultContract(string cimKey)
    {
        var contracts = ContractsOf(cimKey);
        return contracts.FirstOrDefault(c => c.IsActive) ?? contracts.FirstOrDefault();
    }

    public ContractData ContractOf(string cimKey, string contractId) =>
        ContractsOf(cimKey).FirstOrDefault(c => string.Equals(c.ContractIdentifier, contractId, StringComparison.OrdinalIgnoreCase));

    public List<ContractMemberData> VisibleMembers(ContractData contract, string cimKey)
    {
        var self = contract.Members.FirstOrDefault(m => m.CimKey == cimKey);
        if (self == null)
            return new List<ContractMemberData>();

        return self.Subscriber ? contract.Members.ToList() : new List<ContractMemberData> { self };
    }

    public string MemberName(string cimKey) => Person(cimKey)?.Name ?? cimKey;

    public ProviderData Provider(string id) => Providers.FirstOrDefault(p => p.Id == id);

    public bool IsInNetwork(ProviderData provider, ContractData contract) =>
        provider != null && provider.Tiers.Values.Any(networks => networks.Contains(contract.NetworkName, StringComparer.OrdinalIgnoreCase));
}

public class SsoData
{
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public string Username { get; set; }
    public string CimKey { get; set; }
    public int TokenLifetimeSeconds { get; set; } = 3600;
}

public class PersonData
{
    public string CimKey { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public DateTime DateOfBirth { get; set; }
    public string Email { get; set; }
    public string AddressLine1 { get; set; }
    public string AddressLine2 { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string Zip { get; set; }

    [JsonIgnore]
    public string Name => $"{FirstName} {LastName}";
}

public class ContractData
{
    public string ContractIdentifier { get; set; }
    public string Prefix { get; set; }
    public string NetworkName { get; set; }
    public string CoverageStatus { get; set; }
    public List<ContractMemberData> Members { get; set; } = new();

    [JsonIgnore]
    public bool IsActive => string.Equals(CoverageStatus, "Active", StringComparison.OrdinalIgnoreCase);
}

public class ContractMemberData
{
    public string CimKey { get; set; }
    public string MemberCode { get; set; }
    public bool Subscriber { get; set; }
    public bool Health { get; set; }
    public bool Dental { get; set; }
    public bool Vision { get; set; }
}

public class ClaimData
{
    public string ClaimId { get; set; }
    public string Contract { get; set; }
    public string MemberCode { get; set; }
    public string ProviderId { get; set; }
    public string Type { get; set; }
    public string Status { get; set; }
    public string TypeOfService { get; set; }
    public int ServiceDaysAgo { get; set; }
    public int ReceivedDaysAfter { get; set; }
    public int PaidDaysAfter { get; set; }
    public List<ClaimLineData> Lines { get; set; } = new();
    public List<ExclusionData> Exclusions { get; set; } = new();

    [JsonIgnore]
    public bool InProgress => Status == "In Progress";

    [JsonIgnore]
    public bool IsPharmacy => Type == "Pharmacy";
}

public class ClaimLineData
{
    public int DayOffset { get; set; }
    public decimal Charged { get; set; }
    public decimal Discount { get; set; }
    public decimal Deductible { get; set; }
    public decimal Copay { get; set; }
    public decimal Coinsurance { get; set; }
    public decimal NotCovered { get; set; }
    public decimal Excluded { get; set; }
    public decimal OtherCarrier { get; set; }

    [JsonIgnore]
    public decimal MemberLiability => Deductible + Copay + Coinsurance + NotCovered + Excluded;

    [JsonIgnore]
    public decimal PlanPaid => Charged - Discount - MemberLiability - OtherCarrier;
}

public class ExclusionData
{
    public string Type { get; set; }
    public string Message { get; set; }
}

public class BenefitCategoryData
{
    public string Type { get; set; }
    public string Name { get; set; }
    public string Title { get; set; }
    public List<BenefitData> SubCategories { get; set; } = new();
}

public class BenefitData
{
    public string Name { get; set; }
    public string ProductPrefix { get; set; }
    public string SummaryType { get; set; }
    public string Description { get; set; }
    public string Text { get; set; }
}

public class CostsData
{
    public string Contract { get; set; }
    public List<CoinsuranceData> Coinsurance { get; set; } = new();
    public List<CopayData> Copays { get; set; } = new();
    public List<AccumulatorData> Deductibles { get; set; } = new();
    public List<AccumulatorData> OutOfPocket { get; set; } = new();
    public HraData Hra { get; set; }
    public List<ThirdPartyData> ThirdParty { get; set; } = new();
}

public class CoinsuranceData
{
    public string Description { get; set; }
    public CoinsuranceType CoinsuranceType { get; set; }
    public int HealthPlanShare { get; set; }
    public int MemberShare { get; set; }
}

public class CopayData
{
    public string Description { get; set; }
    public CopayType CopayType { get; set; }
    public CostBenefitType BenefitType { get; set; } = CostBenefitType.Medical;
    public decimal Amount { get; set; }
}

public class AccumulatorData
{
    public string Description { get; set; }
    public CostBenefitType BenefitType { get; set; } = CostBenefitType.Medical;
    public DeductibleType DeductibleType { get; set; }
    public OutOfPocketType OutOfPocketType { get; set; }
    public bool InNetwork { get; set; }
    public decimal? Individual { get; set; }
    public decimal? Family { get; set; }
}

public class HraData
{
    public string Description { get; set; }
    public decimal PriorYearCarryover { get; set; }
    public decimal AnnualAllocation { get; set; }
}

public class ThirdPartyData
{
    public string Description { get; set; }
    public ThirdPartyType ThirdPartyType { get; set; }
    public CostBenefitType BenefitType { get; set; }
}

public class NetworkData
{
    public string Name { get; set; }
    public string ShortName { get; set; }
    public NetworkCategory Category { get; set; }
    public List<string> Prefix { get; set; } = new();
}

public class ProviderData
{
    public string Id { get; set; }
    public string Name { get; set; }
    public ProviderKind Type { get; set; }
    public string Specialty { get; set; }
    public string Gender { get; set; }
    public List<string> Languages { get; set; } = new();
    public bool AcceptingNewPatients { get; set; }
    public string MedicalSchool { get; set; }
    public List<ResidencyData> Residencies { get; set; } = new();
    public List<string> BlueDistinctionCodes { get; set; } = new();
    public Dictionary<string, string> Attributes { get; set; } = new();
    public Dictionary<string, List<string>> Tiers { get; set; } = new();
    public List<LocationData> Locations { get; set; } = new();
}

public class ResidencyData
{
    public string Name { get; set; }
    public int Year { get; set; }
}

public class LocationData
{
    public string AddressLine1 { get; set; }
    public string AddressLine2 { get; set; }
    public string City { get; set; }
    public string StateOrProvince { get; set; }
    public string PostalCode { get; set; }
    public string Phone { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}

public class CustomerServiceData
{
    public string MemberPlan { get; set; }
    public string Hours { get; set; }
    public string Phone { get; set; }
    public string Email { get; set; }
}

public class OfficeData
{
    public string Kind { get; set; }
    public string OfficeName { get; set; }
    public string PageTitle { get; set; }
    public string DescriptionTitle { get; set; }
    public string Description { get; set; }
    public string HoursOfOperationTitle { get; set; }
    public string Hours { get; set; }
    public string Days { get; set; }
    public string OtherHours { get; set; }
    public string OtherDays { get; set; }
    public List<PhoneData> Phones { get; set; } = new();
    public string EmailTitle { get; set; }
    public string Email { get; set; }
    public string WebSite { get; set; }
    public AddressData Address { get; set; }
    public float? Latitude { get; set; }
    public float? Longitude { get; set; }
}

public class PhoneData
{
    public string Title { get; set; }
    public string Number { get; set; }
}

public class AddressData
{
    public string Title { get; set; }
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string Address3 { get; set; }
    public string Address4 { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string Zip { get; set; }
}

public class HelpSectionData
{
    public string Id { get; set; }
    public List<HelpSubsectionData> SubsectionList { get; set; } = new();
}

public class HelpSubsectionData
{
    public string Id { get; set; }
    public string Text { get; set; }
}

public class PromotionData
{
    public string Id { get; set; }
    public string Url { get; set; }
    public int Order { get; set; }
    public bool Default { get; set; }
    public int StartDaysAgo { get; set; }
    public int EndInDays { get; set; }
    public List<string> Devices { get; set; } = new();
}

public class VersionData
{
    public string VersionNumber { get; set; }
    public string MinimumVersionNumber { get; set; }
    public string MinimumOsVersion { get; set; }
}

public class ServiceAvailabilityData
{
    public string Title { get; set; }
    public string Message { get; set; }
    public List<ServiceData> Services { get; set; } = new();
}

public class ServiceData
{
    public ServiceType ServiceType { get; set; }
    public bool Available { get; set; }
    public string MessageHeader { get; set; }
    public string MessageBody { get; set; }
}

public class PlaceData
{
    public string Address { get; set; }
    public double Lat { get; set; }
    public double Lng { get; set; }
    public List<string> Aliases { get; set; } = new();
}

public enum CostType { Coinsurance, Deductible, OutOfPocket, Copay, HealthReimbursementArrangement, ThirdParty }
public enum CostBenefitType { Contraceptive, Dental, Medical, PediatricDental, PediatricVision, Vision }
public enum CoinsuranceType { InNetwork, OutOfNetwork, Epo, Preferred, Qbpc, AllOther }
public enum CopayType { Physician, Specialty, Qbpc, Eyewear, EyeHealthExam, PhysicianEpo, SpecialtyEpo }
public enum CoverageLevelType { Individual, Family }
public enum DeductibleType { InNetwork, OutOfNetwork, Integrated, PreferredProvider, AllOther, EpoProvider, Qbpc, DentalInNetwork, Lifetime, Annual, AnnualEpo, PregnancyCare }
public enum OutOfPocketType { InNetwork, OutOfNetwork, PreferredProviders, AllOtherProviders, EpoProviders, FullyIntegrated }
public enum DeductibleRuleType { Aggregate, Counter, AggregateWithCounter }
public enum DeductibleCountRemaining { No, One, Two, Three, NotApplicable }
public enum DeductibleCounter { NotApplicable, One, Two, Three }
public enum ThirdPartyType { Ucd, DavisVision }
public enum NetworkCategory { None, Pay4Perform }
public enum ProviderKind { Provider, Facility, Hospital }
public enum ServiceType { Benefits, Claims, ContactUs, CostsBalances, Help, Provider, UrgentCare, LogIn, SymptomChecker, Unknown, IdCard, Forms, ProtectedBenefitsSearch, ProtectedBenefitsSummary }

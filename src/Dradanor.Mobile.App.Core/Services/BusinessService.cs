using Dradanor.Mobile.App.Core.Interfaces;
using System.Net.Http;
using System.Net;
using System.Text.RegularExpressions;
using Polly;

namespace Dradanor.Mobile.App.Core.Services
{
    public class BusinessService : IBusinessService
    {
        const int PasswordPolicyLength = 15;
        static readonly string pattern1 = @"^((http(s)?:\/\/)?((www|uat|uatwebapi|sit|ssotest|sso|findcare)\.)?)?healthplan\.example(\/.*)?$";
        static readonly string pattern2 = @"^((http(s)?:\/\/)?((uat|uat-stable)\.)?)?healthplan\.partnernetwork\.example(\/.*)?$";
        static readonly string pattern3 = @"^((http(s)?:\/\/)?(www\.carenetwork\.example))(\/.*)?$";

        public string PasswordLength(string password)
        {
            if(string.IsNullOrEmpty(password) || password.Length <= PasswordPolicyLength)
            {
                return password;
            }

            return password.Substring(0,PasswordPolicyLength);
        }

        public bool ValidateDomainIsDradanor(object validationObject)
        {
            string target;
            switch(validationObject)
            {
                case HttpWebRequest request:
                    target = request.RequestUri.ToString();
                    break;

                case HttpRequestMessage message:
                    target = message?.RequestUri?.ToString() ?? string.Empty;
                    break;
                case string s:
                    target = s;
                    break;

                default:
                    target = string.Empty;
                    break;
            }
            return Regex.IsMatch(target, pattern1) || Regex.IsMatch(target, pattern2) || Regex.IsMatch(target, pattern3);
        }
    }
}

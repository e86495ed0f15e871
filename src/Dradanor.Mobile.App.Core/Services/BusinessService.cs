/*
 * Provides two stateless helpers: one trims a password to the policy length, and one checks
 * whether a request or URL string belongs to one of three allowed domain families using anchored
 * regular expressions.
 */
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
        static readonly string dradanorDomainPattern = @"^((http(s)?:\/\/)?((www|uat|uatwebapi|sit|ssotest|sso|findcare)\.)?)?healthplan\.example(\/.*)?$";
        static readonly string partnerNetworkDomainPattern = @"^((http(s)?:\/\/)?((uat|uat-stable)\.)?)?healthplan\.partnernetwork\.example(\/.*)?$";
        /// <summary>
        /// Unlike the other two patterns, this one requires the www subdomain.
        /// </summary>
        static readonly string careNetworkDomainPattern = @"^((http(s)?:\/\/)?(www\.carenetwork\.example))(\/.*)?$";

        public string LimitPasswordLength(string password)
        {
            // Null and empty input come back unchanged; a 20-character password comes back as its
            // first 15 characters.
            if(string.IsNullOrEmpty(password) || password.Length <= PasswordPolicyLength)
            {
                return password;
            }

            return password.Substring(0,PasswordPolicyLength);
        }

        public bool ValidateDomainIsDradanor(object validationObject)
        {
            string target;
            // Anything that is not one of the three handled types, null included, goes to the
            // default branch, so target is never null when the regexes run.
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
            return Regex.IsMatch(target, dradanorDomainPattern) || Regex.IsMatch(target, partnerNetworkDomainPattern) || Regex.IsMatch(target, careNetworkDomainPattern);
        }
    }
}

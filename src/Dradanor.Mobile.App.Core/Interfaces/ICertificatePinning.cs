/*
 * Declares two certificate checks. The first has the parameter list of .NET's
 * RemoteCertificateValidationCallback, so it can serve as a TLS validation callback. The second is
 * an async check that takes a URL.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface ICertificatePinning
    {
        bool ValidateCertificates(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslpolicyerrors);
        Task<bool> ValidateWebViewCertificates(string url);
    }
}

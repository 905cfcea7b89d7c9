/*
 * Builds authenticated connections to one Exchange Online mailbox over EWS. It gets an app-only
 * token with MSAL from the stored client id, secret and tenant, and retries up to three more times
 * if that fails. The token then goes into either an Aspose IEWSClient or an EWS Managed API
 * ExchangeService bound to the mailbox. Each successful build sets a validity time forty minutes
 * ahead, and the two Check methods compare that time with the clock so the caller knows when to
 * build a fresh client. Errors come back as text through ref parameters rather than as exceptions.
 */
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange.WebService;
using Calendars_With_EWS.Helping_Repositories;
using GraphTokenGenrator;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Calendars_With_EWS
{
    class CreateConnectionEWS
    {
        #region Properties & Constructor

        /// <summary>
        /// Resource scope for the client-credentials flow; the .default suffix asks for all
        /// application permissions already granted to the app, not for a per-call list.
        /// </summary>
        private const string m_strScope = "https://outlook.office365.com/.default";
        /// <summary>
        /// Expression-bodied, so the endpoint is rebuilt from COffice365Settings.Outlook on every
        /// read; both client builders use it as the service address.
        /// </summary>
        private static string m_strEWSScope => COffice365Settings.Outlook + "/EWS/Exchange.asmx";

        /// <summary>
        /// Set by the constructor and read on every token request; if it is null,
        /// GetTokenUsingClientValues throws internally and returns an error string.
        /// </summary>
        private Credentials m_Cred = null;

        /// <summary>
        /// Deadline for the Aspose client built by GetAsposeEWSClient, compared with DateTime.Now
        /// by CheckIEWSExpired.
        /// </summary>
        private DateTime m_dtIEWSGetTime;
        /// <summary>
        /// Deadline for the ExchangeService from GetEWSClient, read by CheckEWSExpired.
        /// </summary>
        private DateTime m_dtEWSGetTime;

        public CreateConnectionEWS(Credentials credentials)
        {
            m_Cred = credentials;
            // Starting at MinValue makes both Check methods report expired until a client of each
            // kind has been built, so the first caller connects.
            m_dtIEWSGetTime = DateTime.MinValue;
            m_dtEWSGetTime = DateTime.MinValue;
        }

        #endregion

        #region overrides
        //To validate the server certificate while accessing EWS
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when the platform reported no chain, name or
            // availability errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// To get access token using clientId, clientSecret and tenantId
        /// </summary>
        /// <returns></returns>
        private string GetTokenUsingClientValues()
        {
            try
            {
                List<string> m_Scopes = new List<string> { m_strScope };
                IConfidentialClientApplication Credentails = ConfidentialClientApplicationBuilder.Create(m_Cred.ClientId)
                    .WithClientSecret(m_Cred.ClientSecret)
                    .WithAuthority(COffice365Settings.Login + "/" + m_Cred.TenantId)
                    // Instance discovery asks Microsoft's sign-in host about the authority, so it is left on
                    // only for that host (any other sign-in address is taken as configured).
                    .WithInstanceDiscovery(COffice365Settings.Login == COffice365Settings.MicrosoftLogin)
                    .Build();

                // Blocks the calling thread until MSAL returns; the application object is built
                // anew on each call, so each call requests a fresh token.
                var authResult = Credentails.AcquireTokenForClient(m_Scopes).ExecuteAsync().Result;
                return authResult.AccessToken;
            }
            catch(Exception ex)
            {
                // Failures are returned with an Error prefix instead of thrown, which is why
                // callers test StartsWith("Error").
                return "Error " + ex.ToString();
            }
        }

        /// <summary>
        /// If it fails to get access token, will retry for 3 times with a waiting time of 5sec in each.
        /// </summary>
        /// <param name="strAccessToken"></param>
        /// <returns></returns>
        private bool RetryForAccessToken(ref string strAccessToken)
        {
            try
            {
                // Three attempts, each after a five-second pause, so a total failure costs about
                // fifteen seconds; the ref parameter keeps the last error text for the caller.
                for(int i=0;i<3;i++)
                {
                    Thread.Sleep(5000);
                    strAccessToken = GetTokenUsingClientValues();
                    if (strAccessToken.StartsWith("Error"))
                        continue;
                    else
                        return true;
                }
            }
            catch(Exception ex)
            { }
            return false;
        }

        /// <summary>
        /// To get IEWS Client to migrate calendars
        /// </summary>
        /// <param name="strMailbox"></param>
        /// <param name="strErrorMsg"></param>
        /// <returns></returns>
        public IEWSClient GetAsposeEWSClient(string strMailbox, ref string strErrorMsg)
        {
            try
            {
                // Sets the process-wide ServicePointManager callback, which applies to later HTTPS
                // connections in general, not only to this client.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
                string token = GetTokenUsingClientValues();

                if (token.StartsWith("Error"))
                {
                    // Reached only after the first attempt failed; if all retries fail too,
                    // strErrorMsg receives the last Error text.
                    if (!RetryForAccessToken(ref token))
                    {
                        strErrorMsg = token;
                        return null;
                    }
                }

                // Wraps the token as an OAuth credential for the mailbox address, so the Aspose
                // client acts for that mailbox.
                NetworkCredential credential = new OAuthNetworkCredential(strMailbox, token);
                IEWSClient Iewsclient = null;
                // Up to three connection attempts, with five seconds after each failure; an early
                // failure followed by a success leaves its Error text in strErrorMsg, so callers
                // should test the returned client rather than the message.
                for(int i=0;i<3;i++)
                {
                    try
                    {
                        Iewsclient = EWSClient.GetEWSClient(m_strEWSScope, credential);
                        break;
                    }
                    catch(Exception ex)
                    {
                        Thread.Sleep(5000);
                        strErrorMsg = "Error " + ex.ToString();
                    }
                }

                if (Iewsclient != null)
                {
                    // X-AnchorMailbox names the target mailbox so Exchange Online routes the
                    // requests to the server holding it.
                    Iewsclient.AddHeader("X-AnchorMailbox", strMailbox);
                    // Forty minutes is the reuse window before CheckIEWSExpired asks for a
                    // rebuild; it is set only on success, so a failed build stays expired.
                    m_dtIEWSGetTime = System.DateTime.Now.AddMinutes(40);
                    return Iewsclient;
                }
            }
            catch(Exception ex)
            {
                strErrorMsg = "Error " + ex.ToString();
            }
            return null;
        }


        /// <summary>
        /// To get EWS Client to migrate calendars
        /// </summary>
        /// <param name="strMailbox"></param>
        /// <param name="strErrorMsg"></param>
        /// <returns></returns>
        public ExchangeService GetEWSClient(string strMailbox, ref string strErrorMsg)
        {
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
                string token = GetTokenUsingClientValues();

                if (token.StartsWith("Error"))
                {
                    if (!RetryForAccessToken(ref token))
                    {
                        strErrorMsg = token;
                        return null;
                    }
                }

                ExchangeService service = new ExchangeService();
                service.Url = new Uri(m_strEWSScope);
                service.Credentials = new OAuthCredentials(token);
                // Impersonation by SMTP address makes every request act on strMailbox, which the
                // application's permissions must allow.
                service.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, strMailbox);
                service.HttpHeaders.Add("X-AnchorMailbox", strMailbox);
                // Same forty-minute window as the Aspose client, read by CheckEWSExpired.
                m_dtEWSGetTime = System.DateTime.Now.AddMinutes(40);

                return service;
            }
            catch (Exception ex)
            {
                strErrorMsg = "Error " + ex.ToString();
            }
            return null;
        }

        public bool CheckIEWSExpired()
        {
            try
            {
                // Expired once the current time reaches the stored deadline; MinValue before the
                // first build counts as expired.
                if (DateTime.Now>=m_dtIEWSGetTime)
                {
                    return true;
                }
            }
            catch(Exception ex)
            { }
            return false;
        }

        public bool CheckEWSExpired()
        {
            try
            {
                // Same test against the ExchangeService deadline.
                if (DateTime.Now >= m_dtEWSGetTime)
                {
                    return true;
                }
            }
            catch (Exception ex)
            { }
            return false;
        }
        #endregion
    }
}

/*
 * Requests a Microsoft Graph app-only access token with the OAuth2 client-credentials grant,
 * posting the credentials as form fields through RestSharp. On success the token and an expiry are
 * written back into the same CCredtionalInfo; on failure a readable message fills the ref string
 * and false is returned.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using static System.Net.Mime.MediaTypeNames;
using Method = RestSharp.Method;

namespace GraphTokenGenrator
{
    public class CCreateConnection
    {
        public bool GenrateGraphToken(CCredtionalInfo credtionalInfo, ref string strErrorMessage)
        {
            try
            {
                // Built from the Login base in COffice365Settings plus the tenant ID, giving
                // {Login}/{tenant}/oauth2/v2.0/token.
                string tokenEndpoint = $"{COffice365Settings.Login}/{credtionalInfo.TenantId}/oauth2/v2.0/token";

                var tokenRequest = new RestRequest();
                tokenRequest.Method = Method.POST;
                tokenRequest.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                tokenRequest.AddParameter("client_id", credtionalInfo.ClientId);
                tokenRequest.AddParameter("client_secret", credtionalInfo.ClientSecret);
                tokenRequest.AddParameter("grant_type", "client_credentials");
                // The .default scope requests every application permission already granted to this
                // client.
                tokenRequest.AddParameter("scope", "https://graph.microsoft.com/.default");               

                var restClient = new RestClient(tokenEndpoint);
                var response = restClient.Execute(tokenRequest);

                if (response.IsSuccessful)
                {
                    string content = response.Content;
                    var json = JObject.Parse(content);

                    credtionalInfo.AccessToken = (string)json["access_token"];
                    // The expiry is fixed at 30 minutes after local receipt time rather than read
                    // from the response.
                    credtionalInfo.ExpireTime = DateTime.Now.AddMinutes(30);
                    return true;
                }
                else
                {
                    if (!String.IsNullOrEmpty(response.Content))
                    {
                        var errContent = response.Content;
                        // Error bodies are parsed as JSON, and missing error fields come out
                        // empty. A non-JSON body throws here and is reported by the catch below.
                        var jsonErr = JObject.Parse(errContent);
                        var strErrorCode = jsonErr["error"]?.ToString();
                        var strErrorDescr = jsonErr["error_description"]?.ToString();
                        var strStatusCOde = response.StatusCode.ToString();
                        var strStatusDescr = response.StatusDescription?.ToString();
                        strErrorMessage = "Error Occur While Creating Connection \r\n ErrorCode: " + strErrorCode + "\r\nErrorMessage: " + strErrorDescr + "\r\nStatusCode:" + strStatusCOde + "\r\n StatusDescription:" + strStatusDescr;
                        return false;
                    }
                    else
                    {
                        strErrorMessage = "Unknown Error Occured While Creating Connection.";
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
                return false;
            }
        }    
    }    
    /// <summary>
    /// Carries the input credentials plus the token and expiry that GenrateGraphToken writes into
    /// this same instance.
    /// </summary>
    public class CCredtionalInfo
    {
        public string TenantId { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string AccessToken { get; set; }
        public DateTime ExpireTime { get; set; }
       
    }  
}

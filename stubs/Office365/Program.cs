// Stand-in for the Office 365 servers (login, Graph, EWS): the server, its users and the token endpoint.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Office365StandIn
{
    /// <summary>
    /// Office365StandIn.exe PORT USERS_FILE DATA_FOLDER serves https://localhost:PORT/ (bound to
    /// 127.0.0.1) for the sign-in, Graph and EWS calls of the suite. USERS_FILE is JSON:
    /// {"tenantId", "clientId", "clientSecret", "users": [UPN, ...], "usersWithoutMailbox": [UPN, ...],
    /// "groups": [group mail, ...]}.
    /// What it receives is kept under DATA_FOLDER (see Store). The server certificate is made once
    /// beside the exe (Office365StandIn.pfx); clients must trust Office365StandIn.crt.
    /// </summary>
    static class Program
    {
        internal static JObject Users;
        internal static string BaseUrl;
        /// <summary>Issued access tokens and the scope each was issued for.</summary>
        static readonly ConcurrentDictionary<string, string> s_Tokens = new ConcurrentDictionary<string, string>();

        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Office365StandIn.exe PORT USERS_FILE DATA_FOLDER");
                return 1;
            }
            Users = JObject.Parse(File.ReadAllText(args[1]));
            Store.DataFolder = Path.GetFullPath(args[2]);
            BaseUrl = "https://localhost:" + args[0];

            HttpListener listener = new HttpListener();
            // Mono's HttpListener takes its server certificate from this field (else from
            // ~/.config/.mono/httplistener/PORT.cer and .pvk).
            typeof(HttpListener).GetField("certificate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, LoadCertificate());
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Console.WriteLine("Office 365 stand-in listening on " + BaseUrl);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        /// <summary>
        /// Mono cannot make a certificate (no CertificateRequest), so openssl makes a self-signed one
        /// for localhost once, with the older PKCS#12 ciphers that Mono's BoringSSL still reads. It
        /// is no CA, so trusting it trusts nothing else.
        /// </summary>
        static X509Certificate2 LoadCertificate()
        {
            string strBase = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Office365StandIn");
            if (!File.Exists(strBase + ".pfx"))
            {
                OpenSsl($"req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost,IP:127.0.0.1 -addext basicConstraints=critical,CA:FALSE -addext extendedKeyUsage=serverAuth -keyout \"{strBase}.key\" -out \"{strBase}.crt\"");
                OpenSsl($"pkcs12 -export -passout pass: -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -inkey \"{strBase}.key\" -in \"{strBase}.crt\" -out \"{strBase}.pfx\"");
                File.Delete(strBase + ".key");
            }
            return new X509Certificate2(strBase + ".pfx", "");
        }

        static void OpenSsl(string strArgs)
        {
            using (Process p = Process.Start(new ProcessStartInfo("openssl", strArgs) { UseShellExecute = false, RedirectStandardError = true }))
            {
                string strErr = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception("openssl " + strArgs + ": " + strErr);
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            try
            {
                List<string> seg = ctx.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();
                string strMethod = ctx.Request.HttpMethod;
                if (strMethod == "PUT" && seg.Count == 2 && seg[0] == "upload")
                {
                    Graph.Upload(ctx, seg[1]);
                    return;
                }
                string strBody = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                if (strMethod == "POST" && seg.Count == 4 && string.Join("/", seg.Skip(1)) == "oauth2/v2.0/token")
                    Token(ctx, seg[0], strBody);
                else if (strMethod == "POST" && string.Join("/", seg).Equals("EWS/Exchange.asmx", StringComparison.OrdinalIgnoreCase))
                    Ews.Handle(ctx, strBody);
                else if (seg.Count > 1 && (seg[0] == "v1.0" || seg[0] == "beta"))
                    Graph.Handle(ctx, seg.Skip(1).ToList(), strBody);
                else
                    Error(ctx, 404, "ResourceNotFound", "Resource not found: " + ctx.Request.Url.AbsolutePath);
            }
            catch (JsonException ex)
            {
                Error(ctx, 400, "RequestBodyRead", ex.Message);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Error(ctx, 500, "InternalServerError", ex.Message);
            }
        }

        /// <summary>Client-credentials grant: checks tenant, client id and secret from the users file.</summary>
        static void Token(HttpListenerContext ctx, string strTenant, string strBody)
        {
            Dictionary<string, string> form = strBody.Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            form.TryGetValue("client_id", out string strClientId);
            form.TryGetValue("client_secret", out string strSecret);
            form.TryGetValue("grant_type", out string strGrant);
            form.TryGetValue("scope", out string strScope);
            if (!strTenant.Equals((string)Users["tenantId"], StringComparison.OrdinalIgnoreCase))
                TokenError(ctx, 400, "invalid_request", $"AADSTS90002: Tenant '{strTenant}' not found.");
            else if (strGrant != "client_credentials")
                TokenError(ctx, 400, "unsupported_grant_type", "AADSTS70003: The app requested an unsupported grant type '" + strGrant + "'.");
            else if (strClientId != (string)Users["clientId"])
                TokenError(ctx, 400, "unauthorized_client", $"AADSTS700016: Application with identifier '{strClientId}' was not found in the directory '{strTenant}'.");
            else if (strSecret != (string)Users["clientSecret"])
                TokenError(ctx, 401, "invalid_client", "AADSTS7000215: Invalid client secret provided.");
            else
            {
                string strToken = "standin." + Guid.NewGuid().ToString("N");
                s_Tokens[strToken] = strScope ?? "";
                Reply(ctx, 200, new JObject { ["token_type"] = "Bearer", ["expires_in"] = 3599, ["ext_expires_in"] = 3599, ["access_token"] = strToken }.ToString());
            }
        }

        static void TokenError(HttpListenerContext ctx, int iStatus, string strError, string strDescription) =>
            Reply(ctx, iStatus, new JObject { ["error"] = strError, ["error_description"] = strDescription }.ToString());

        /// <summary>True when the request bears a token issued here for a scope of that resource.</summary>
        internal static bool Authorised(HttpListenerContext ctx, string strResource)
        {
            string strAuth = ctx.Request.Headers["Authorization"] ?? "";
            return strAuth.StartsWith("Bearer ") && s_Tokens.TryGetValue(strAuth.Substring(7), out string strScope) && strScope.Contains(strResource);
        }

        /// <summary>The UPN of a user given by UPN or id, or null.</summary>
        internal static string FindUser(string strUser) =>
            AllUsers().FirstOrDefault(u => u.Equals(strUser, StringComparison.OrdinalIgnoreCase) || UserId(u) == strUser);

        internal static IEnumerable<string> AllUsers() =>
            Users["users"].Values<string>().Concat(Users["usersWithoutMailbox"]?.Values<string>() ?? Enumerable.Empty<string>());

        internal static bool HasMailbox(string strUpn) => Users["users"].Values<string>().Contains(strUpn);

        internal static string UserId(string strUpn)
        {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(strUpn.ToLowerInvariant()))).ToString();
        }

        internal static void Reply(HttpListenerContext ctx, int iStatus, string strBody, string strType = "application/json")
        {
            byte[] data = Encoding.UTF8.GetBytes(strBody ?? "");
            ctx.Response.StatusCode = iStatus;
            ctx.Response.ContentType = strType + "; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        /// <summary>Graph's error shape: {"error": {"code", "message"}}.</summary>
        internal static void Error(HttpListenerContext ctx, int iStatus, string strCode, string strMessage) =>
            Reply(ctx, iStatus, new JObject { ["error"] = new JObject { ["code"] = strCode, ["message"] = strMessage } }.ToString());
    }
}

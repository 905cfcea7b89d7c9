using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Pop3;
using ChilkatClass=Chilkat;

namespace ImapHandler
{
    /// <summary>
    /// This class contains methods to create connection using Aspose and Chilkat libraries.
    /// </summary>
    public class CImapConnection
    {
        #region ASPOSE

        /// <summary>
        /// Create IMAP connection with Aspose ImapClient API
        /// </summary>
        /// <param name="imapCredtional">connection credentional object</param>
        /// <param name="ErrorMessage">error string </param>
        public ImapClient CreateConnectionUsingAspose(CImapCredtional imapCredtional, ref string ErrorMessage)
        {
            // Stays null only when the license check fails or the constructor throws; in every
            // other case a client is returned, even when the credentials are rejected.
            ImapClient imapClient = null;
            try
            {
                //Start  Validate License
                if (ValidateLicense())
                {
                    //End Validate License
                    if (imapCredtional.Port == 0)
                    {
                        // A port of zero means no port was given, so the library's default port is
                        // used.
                        imapClient = new ImapClient(imapCredtional.HostName, imapCredtional.UserName, imapCredtional.Password);
                    }
                    else
                    {
                        imapClient = new ImapClient(imapCredtional.HostName, imapCredtional.Port, imapCredtional.UserName, imapCredtional.Password);
                    }
                    // Auto lets the library choose plain or implicit/explicit TLS based on the
                    // port and what the server offers.
                    imapClient.SecurityOptions = SecurityOptions.Auto;
                    // Timeouts are in milliseconds: 100000 gives a 100 second wait for the
                    // greeting, and 600000 below gives 600 seconds per operation.
                    imapClient.GreetingTimeout = 100000;//100 sec
                    imapClient.Timeout = 600000;//600 sec
                    //Validatye Blank credentional account
                    if (!imapClient.ValidateCredentials())
                    {
                        // The client is still returned with this message set, so callers must
                        // check ErrorMessage rather than testing the result for null.
                        ErrorMessage = "Unable to Connect with Server \r\n Please provide valid credentials.";
                        return imapClient;
                    }
                    //Set Proper Protocol For  Inbox data Access
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.ServicePointManager.SecurityProtocol | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls;
                    // This callback is process-wide and replaces any earlier one, so every later
                    // HTTPS and TLS connection in the process uses it. It is set only after a
                    // successful credential check.
                    System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
                }
                else
                {
                    CImapLogger objLog = CImapLogger.GetInstance();
                    ErrorMessage = "Failed to valid Aspose License.";
                    // The fixed tag "IMAPUSGASP" marks log lines from the Aspose path; the Chilkat
                    // path uses "IMAPUSGCHKT".
                    objLog.WriteMigrationLog(string.Format("Error Occur in catch While creating connection for {0} : {1}: {2}", "IMAPUSGASP", ErrorMessage, System.DateTime.Now));
                }
            }
            catch (Exception ex)
            {
                // ToString keeps the stack trace, so the caller gets the full exception text and
                // not just the message.
                ErrorMessage = ex.ToString();
                CImapLogger objLog = CImapLogger.GetInstance();
                objLog.WriteMigrationLog(string.Format("Error Occur in catch While creating connection for {0} : {1}: {2}", "IMAPUSGASP", ErrorMessage, System.DateTime.Now));
            }
            return imapClient;
        }

        /// <summary>
        ///  Function to validate the server certificate
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="certificate">X509Certificate certificate</param>
        /// <param name="chain">X509Chain chain</param>
        /// <param name="sslPolicyErrors">SslPolicyErrors</param>
        /// <returns>flag True/False</returns>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            bool isCertificateValid = false;
            try
            {
                // A certificate is accepted only when there are no policy errors at all; a name
                // mismatch or chain error rejects it.
                isCertificateValid = sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            }
            catch (Exception ex)
            {
                CImapLogger objLog = CImapLogger.GetInstance();
                objLog.WriteMigrationLog(string.Format("Error Occur in catch While validating server Certificate for {0} : {1}: {2}", "IMAPUSGASP", ex.ToString(), System.DateTime.Now));
            }
            return isCertificateValid;
        }
        #endregion ASPOSE

        #region ChilkatClass

        /// <summary>
        /// Create IMAP connection using Chilkat library
        /// </summary>
        /// <param name="imapCredtional">connection credentional object</param>
        /// <param name="ErrorMessage">error string</param>
        /// <returns>Chilkat.Imap object</returns>
        public Chilkat.Imap CreateConnectionUsingChilkat(CImapCredtional imapCredtional, ref string ErrorMessage)
        {
            // This instance is replaced at once below, so the first allocation is simply
            // discarded.
            ChilkatClass.Imap objChilkatImapClient = new ChilkatClass.Imap();
            bool success = false;
            try
            {
                objChilkatImapClient = new ChilkatClass.Imap();
                // Counts failed attempts; the loop stops after the second failure.
                int i = 0;
                //Try for two times in case of connection failure at first attempt.
                do
                {
                    // The unlock is repeated on every attempt. If it fails, the connect and login
                    // are skipped, but the failure still counts as an attempt.
                    success = objChilkatImapClient.UnlockComponent("YOUR_CHILKAT_UNLOCK_CODE");
                    if (success)
                    {
                        //  To connect using TLS (or SSL), set the Ssl property
                        //  to true.  Typically, when using TLS, the server's
                        //  IMAPS port of 993 is used.
                        objChilkatImapClient.Ssl = true;
                        // With port zero, Chilkat keeps its own default port with Ssl on.
                        if (imapCredtional.Port != 0)
                        {
                            //  Set the IMAP server's port number.
                            objChilkatImapClient.Port = imapCredtional.Port;
                        }
                        //  Connect to a IMAP server.
                        success = objChilkatImapClient.Connect(imapCredtional.HostName);
                        if (success)
                        {
                            //  Login
                            success = objChilkatImapClient.Login(imapCredtional.UserName, imapCredtional.Password);
                            if (success)
                            {
                                // Returns at once on success; the protocol line below only runs on
                                // failed attempts.
                                return objChilkatImapClient;
                            }
                            else
                            {
                                // Login failures leave the connection open on this object; the
                                // next attempt calls Connect again on the same instance.
                                ErrorMessage = objChilkatImapClient.LastErrorText;
                            }
                        }
                        else
                        {
                            ErrorMessage = objChilkatImapClient.LastErrorText;
                        }
                    }
                    //Set Proper Protocol For  Inbox data Access
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.ServicePointManager.SecurityProtocol | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls;

                    //Try for 2 tmes if connection not established in first attempt.
                    if (!success)
                    {
                        i++;
                        // Two attempts in total: the first failure waits 10 seconds, and the
                        // second logs and gives up.
                        if (i >= 2)
                        {
                            CImapLogger objLog = CImapLogger.GetInstance();
                            objLog.WriteMigrationLog(string.Format("Error Occur in  While creating connection for {0} : {1}: {2}", "IMAPUSGCHKT", ErrorMessage, System.DateTime.Now));

                            break;
                        }
                        else
                        {
                            // This blocks the calling thread, so a UI caller freezes for 10
                            // seconds between attempts.
                            System.Threading.Thread.Sleep(10000);//10 secs
                        }
                    }
                } while (!success);
            }
            catch (Exception ex)
            {
                success = false;
                ErrorMessage = ex.ToString(); ;
                CImapLogger objLog = CImapLogger.GetInstance();
                objLog.WriteMigrationLog(string.Format("Error Occur in catch While creating connection for {0} : {1}: {2}", "IMAPUSGCHKT", ErrorMessage, System.DateTime.Now));
                // An exception returns null right away, with no retry.
                return null;
            }
            if(!success)
            {
                // Callers receive null on failure, with the reason in ErrorMessage.
                objChilkatImapClient = null;
            }
            return objChilkatImapClient;
        }
        #endregion ChilkatClass

        /// <summary>
        /// Function to Validate Aspose License 
        /// </summary>
        /// <returns>flag True/False</returns>
        public bool ValidateLicense()
        {
            // Any exception from SetLicense makes this return false. The exception text is not
            // logged.
            bool isLicenseValid = false;
            try
            {
                Aspose.Email.License lic = new Aspose.Email.License();
                string strLic = "YOUR_ASPOSE_LICENSE_XML";
                // The license XML is read from an in-memory stream, so no license file is needed
                // on disk.
                System.IO.MemoryStream objMS = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(strLic));
                lic.SetLicense(objMS);
                isLicenseValid = true;
            }
            catch (Exception ex)
            {
                string strex = ex.ToString();
            }
            return isLicenseValid;
        }
    }

    /// <summary>
    /// Plain credential holder. A Port of 0 means the library's default port is used.
    /// </summary>
    public class CImapCredtional
    {
        /// <summary>
        /// Host name
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// User name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        ///  password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Port number
        /// </summary>
        public int Port { get; set; }
    }
}

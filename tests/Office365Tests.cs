/*
 * Runs the Office365StandIn server as a separate mono process on a free local port, with its own
 * user list and data folder, and checks the GraphHandler and GraphTokenGenrator classes against it
 * by reading what the server writes to disk. The fixture is built once for the test class: it
 * starts the server, trusts its certificate, writes the settings file and fetches one access token
 * for all tests. Dispose undoes those steps. One test swaps the settings file for a small
 * HttpListener so it can check a retry, then puts the file back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Aspose.Email;
using Aspose.Email.Mapi;
using GraphHandler;
using GraphTokenGenrator;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Office 365 stand-in (bin/Office365StandIn.exe) on a free local port with its own users
    /// and data folder; the settings file beside the test runner points the programs at it, and
    /// its certificate is trusted for the run.
    /// </summary>
    public class Office365StandInFixture : IDisposable
    {
        /// <summary>
        /// These values are written into users.json below, so the token request and the server's
        /// idea of a valid client match.
        /// </summary>
        public const string Tenant = "tenant-1", ClientId = "client-1", Secret = "secret-1", Alice = "alice@contoso.test";
        /// <summary>
        /// A fresh GUID in "N" form gives each run its own folder, so files from earlier runs never
        /// reach the Single() lookups in the tests.
        /// </summary>
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "o365-" + Guid.NewGuid().ToString("N"));
        public readonly string Token;
        readonly Process m_StandIn;
        readonly string m_strSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Office365Settings.xml");
        readonly string m_strTrust;
        readonly bool m_bTrustAdded;

        public Office365StandInFixture()
        {
            Directory.CreateDirectory(DataFolder);
            string strUsers = Path.Combine(DataFolder, "users.json");
            // Two users get a mailbox and one does not; the user-listing test relies on this
            // split.
            File.WriteAllText(strUsers, new JObject { ["tenantId"] = Tenant, ["clientId"] = ClientId, ["clientSecret"] = Secret,
                ["users"] = new JArray(Alice, "bob@contoso.test"), ["usersWithoutMailbox"] = new JArray("room@contoso.test") }.ToString());
            // Binding port 0 lets the OS choose the port; the server is then told to listen on it.
            int iPort = FreePort();
            string strBin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));
            m_StandIn = Process.Start(new ProcessStartInfo("mono", $"\"{strBin}/Office365StandIn.exe\" {iPort} \"{strUsers}\" \"{DataFolder}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its first line, so the fixture waits for it before
            // trusting and calling it.
            m_StandIn.StandardOutput.ReadLine();
            // Mono's TLS (BoringSSL) trusts the PEM files named by subject hash in its user store.
            Process hash = Process.Start(new ProcessStartInfo("openssl", $"x509 -hash -noout -in \"{strBin}/Office365StandIn.crt\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // The subject hash printed by openssl plus ".0" is the file name under which hashed
            // certificate stores look up the first certificate with that hash.
            m_strTrust = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust", hash.StandardOutput.ReadLine().Trim() + ".0");
            // Recorded before the copy, so Dispose deletes the trust file only if this run created
            // it and leaves one that was already there.
            m_bTrustAdded = !File.Exists(m_strTrust);
            Directory.CreateDirectory(Path.GetDirectoryName(m_strTrust));
            File.Copy($"{strBin}/Office365StandIn.crt", m_strTrust, true);
            string strUrl = "https://localhost:" + iPort;
            // The same URL goes into all three entries because the one local server answers login,
            // Graph and Outlook requests.
            File.WriteAllText(m_strSettings, $"<Office365><Login>{strUrl}</Login><Graph>{strUrl}</Graph><Outlook>{strUrl}</Outlook></Office365>");

            CCredtionalInfo info = new CCredtionalInfo { TenantId = Tenant, ClientId = ClientId, ClientSecret = Secret };
            string strError = "";
            // The token is fetched once here and shared, so each test skips the login step; its
            // bool result and error are not checked.
            new CCreateConnection().GenrateGraphToken(info, ref strError);
            Token = info.AccessToken;
        }

        /// <summary>
        /// Starting and then stopping a listener on port 0 reads back a port the OS picked as free
        /// and releases it for the caller.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int iPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return iPort;
        }

        public void Dispose()
        {
            // The server is killed first so it no longer writes into the data folder while the
            // folder is deleted recursively.
            m_StandIn.Kill();
            File.Delete(m_strSettings);
            if (m_bTrustAdded) File.Delete(m_strTrust);
            Directory.Delete(DataFolder, true);
        }
    }

    /// <summary>003 and 011 against the Office 365 stand-in: token, users, a message with attachments, a contact.</summary>
    public class Office365Tests : IClassFixture<Office365StandInFixture>
    {
        readonly Office365StandInFixture m_O365;

        public Office365Tests(Office365StandInFixture o365) { m_O365 = o365; }

        /// <summary>
        /// Builds paths under DataFolder/&lt;Alice&gt;/...; for example ("mail", "Inbox",
        /// "Reports") is where the server keeps that folder's items as .json files.
        /// </summary>
        string MailboxFolder(params string[] path) => Path.Combine(new[] { m_O365.DataFolder, Office365StandInFixture.Alice }.Concat(path).ToArray());

        [Fact]
        public void CredentialsAreCheckedAndOnlyTheRightSecretGetsAToken()
        {
            string strError = "";
            bool bValid = false;
            // With an empty secret the validation fails with its own message and never reaches the
            // server.
            new CValidateCredtionals().ValidateCredtionals(Office365StandInFixture.Tenant, Office365StandInFixture.ClientId, "", ref strError, ref bValid);
            Assert.False(bValid);
            Assert.Equal("Please enter Client Secret.", strError);

            CCredtionalInfo info = new CCredtionalInfo { TenantId = Office365StandInFixture.Tenant, ClientId = Office365StandInFixture.ClientId, ClientSecret = Office365StandInFixture.Secret };
            Assert.True(new CCreateConnection().GenrateGraphToken(info, ref strError), strError);
            Assert.False(string.IsNullOrEmpty(info.AccessToken));
            // ExpireTime must lie in the future for a token that was just issued.
            Assert.True(info.ExpireTime > DateTime.Now);

            info.ClientSecret = "wrong";
            // The same info object with a wrong secret shows the server rejects it with the OAuth
            // "invalid_client" error code.
            Assert.False(new CCreateConnection().GenrateGraphToken(info, ref strError));
            Assert.Contains("invalid_client", strError);
        }

        [Fact]
        public void OnlyUsersWithAMailboxAreListedAndAnUnknownUserIsNotFound()
        {
            string strError = "";
            var users = new CUser().GetMailBoxUSer(m_O365.Token, ref strError);
            // Sorting before the compare keeps the test independent of the order the server lists
            // users in; the mailbox-less user must not appear.
            Assert.Equal(new[] { Office365StandInFixture.Alice, "bob@contoso.test" }, users.Select(u => u.UserPrincipalName).OrderBy(u => u));

            // Starting at true shows that GetUserDetail itself sets the flag to false for an
            // unknown user.
            bool bMailbox = true;
            new CUser().GetUserDetail("nobody@contoso.test", m_O365.Token, ref bMailbox, ref strError);
            Assert.False(bMailbox);
            Assert.Contains("Request_ResourceNotFound", strError);
        }

        /// <summary>
        /// Base64 with line breaks keeps the body lines short; the part starts with the "b1"
        /// boundary named in the multipart header.
        /// </summary>
        static string BinaryPart(string strName, byte[] data) =>
            $"--b1\r\nContent-Type: application/octet-stream; name=\"{strName}\"\r\nContent-Disposition: attachment; filename=\"{strName}\"\r\nContent-Transfer-Encoding: base64\r\n\r\n" +
            Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks) + "\r\n";

        [Fact]
        public void MessageWithItsTimesAndAttachmentsOfEverySizeIsCreatedInANewSubfolder()
        {
            // The 5 MB attachment is over the 3 MB inline limit, so it goes through an upload session in two ranges;
            // of the two 2 MB ones, only the first still fits inline, so the second is posted on its own.
            byte[] large = Enumerable.Range(0, 5 * 1024 * 1024).Select(i => (byte)i).ToArray(), medium = large.Skip(7).Take(2 * 1024 * 1024).ToArray();
            // The first text part is the body and notes.txt is a plain-text attachment; every part
            // is delimited by "--b1" and the message ends with "--b1--".
            string strEml = "From: Bob <bob@contoso.test>\r\nTo: Alice <alice@contoso.test>\r\nSubject: Quarterly report\r\nMIME-Version: 1.0\r\n" +
                "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain\r\n\r\nSee attached.\r\n" +
                "--b1\r\nContent-Type: text/plain; name=\"notes.txt\"\r\nContent-Disposition: attachment; filename=\"notes.txt\"\r\n\r\nfigures\r\n" +
                BinaryPart("data.bin", large) + BinaryPart("first.bin", medium) + BinaryPart("second.bin", medium) + "--b1--\r\n";
            MapiMessage message = MapiMessage.FromMailMessage(MailMessage.Load(new MemoryStream(Encoding.ASCII.GetBytes(strEml))));
            DateTime dtSubmitted = new DateTime(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc);
            // Each time is stored as an 8-byte little-endian FILETIME; the asserts below show the
            // first tag ends up as sentDateTime and the second, one hour later, as
            // receivedDateTime and as the "SystemTime 0x0E06" extended property.
            message.Properties.Add(new MapiProperty(0x00390040, BitConverter.GetBytes(dtSubmitted.ToFileTimeUtc())));
            message.Properties.Add(new MapiProperty(0x0E060040, BitConverter.GetBytes(dtSubmitted.AddHours(1).ToFileTimeUtc())));

            string strError = "", strFolderName = "";
            CEmail email = new CEmail();
            // A well-known folder the mailbox lacks stops the walk, so its subfolder is not made at the top instead.
            Assert.Equal("", email.GetMailFolderId(new[] { "clutter", "Reports" }.ToList(), m_O365.Token, Office365StandInFixture.Alice, ref strFolderName, ref strError));
            Assert.Contains("ErrorItemNotFound", strError);
            Assert.False(Directory.Exists(MailboxFolder("mail", "Reports")));
            string strFolderId = email.GetMailFolderId(new[] { "Inbox", "Reports" }.ToList(), m_O365.Token, Office365StandInFixture.Alice, ref strFolderName, ref strError);
            Assert.Equal(@"Inbox\Reports", strFolderName);
            Assert.True(email.CreateMail(Office365StandInFixture.Alice, m_O365.Token, strFolderId, message, 1, ref strError), strError);

            // Single() also proves exactly one message was created in the new subfolder.
            string strItem = Directory.GetFiles(MailboxFolder("mail", "Inbox", "Reports"), "*.json").Single();
            JObject item = JObject.Parse(File.ReadAllText(strItem));
            Assert.Equal("Quarterly report", (string)item["subject"]);
            Assert.Equal(new[] { dtSubmitted, dtSubmitted.AddHours(1), dtSubmitted.AddHours(1) },
                new[] { (DateTime)item["sentDateTime"], (DateTime)item["receivedDateTime"], (DateTime)item["singleValueExtendedProperties"].Single(p => (string)p["id"] == "SystemTime 0x0E06")["value"] });
            // Attachments are stored beside the item as <item name>.<attachment name>, e.g. x.json
            // gives x.notes.txt; the large and medium payloads start at different offsets of the
            // byte pattern, so a mixed-up attachment would fail its byte compare.
            Assert.Equal("figures", File.ReadAllText(Path.ChangeExtension(strItem, ".notes.txt")).Trim());
            Assert.Equal(large, File.ReadAllBytes(Path.ChangeExtension(strItem, ".data.bin")));
            Assert.Equal(medium, File.ReadAllBytes(Path.ChangeExtension(strItem, ".first.bin")));
            Assert.Equal(medium, File.ReadAllBytes(Path.ChangeExtension(strItem, ".second.bin")));
        }

        [Fact]
        public void AMessageRefusedWithAGatewayPageIsPostedAgain()
        {
            // iPosts counts requests the listener answers; it is read after CreateMail returns.
            int iPort = Office365StandInFixture.FreePort(), iPosts = 0;
            HttpListener gateway = new HttpListener();
            gateway.Prefixes.Add($"http://localhost:{iPort}/");
            gateway.Start();
            // The first post gets a gateway's HTML error page, the next one the created message.
            Task.Run(() =>
            {
                try
                {
                    // The loop ends when gateway.Stop in the finally block makes GetContext throw;
                    // the empty catch takes that exception.
                    while (true)
                    {
                        HttpListenerContext ctx = gateway.GetContext();
                        // Only request number 0 gets the 502 HTML page; every later request gets a
                        // 201 with JSON.
                        bool bFirst = iPosts++ == 0;
                        byte[] data = Encoding.UTF8.GetBytes(bFirst ? "<html><body><h1>502 Bad Gateway</h1></body></html>" : "{\"id\":\"m1\"}");
                        ctx.Response.StatusCode = bFirst ? 502 : 201;
                        ctx.Response.ContentType = bFirst ? "text/html" : "application/json";
                        ctx.Response.OutputStream.Write(data, 0, data.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            });
            // The fixture's settings are saved so the finally block can restore them for the other
            // tests; xUnit runs the tests of one class one at a time.
            string strSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Office365Settings.xml"), strSaved = File.ReadAllText(strSettings);
            // Only the Graph URL is given, and it points at the plain-HTTP listener instead of the
            // server.
            File.WriteAllText(strSettings, $"<Office365><Graph>http://localhost:{iPort}</Graph></Office365>");
            try
            {
                string strError = "";
                Assert.True(new CEmail().CreateMail(Office365StandInFixture.Alice, m_O365.Token, "inbox", new MapiMessage { Subject = "Retried" }, 1, ref strError), strError);
                // Exactly two posts show one retry after the gateway page and no further post
                // after the success.
                Assert.Equal(2, iPosts);
            }
            finally
            {
                File.WriteAllText(strSettings, strSaved);
                gateway.Stop();
            }
        }

        [Fact]
        public void ContactIsCreatedInANewContactFolder()
        {
            // The IPM.Contact message class makes ToMapiMessageItem return a MapiContact, which
            // the cast below needs.
            MapiMessage message = new MapiMessage { MessageClass = "IPM.Contact" };
            // The string property is stored as UTF-16; the final assert expects it back as the
            // contact's displayName.
            message.Properties.Add(new MapiProperty(0x3001001F, Encoding.Unicode.GetBytes("Carol Jones")));
            MapiContact contact = (MapiContact)message.ToMapiMessageItem();

            string strError = "", strFolderName = "";
            CContact contacts = new CContact();
            // The Friends folder does not exist yet; the returned id names the folder that is
            // created for it.
            string strFolderId = contacts.GetContactFolderId(m_O365.Token, Office365StandInFixture.Alice, new[] { "Friends" }.ToList(), ref strFolderName, ref strError);
            Assert.True(contacts.CreateContact(Office365StandInFixture.Alice, m_O365.Token, strFolderId, contact, 1, ref strError), strError);

            // Single() also proves the contact went into contacts/Friends of the Alice mailbox and
            // nowhere else in that folder.
            string strItem = Directory.GetFiles(MailboxFolder("contacts", "Friends"), "*.json").Single();
            Assert.Equal("Carol Jones", (string)JObject.Parse(File.ReadAllText(strItem))["displayName"]);
        }
    }
}

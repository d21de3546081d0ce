/*
 * Saves email settings and reloads them to check they persist. It then sends a mail through
 * SMTPEmailer to a one-session SMTP server on a loopback port and checks what the client
 * transmitted. receiveOneMail answers the session on a background task while the test thread
 * sends. Before sending, the port of the configured smtp mail settings is set to the listener's
 * port. Once the listener is stopped, a second send must throw SmtpException and log its subject
 * in AutomationLog.txt.
 */
using System.IO;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using TestAutomation.BusinessLogic;
using TestAutomation.BusinessLogic.Security;
using TestAutomation.Utilities.Emailers;
using Xunit;

namespace TestAutomation.Tests
{
    [Collection("Database")]
    public class SettingsAndEmailTests
    {
        /// <summary>
        /// Takes one SMTP session on a loopback port and returns what the client sent.
        /// </summary>
        private static Task<string> receiveOneMail(TcpListener listener)
        {
            // Send blocks the test thread until the session ends, so the replies have to come from
            // a pool thread.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    // AutoFlush sends each reply at once, and NewLine ends it with CRLF as SMTP
                    // lines require.
                    StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    StringBuilder received = new StringBuilder();
                    // The client waits for this 220 greeting before it sends any command.
                    writer.WriteLine("220 localhost");
                    bool inData = false;
                    // Every client line is recorded, headers and body included; the loop ends on
                    // QUIT or when the client closes the stream.
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        received.AppendLine(line);
                        if (inData)
                        {
                            // While in DATA, only a line holding a single dot ends the message:
                            // "Defect 7 is back." keeps inData true, and "." sets it false and
                            // gets the 250 reply.
                            inData = line != ".";
                            if (!inData)
                                writer.WriteLine("250 queued");
                        }
                        else if (line.StartsWith("DATA"))
                        {
                            inData = true;
                            writer.WriteLine("354 go ahead");
                        }
                        else if (line.StartsWith("QUIT"))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                            writer.WriteLine("250 OK");
                    }
                    return received.ToString();
                }
            });
        }

        [Fact]
        public void SettingsAreSavedAndAnEmailIsDeliveredToTheEmailServer()
        {
            Settings settings = new Settings();
            // These are the values expected in the settings before this test changes them.
            Assert.Equal("localhost", settings.EmailServer);
            Assert.False(settings.UsesExchange);
            settings.EmailServer = "127.0.0.1";
            settings.EmailLogin = "admin@localhost";
            // A password with an apostrophe must round-trip through Save and a new Settings
            // object.
            settings.EmailPassword = "it's secret";
            settings.UsesExchange = true;
            settings.Save();
            settings = new Settings();
            Assert.True(settings.UsesExchange);
            Assert.Equal("it's secret", settings.EmailPassword);

            // Port 0 lets the system choose a free port, which is then read back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            DatabaseFixture.SetConfig("system.net/mailSettings/smtp", section => ((SmtpSection)section).Network.Port = port);
            Task<string> mail = receiveOneMail(listener);
            Security admin = new Security();
            admin.Login("admin", "admin");
            new SMTPEmailer(admin, settings) { ToEmailAddress = "team@localhost", Subject = "Defect found", Body = "Defect 7 is back." }.Send();
            // The session must finish within 10 seconds, or Wait returns false and the test fails.
            Assert.True(mail.Wait(10000));
            Assert.Contains("MAIL FROM:<admin@localhost>", mail.Result);
            Assert.Contains("RCPT TO:<team@localhost>", mail.Result);
            Assert.Contains("Subject: Defect found", mail.Result);
            Assert.Contains("Defect 7 is back.", mail.Result);

            listener.Stop();
            // With the listener stopped, nothing accepts on the port, so this send fails.
            Assert.ThrowsAny<SmtpException>(() => new SMTPEmailer(admin, settings) { ToEmailAddress = "team@localhost", Subject = "Unsent" }.Send());
            Assert.Contains("Error sending email with subject Unsent", File.ReadAllText("AutomationLog.txt"));
        }
    }
}

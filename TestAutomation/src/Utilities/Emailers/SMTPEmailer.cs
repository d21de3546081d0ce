/*
 * Sends a plain-text email over SMTP from the logged-in user, with server and login taken from the
 * Settings passed in. The constructor fills the sender and credential fields of the Emailer base.
 * Send builds and disposes the message and client on each call, and any failure is logged and then
 * thrown again to the caller.
 */
using System;
using System.Net;
using System.Net.Mail;
using TestAutomation.BusinessLogic.Security;
using TestAutomation.Utilities.Emailers;
using TestAutomation.BusinessLogic;

namespace TestAutomation.Utilities.Emailers
{
    public class SMTPEmailer : Emailer
    {
        public SMTPEmailer(Security loggedInUser, Settings settings)
            : base(loggedInUser, settings)
        {
            _fromEmailAddress = _loggedInUser.EmailAddress;
            _fromName = _loggedInUser.FullName;
            _username = settings.EmailLogin;
            _password = settings.EmailPassword;

        }
        public override void Send()
        {
            try
            {
                // The sender is written as FullName<EmailAddress>, with no space before the angle
                // bracket.
                using (MailMessage mailMsg = new MailMessage(_fromName + "<" + _fromEmailAddress + ">", ToEmailAddress, _subject, _body))
                {
                    mailMsg.IsBodyHtml = false;
                    using (SmtpClient smtp = new SmtpClient(_settings.EmailServer))
                    {
                        smtp.DeliveryMethod = SmtpDeliveryMethod.Network; 
                        // The user name is the part of EmailLogin before the first '@', so a login
                        // of the form name@domain gives name. The password comes from the settings
                        // via the constructor.
                        NetworkCredential credentials = new NetworkCredential(_settings.EmailLogin.Split('@')[0], _password);
                        // The explicit login is what is used; Mono's SmtpClient takes no default
                        // credentials.
                        smtp.Credentials = credentials;
                        smtp.Send(mailMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // The log line reads subject, sender and recipient through the base properties, so
                // it names the message that failed.
                Logger.Log("Error sending email with subject " 
                    + base.Subject + " from " 
                    + base.FromName + " to "
                    + base.ToEmailAddress 
                    + " with error message " + ex.Message);
                throw ex;
            }
        }
    }
}

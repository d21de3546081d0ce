/*
 * Holds the parts of an email for subclasses, which each implement Send. The constructor keeps the
 * logged-in user as the sender and the email settings, and starts Body as empty text. Recipient
 * and subject stay null until set through their properties.
 */
using TestAutomation.BusinessLogic;
using TestAutomation.BusinessLogic.Security;

namespace TestAutomation.Utilities.Emailers
{
    /// <summary>
    /// The base of the emailers: a message from the logged-in user, sent with the email settings.
    /// </summary>
    public abstract class Emailer
    {
        protected Security _loggedInUser;
        protected Settings _settings;
        protected string _fromEmailAddress;
        protected string _fromName;
        protected string _username;
        protected string _password;
        protected string _toEmailAddress;
        protected string _subject;
        protected string _body;

        protected Emailer(Security loggedInUser, Settings settings)
        {
            _loggedInUser = loggedInUser;
            _settings = settings;
            _body = string.Empty;
        }

        public string ToEmailAddress
        {
            get { return _toEmailAddress; }
            set { _toEmailAddress = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }

        /// <summary>
        /// Read-only here, so _fromName stays null unless a subclass sets it.
        /// </summary>
        public string FromName
        {
            get { return _fromName; }
        }

        public abstract void Send();
    }
}

/*
 * Login dialog: the button, or Enter in the password box, creates a Security object and tries the
 * entered credentials. Success hides the form and leaves IsLoggedIn and SecurityObject for the
 * caller. Failure shows a message and lets the user try again. Closing the form without a
 * successful login shows a message and exits the application.
 */
using System;
using System.Windows.Forms;
using TestAutomation.BusinessLogic.Security;
using TestAutomation.BusinessLogic;

namespace TestAutomation.UI
{
   public partial class frmLogin : Form
   {
      private Label _lblUsername;
      private TextBox _txtUsername;
      private TextBox _txtPassword;
      private Label _lblPassword;
      private Button _btnLogin;
      private bool _isLoggedIn;
      /// <summary>
      /// Replaced on every attempt, so after a failed try it holds the object that failed.
      /// </summary>
      private Security _securityObj;

      public frmLogin()
      {
         Closed += onFormClosed;
         _isLoggedIn = false;
         InitializeComponent();
      }

      public bool IsLoggedIn
      {
         get { return _isLoggedIn; }
      }

      public Security SecurityObject
      {
         get { return _securityObj; }
      }

      private void onbtnLoginClick(object sender, EventArgs e)
      {
         doLogin();
      }

      private void doLogin()
      {
         _securityObj = new Security();
         _isLoggedIn = _securityObj.Login( _txtUsername.Text, _txtPassword.Text );

         // Hide keeps the form alive instead of closing it, so onFormClosed does not run on a
         // successful login.
         if( _isLoggedIn )
            Hide();
         else
            MessageBox.Show( "Error logging in.  Username and Password combination are invalid", "Login Error" );
      }

      private void onFormClosed(object sender, EventArgs e)
      {
         if( !_isLoggedIn )
         {
            MessageBox.Show( "Invalid option.  Please login to use TestAutomation" );
            Application.Exit();
         }
      }

      private void onFormLoad(object sender, EventArgs e)
      {
         // Enter in the password box runs the same login as the button.
         _txtPassword.KeyDown += ontxtPasswordKeyDown;

      }

      private void ontxtPasswordKeyDown(object sender, KeyEventArgs e)
      {
         if( e.KeyCode == Keys.Return )
         {
            doLogin();
         }
      }

     
   }
}

namespace TestAutomation.UI
{
   public partial class frmLogin
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this._lblUsername = new System.Windows.Forms.Label();
         this._txtUsername = new System.Windows.Forms.TextBox();
         this._txtPassword = new System.Windows.Forms.TextBox();
         this._lblPassword = new System.Windows.Forms.Label();
         this._btnLogin = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // _lblUsername
         // 
         this._lblUsername.AutoSize = true;
         this._lblUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._lblUsername.Location = new System.Drawing.Point(12, 19);
         this._lblUsername.Name = "_lblUsername";
         this._lblUsername.Size = new System.Drawing.Size(63, 13);
         this._lblUsername.TabIndex = 0;
         this._lblUsername.Text = "Username";
         // 
         // _txtUsername
         // 
         this._txtUsername.Location = new System.Drawing.Point(81, 16);
         this._txtUsername.Name = "_txtUsername";
         this._txtUsername.Size = new System.Drawing.Size(206, 20);
         this._txtUsername.TabIndex = 1;
         // 
         // _txtPassword
         // 
         this._txtPassword.Location = new System.Drawing.Point(81, 42);
         this._txtPassword.Name = "_txtPassword";
         this._txtPassword.Size = new System.Drawing.Size(206, 20);
         this._txtPassword.TabIndex = 3;
         this._txtPassword.UseSystemPasswordChar = true;
         // 
         // _lblPassword
         // 
         this._lblPassword.AutoSize = true;
         this._lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._lblPassword.Location = new System.Drawing.Point(12, 45);
         this._lblPassword.Name = "_lblPassword";
         this._lblPassword.Size = new System.Drawing.Size(61, 13);
         this._lblPassword.TabIndex = 2;
         this._lblPassword.Text = "Password";
         // 
         // _btnLogin
         // 
         this._btnLogin.BackColor = System.Drawing.Color.DarkSlateGray;
         this._btnLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._btnLogin.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
         this._btnLogin.Location = new System.Drawing.Point(212, 79);
         this._btnLogin.Name = "_btnLogin";
         this._btnLogin.Size = new System.Drawing.Size(75, 23);
         this._btnLogin.TabIndex = 4;
         this._btnLogin.Text = "Login";
         this._btnLogin.UseVisualStyleBackColor = false;
         this._btnLogin.Click += new System.EventHandler(this.onbtnLoginClick);
         // 
         // frmLogin
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.MintCream;
         this.ClientSize = new System.Drawing.Size(292, 116);
         this.Controls.Add(this._btnLogin);
         this.Controls.Add(this._txtPassword);
         this.Controls.Add(this._lblPassword);
         this.Controls.Add(this._txtUsername);
         this.Controls.Add(this._lblUsername);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "frmLogin";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "TestAutomation Login";
         this.Load += new System.EventHandler(this.onFormLoad );
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion
   }
}

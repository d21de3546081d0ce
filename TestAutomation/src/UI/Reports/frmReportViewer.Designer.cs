namespace TestAutomation.UI.Reports
{
   public partial class frmReportViewer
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
         this._cmbProject = new System.Windows.Forms.ComboBox();
         this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
         this._cmbUser = new System.Windows.Forms.ComboBox();
         this._lblProject = new System.Windows.Forms.Label();
         this._lblUser = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // _cmbProject
         // 
         this._cmbProject.FormattingEnabled = true;
         this._cmbProject.Location = new System.Drawing.Point(64, 12);
         this._cmbProject.Name = "_cmbProject";
         this._cmbProject.Size = new System.Drawing.Size(217, 21);
         this._cmbProject.TabIndex = 0;
         // 
         // crystalReportViewer1
         // 
         this.crystalReportViewer1.ActiveViewIndex = -1;
         this.crystalReportViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.crystalReportViewer1.Location = new System.Drawing.Point(7, 58);
         this.crystalReportViewer1.Name = "crystalReportViewer1";
         this.crystalReportViewer1.SelectionFormula = "";
         this.crystalReportViewer1.Size = new System.Drawing.Size(983, 552);
         this.crystalReportViewer1.TabIndex = 1;
         this.crystalReportViewer1.ViewTimeSelectionFormula = "";
         // 
         // _cmbUser
         // 
         this._cmbUser.FormattingEnabled = true;
         this._cmbUser.Location = new System.Drawing.Point(375, 12);
         this._cmbUser.Name = "_cmbUser";
         this._cmbUser.Size = new System.Drawing.Size(217, 21);
         this._cmbUser.TabIndex = 2;
         // 
         // _lblProject
         // 
         this._lblProject.AutoSize = true;
         this._lblProject.Location = new System.Drawing.Point(13, 17);
         this._lblProject.Name = "_lblProject";
         this._lblProject.Size = new System.Drawing.Size(40, 13);
         this._lblProject.TabIndex = 3;
         this._lblProject.Text = "Project";
         // 
         // _lblUser
         // 
         this._lblUser.AutoSize = true;
         this._lblUser.Location = new System.Drawing.Point(340, 17);
         this._lblUser.Name = "_lblUser";
         this._lblUser.Size = new System.Drawing.Size(29, 13);
         this._lblUser.TabIndex = 4;
         this._lblUser.Text = "User";
         // 
         // frmReportViewer
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(991, 613);
         this.Controls.Add(this._lblUser);
         this.Controls.Add(this._lblProject);
         this.Controls.Add(this._cmbUser);
         this.Controls.Add(this.crystalReportViewer1);
         this.Controls.Add(this._cmbProject);
         this.Name = "frmReportViewer";
         this.Text = "frmReportViewer";
         this.Load += new System.EventHandler(this.onFormLoad);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion
   }
}

/*
 * Shows a Crystal Reports file from the Reports folder under the current directory, logging every
 * report table on with the application's own database connection details. The constructor only
 * stores the report name and creates the project and user collections. On form load the report is
 * opened and bound to the viewer, and then the combo boxes are set up for that report. Choosing a
 * project or a user replaces the viewer's selection formula and refreshes it, so only the latest
 * filter applies.
 */
using System;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using TestAutomation.AccessLayers;
using TestAutomation.BusinessLogic.Projects.Collections;
using TestAutomation.BusinessLogic.Security;

namespace TestAutomation.UI.Reports
{
   public partial class frmReportViewer : Form
   {
      private ComboBox _cmbProject;
      private CrystalReportViewer crystalReportViewer1;
      private ComboBox _cmbUser;
      private Label _lblProject;
      private Label _lblUser;
      /// <summary>
      /// File name inside the Reports folder, also compared exactly in manageControlsBasedOnReport
      /// to decide which filters are shown.
      /// </summary>
      private string _reportName;
      private ProjectCollection _projectCollection;
      private SecurityCollection _securityMembers;
      private DatabaseAccessLayer _databaseAccessLayer;

      public frmReportViewer(string reportName)
      {
         _databaseAccessLayer = new DatabaseAccessLayer();
         _reportName = reportName;
         _projectCollection = new ProjectCollection();
         _securityMembers = new SecurityCollection();
         // The designer controls exist only after InitializeComponent; everything that touches
         // them runs later from onFormLoad.
         InitializeComponent();
      }

      private void onFormLoad(object sender, EventArgs e)
      {         
         // The report source is bound before the combo boxes are wired, so the filter handlers
         // always have a report to refresh.
         setupReportAuthentication();
         manageControlsBasedOnReport();
      }

      private void setupReportAuthentication()
      {         
         // The report logs on with the same server, database, user and password as the
         // application's data access layer.
         ConnectionInfo connectionInfo = new ConnectionInfo();
         connectionInfo.DatabaseName      = _databaseAccessLayer.ConnectionParameters.Database;
         connectionInfo.ServerName        = _databaseAccessLayer.ConnectionParameters.Server;
         connectionInfo.UserID            = _databaseAccessLayer.ConnectionParameters.User;
         connectionInfo.Password          = _databaseAccessLayer.ConnectionParameters.Password;

         Tables tables;
         TableLogOnInfos tableLogonInfos  = new TableLogOnInfos();
         TableLogOnInfo tableLogonInfo    = new TableLogOnInfo();

         var rptDoc = new ReportDocument();
         // For example, "DefectReport.rpt" loads from the current directory's
         // Reports\DefectReport.rpt; the process's current directory, not the executable's folder,
         // fixes the path.
         rptDoc.Load(Environment.CurrentDirectory + "\\Reports\\" + _reportName);
         tables = rptDoc.Database.Tables;

         // Each table carries its own logon info, so the connection is applied to each one in
         // turn.
         foreach( Table table in tables )
         {            
           tableLogonInfo = table.LogOnInfo;
           tableLogonInfo.ConnectionInfo = connectionInfo;
           table.ApplyLogOnInfo( tableLogonInfo );            
         }

         crystalReportViewer1.ReportSource = rptDoc;
         // The report is closed with the viewer, which releases what the engine holds for it.
         FormClosed += delegate { rptDoc.Close(); };
      }

      /// <summary>
      /// Change the formula based on the selected item
      /// </summary>
      private void oncmbProjectSelectedIndexChanged( object sender, EventArgs e )
      {
         // Single quotes are doubled so the name stays inside the formula's string literal, e.g.
         // O'Neil becomes 'O''Neil'.
         string reportformula = "{Project.Name} = '" + _cmbProject.Text.Replace( "'", "''" ) + "'";
         // Assigning the formula drops any user filter set before.
         crystalReportViewer1.SelectionFormula = reportformula;
         crystalReportViewer1.RefreshReport();
      }

      /// <summary>
      /// Change the formula based on the selected item
      /// </summary>
      private void oncmbUserSelectedIndexChanged( object sender, EventArgs e )
      {
         // SelectedValue holds the user's ID through ValueMember and is inserted unquoted, as a
         // number comparison.
         string reportformula = "{TestUser.ID} = " + _cmbUser.SelectedValue;
         crystalReportViewer1.SelectionFormula = reportformula;
         crystalReportViewer1.RefreshReport();
      }

      /// <summary>
      /// Set the combobox data sources to the correct values and provide the
      /// controls with the correct listener.
      /// </summary>
      private void manageControlsBasedOnReport()
      {
         // Names are compared exactly, case included. A name matching none of the three branches
         // leaves both combo boxes enabled but unbound and without handlers.
         if( _reportName == "DefectReport.rpt" )
         {
            _cmbUser.Enabled     = false;
            _cmbProject.DataSource = _projectCollection.ListOfProjects;
            _cmbProject.DisplayMember = "Name";
            _cmbProject.ValueMember = "ID";
            // The handler is attached after the data source is bound, so the selection made during
            // binding does not refresh the report.
            _cmbProject.SelectedIndexChanged += oncmbProjectSelectedIndexChanged;
         }

         else if( _reportName == "UserIdentifiedDefects.rpt" )
         {
          
            _cmbProject.DataSource     = _projectCollection.ListOfProjects;
            _cmbProject.DisplayMember  = "Name";
            _cmbProject.ValueMember    = "ID";

            _cmbUser.DataSource        = _securityMembers.ListOfMembers;
            _cmbUser.DisplayMember     = "Name";
            _cmbUser.ValueMember       = "ID";

            _cmbProject.SelectedIndexChanged += oncmbProjectSelectedIndexChanged;
            _cmbUser.SelectedIndexChanged += oncmbUserSelectedIndexChanged;
         }

         else if( _reportName == "DefectCountByProject" )
         {
            _cmbUser.Enabled = false;
            _cmbProject.Enabled = false;
            _cmbUser.Visible = false;
            _cmbProject.Visible = false;
            _lblProject.Visible = false;
            _lblUser.Visible = false;
         }


      }


   }
}

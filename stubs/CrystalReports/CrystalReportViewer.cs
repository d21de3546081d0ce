// Plain stand-in for the Crystal Reports viewer: shows as text the report file, each table with
// the server and database its logon points at, and the current selection formula.
using System;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    /// <summary>
    /// Lists only the file, its tables and SelectionFormula as text instead of rendering; a path
    /// string, which the real viewer accepts as ReportSource, shows nothing here.
    /// </summary>
    public class CrystalReportViewer : UserControl
    {
        private TextBox _txtReport;
        private object _reportSource;

        public CrystalReportViewer()
        {
            _txtReport = new TextBox();
            _txtReport.Multiline = true;
            _txtReport.ReadOnly = true;
            _txtReport.Dock = DockStyle.Fill;
            Controls.Add(_txtReport);
            SelectionFormula = "";
            ViewTimeSelectionFormula = "";
        }

        public object ReportSource
        {
            get { return _reportSource; }
            set
            {
                _reportSource = value;
                RefreshReport();
            }
        }

        public string SelectionFormula { get; set; }

        public string ViewTimeSelectionFormula { get; set; }

        public int ActiveViewIndex { get; set; }

        public void RefreshReport()
        {
            ReportDocument report = _reportSource as ReportDocument;
            if (report == null)
            {
                _txtReport.Text = "";
                return;
            }
            string text = "Report: " + report.FileName + Environment.NewLine;
            foreach (Table table in report.Database.Tables)
                text += "Table " + table.Name + ": server " + table.LogOnInfo.ConnectionInfo.ServerName + ", database "
                        + table.LogOnInfo.ConnectionInfo.DatabaseName + Environment.NewLine;
            text += "Selection formula: " + SelectionFormula;
            _txtReport.Text = text;
        }
    }
}

namespace TestAutomation.UI
{
   public partial class frmProjectManagement
   {
      private System.Windows.Forms.MenuStrip _mnuMain;
      private System.Windows.Forms.ToolStripMenuItem _mnuReports;
      private System.Windows.Forms.ToolStripMenuItem _mnuDefectReport;
      private System.Windows.Forms.ToolStripMenuItem _mnuUserIdentifiedDefects;
      private System.Windows.Forms.ToolStripMenuItem _mnuDefectCountByProject;
      private System.Windows.Forms.ToolStripMenuItem _mnuMacros;
      private System.Windows.Forms.ToolStripMenuItem _mnuMacroManager;
      private System.Windows.Forms.Label _lblProjects;
      private System.Windows.Forms.ComboBox _cmbProjects;
      private System.Windows.Forms.Label _lblRequirements;
      private System.Windows.Forms.ListBox _lbRequirements;
      private System.Windows.Forms.RichTextBox _rtxtRequirement;
      private System.Windows.Forms.Label _lblDefects;
      private System.Windows.Forms.ListBox _lbDefects;
      private System.Windows.Forms.Button _btnAddDefectNote;
      private System.Windows.Forms.Label _lblTestCases;
      private System.Windows.Forms.ListBox _lbTestCases;
      private System.Windows.Forms.Label _lblRuns;
      private System.Windows.Forms.ListBox _lbRuns;
      private System.Windows.Forms.Label _lblSteps;
      private System.Windows.Forms.Panel _pnlSteps;
      private TestAutomation.Controls.ListBoxes.TestCaseStepListBox _lbSteps;
      private TestAutomation.Controls.Panels.TestCaseStepEditorPanel _pnlStepEditor;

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
         this._mnuMain = new System.Windows.Forms.MenuStrip();
         this._mnuReports = new System.Windows.Forms.ToolStripMenuItem();
         this._mnuDefectReport = new System.Windows.Forms.ToolStripMenuItem();
         this._mnuUserIdentifiedDefects = new System.Windows.Forms.ToolStripMenuItem();
         this._mnuDefectCountByProject = new System.Windows.Forms.ToolStripMenuItem();
         this._mnuMacros = new System.Windows.Forms.ToolStripMenuItem();
         this._mnuMacroManager = new System.Windows.Forms.ToolStripMenuItem();
         this._lblProjects = new System.Windows.Forms.Label();
         this._cmbProjects = new System.Windows.Forms.ComboBox();
         this._lblRequirements = new System.Windows.Forms.Label();
         this._lbRequirements = new System.Windows.Forms.ListBox();
         this._rtxtRequirement = new System.Windows.Forms.RichTextBox();
         this._lblDefects = new System.Windows.Forms.Label();
         this._lbDefects = new System.Windows.Forms.ListBox();
         this._btnAddDefectNote = new System.Windows.Forms.Button();
         this._lblTestCases = new System.Windows.Forms.Label();
         this._lbTestCases = new System.Windows.Forms.ListBox();
         this._lblRuns = new System.Windows.Forms.Label();
         this._lbRuns = new System.Windows.Forms.ListBox();
         this._lblSteps = new System.Windows.Forms.Label();
         this._pnlSteps = new System.Windows.Forms.Panel();
         this._lbSteps = new TestAutomation.Controls.ListBoxes.TestCaseStepListBox();
         this._pnlStepEditor = new TestAutomation.Controls.Panels.TestCaseStepEditorPanel(this._lbSteps);
         this._mnuMain.SuspendLayout();
         this._pnlSteps.SuspendLayout();
         this.SuspendLayout();
         // 
         // _mnuMain
         // 
         this._mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuReports,
            this._mnuMacros});
         this._mnuMain.Location = new System.Drawing.Point(0, 0);
         this._mnuMain.Name = "_mnuMain";
         this._mnuMain.Size = new System.Drawing.Size(890, 24);
         this._mnuMain.TabIndex = 0;
         // 
         // _mnuReports
         // 
         this._mnuReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuDefectReport,
            this._mnuUserIdentifiedDefects,
            this._mnuDefectCountByProject});
         this._mnuReports.Name = "_mnuReports";
         this._mnuReports.Text = "Reports";
         // 
         // _mnuDefectReport
         // 
         this._mnuDefectReport.Name = "_mnuDefectReport";
         this._mnuDefectReport.Text = "Defect Report";
         this._mnuDefectReport.Click += new System.EventHandler(this.onmnuDefectReportClick);
         // 
         // _mnuUserIdentifiedDefects
         // 
         this._mnuUserIdentifiedDefects.Name = "_mnuUserIdentifiedDefects";
         this._mnuUserIdentifiedDefects.Text = "User Identified Defects";
         this._mnuUserIdentifiedDefects.Click += new System.EventHandler(this.onmnuUserIdentifiedDefectsClick);
         // 
         // _mnuDefectCountByProject
         // 
         this._mnuDefectCountByProject.Name = "_mnuDefectCountByProject";
         this._mnuDefectCountByProject.Text = "Defect Count By Project";
         this._mnuDefectCountByProject.Click += new System.EventHandler(this.onmnuDefectCountByProjectClick);
         // 
         // _mnuMacros
         // 
         this._mnuMacros.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuMacroManager});
         this._mnuMacros.Name = "_mnuMacros";
         this._mnuMacros.Text = "Macros";
         // 
         // _mnuMacroManager
         // 
         this._mnuMacroManager.Name = "_mnuMacroManager";
         this._mnuMacroManager.Text = "Macro Manager";
         this._mnuMacroManager.Click += new System.EventHandler(this.onmnuMacroManagerClick);
         // 
         // _lblProjects
         // 
         this._lblProjects.AutoSize = true;
         this._lblProjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._lblProjects.Location = new System.Drawing.Point(12, 39);
         this._lblProjects.Name = "_lblProjects";
         this._lblProjects.Size = new System.Drawing.Size(55, 13);
         this._lblProjects.TabIndex = 1;
         this._lblProjects.Text = "Projects";
         // 
         // _cmbProjects
         // 
         this._cmbProjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._cmbProjects.FormattingEnabled = true;
         this._cmbProjects.Location = new System.Drawing.Point(81, 36);
         this._cmbProjects.Name = "_cmbProjects";
         this._cmbProjects.Size = new System.Drawing.Size(250, 21);
         this._cmbProjects.TabIndex = 2;
         this._cmbProjects.SelectedIndexChanged += new System.EventHandler(this.oncmbProjectsSelectedIndexChanged);
         // 
         // _lblRequirements
         // 
         this._lblRequirements.AutoSize = true;
         this._lblRequirements.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._lblRequirements.Location = new System.Drawing.Point(12, 70);
         this._lblRequirements.Name = "_lblRequirements";
         this._lblRequirements.Size = new System.Drawing.Size(83, 13);
         this._lblRequirements.TabIndex = 3;
         this._lblRequirements.Text = "Requirements";
         // 
         // _lbRequirements
         // 
         this._lbRequirements.FormattingEnabled = true;
         this._lbRequirements.Location = new System.Drawing.Point(12, 87);
         this._lbRequirements.Name = "_lbRequirements";
         this._lbRequirements.Size = new System.Drawing.Size(280, 160);
         this._lbRequirements.TabIndex = 4;
         this._lbRequirements.SelectedIndexChanged += new System.EventHandler(this.onlbRequirementsSelectedIndexChanged);
         // 
         // _rtxtRequirement
         // 
         this._rtxtRequirement.BackColor = System.Drawing.SystemColors.Info;
         this._rtxtRequirement.ReadOnly = true;
         this._rtxtRequirement.Location = new System.Drawing.Point(12, 253);
         this._rtxtRequirement.Name = "_rtxtRequirement";
         this._rtxtRequirement.Size = new System.Drawing.Size(280, 124);
         this._rtxtRequirement.TabIndex = 5;
         this._rtxtRequirement.Text = "";
         // 
         // _lblDefects
         // 
         this._lblDefects.AutoSize = true;
         this._lblDefects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._lblDefects.Location = new System.Drawing.Point(305, 70);
         this._lblDefects.Name = "_lblDefects";
         this._lblDefects.Size = new System.Drawing.Size(50, 13);
         this._lblDefects.TabIndex = 6;
         this._lblDefects.Text = "Defects";
         // 
         // _lbDefects
         // 
         this._lbDefects.FormattingEnabled = true;
         this._lbDefects.Location = new System.Drawing.Point(305, 87);
         this._lbDefects.Name = "_lbDefects";
         this._lbDefects.Size = new System.Drawing.Size(280, 290);
         this._lbDefects.TabIndex = 7;
         // 
         // _btnAddDefectNote
         // 
         this._btnAddDefectNote.BackColor = System.Drawing.Color.DarkSlateGray;
         this._btnAddDefectNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._btnAddDefectNote.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
         this._btnAddDefectNote.Location = new System.Drawing.Point(510, 383);
         this._btnAddDefectNote.Name = "_btnAddDefectNote";
         this._btnAddDefectNote.Size = new System.Drawing.Size(75, 23);
         this._btnAddDefectNote.TabIndex = 8;
         this._btnAddDefectNote.Text = "Add Note";
         this._btnAddDefectNote.UseVisualStyleBackColor = false;
         this._btnAddDefectNote.Click += new System.EventHandler(this.onbtnAddDefectNoteClick);
         // 
         // _lblTestCases
         // 
         this._lblTestCases.AutoSize = true;
         this._lblTestCases.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._lblTestCases.Location = new System.Drawing.Point(598, 70);
         this._lblTestCases.Name = "_lblTestCases";
         this._lblTestCases.Size = new System.Drawing.Size(68, 13);
         this._lblTestCases.TabIndex = 9;
         this._lblTestCases.Text = "Test Cases";
         // 
         // _lbTestCases
         // 
         this._lbTestCases.FormattingEnabled = true;
         this._lbTestCases.Location = new System.Drawing.Point(598, 87);
         this._lbTestCases.Name = "_lbTestCases";
         this._lbTestCases.Size = new System.Drawing.Size(280, 160);
         this._lbTestCases.TabIndex = 10;
         this._lbTestCases.SelectedIndexChanged += new System.EventHandler(this.onlbTestCasesSelectedIndexChanged);
         // 
         // _lblRuns
         // 
         this._lblRuns.AutoSize = true;
         this._lblRuns.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._lblRuns.Location = new System.Drawing.Point(598, 253);
         this._lblRuns.Name = "_lblRuns";
         this._lblRuns.Size = new System.Drawing.Size(34, 13);
         this._lblRuns.TabIndex = 11;
         this._lblRuns.Text = "Runs";
         // 
         // _lbRuns
         // 
         this._lbRuns.FormattingEnabled = true;
         this._lbRuns.Location = new System.Drawing.Point(598, 270);
         this._lbRuns.Name = "_lbRuns";
         this._lbRuns.Size = new System.Drawing.Size(280, 134);
         this._lbRuns.TabIndex = 12;
         // 
         // _lblSteps
         // 
         this._lblSteps.AutoSize = true;
         this._lblSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._lblSteps.Location = new System.Drawing.Point(12, 415);
         this._lblSteps.Name = "_lblSteps";
         this._lblSteps.Size = new System.Drawing.Size(39, 13);
         this._lblSteps.TabIndex = 13;
         this._lblSteps.Text = "Steps";
         // 
         // _pnlSteps
         // 
         this._pnlSteps.Controls.Add(this._pnlStepEditor);
         this._pnlSteps.Controls.Add(this._lbSteps);
         this._pnlSteps.Location = new System.Drawing.Point(12, 432);
         this._pnlSteps.Name = "_pnlSteps";
         this._pnlSteps.Size = new System.Drawing.Size(866, 196);
         this._pnlSteps.TabIndex = 14;
         // 
         // _lbSteps
         // 
         this._lbSteps.FormattingEnabled = true;
         this._lbSteps.Location = new System.Drawing.Point(0, 0);
         this._lbSteps.Name = "_lbSteps";
         this._lbSteps.Size = new System.Drawing.Size(866, 196);
         this._lbSteps.TabIndex = 15;
         this._lbSteps.DoubleClick += new System.EventHandler(this.onlbStepsDoubleClick);
         // 
         // _pnlStepEditor
         // 
         this._pnlStepEditor.Visible = false;
         this._pnlStepEditor.Location = new System.Drawing.Point(0, 0);
         this._pnlStepEditor.Name = "_pnlStepEditor";
         this._pnlStepEditor.Size = new System.Drawing.Size(866, 196);
         this._pnlStepEditor.TabIndex = 16;
         // 
         // frmProjectManagement
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.MintCream;
         this.ClientSize = new System.Drawing.Size(890, 640);
         this.Controls.Add(this._pnlSteps);
         this.Controls.Add(this._lblSteps);
         this.Controls.Add(this._lbRuns);
         this.Controls.Add(this._lblRuns);
         this.Controls.Add(this._lbTestCases);
         this.Controls.Add(this._lblTestCases);
         this.Controls.Add(this._btnAddDefectNote);
         this.Controls.Add(this._lbDefects);
         this.Controls.Add(this._lblDefects);
         this.Controls.Add(this._rtxtRequirement);
         this.Controls.Add(this._lbRequirements);
         this.Controls.Add(this._lblRequirements);
         this.Controls.Add(this._cmbProjects);
         this.Controls.Add(this._lblProjects);
         this.Controls.Add(this._mnuMain);
         this.MainMenuStrip = this._mnuMain;
         this.Name = "frmProjectManagement";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "TestAutomation";
         this.Load += new System.EventHandler(this.onFormLoad);
         this._mnuMain.ResumeLayout(false);
         this._mnuMain.PerformLayout();
         this._pnlSteps.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion
   }
}

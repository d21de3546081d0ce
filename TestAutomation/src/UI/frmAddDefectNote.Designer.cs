namespace TestAutomation.UI
{
    partial class frmAddDefectNote
    {
        private System.Windows.Forms.RichTextBox _rtxtAddDefectNote;
        private System.Windows.Forms.Button _btnAddNote;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._rtxtAddDefectNote = new System.Windows.Forms.RichTextBox();
            this._btnAddNote = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _rtxtAddDefectNote
            // 
            this._rtxtAddDefectNote.BackColor = System.Drawing.SystemColors.Info;
            this._rtxtAddDefectNote.Location = new System.Drawing.Point(1, 2);
            this._rtxtAddDefectNote.Name = "_rtxtAddDefectNote";
            this._rtxtAddDefectNote.Size = new System.Drawing.Size(600, 419);
            this._rtxtAddDefectNote.TabIndex = 0;
            this._rtxtAddDefectNote.Text = "";
            // 
            // _btnAddNote
            // 
            this._btnAddNote.BackColor = System.Drawing.Color.DarkSlateGray;
            this._btnAddNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnAddNote.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this._btnAddNote.Location = new System.Drawing.Point(526, 427);
            this._btnAddNote.Name = "_btnAddNote";
            this._btnAddNote.Size = new System.Drawing.Size(75, 23);
            this._btnAddNote.TabIndex = 1;
            this._btnAddNote.Text = "Add";
            this._btnAddNote.UseVisualStyleBackColor = false;
            this._btnAddNote.Click += new System.EventHandler(this.onbtnAddNoteClick);
            // 
            // frmAddDefectNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MintCream;
            this.ClientSize = new System.Drawing.Size(602, 452);
            this.Controls.Add(this._btnAddNote);
            this.Controls.Add(this._rtxtAddDefectNote);
            this.Name = "frmAddDefectNote";
            this.Text = "Add Defect Note";
            this.Load += new System.EventHandler(this.onFormLoad);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TestAutomation
{
    public partial class frmMacroManager
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panel2;
        private Label label4;
        private TextBox txtMacroName;
        private Button btnSaveMacro;
        private ComboBox cmbMacroList;
        private Button btnNewMacro;
        private Label label1;
        private Button btnDownArrow;
        private Button btnUpArrow;
        private Button btnDeleteStep;
        private Panel panel1;
        private TextBox txtStepName;
        private Label label10;
        private Label label9;
        private RichTextBox rtxtNotes;
        private Button btnSaveStep;
        private TextBox txtArguments3;
        private Label lblArguments3;
        private TextBox txtArguments2;
        private Label lblArguments2;
        private TextBox txtArguments1;
        private Label lblArguments1;
        private Label label7;
        private ComboBox cmbActionType;
        private Label label8;
        private Label label3;
        private ListBox lbSteps;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMacroManager));
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMacroName = new System.Windows.Forms.TextBox();
            this.btnSaveMacro = new System.Windows.Forms.Button();
            this.cmbMacroList = new System.Windows.Forms.ComboBox();
            this.btnNewMacro = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDownArrow = new System.Windows.Forms.Button();
            this.btnUpArrow = new System.Windows.Forms.Button();
            this.btnDeleteStep = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtStepName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.rtxtNotes = new System.Windows.Forms.RichTextBox();
            this.btnSaveStep = new System.Windows.Forms.Button();
            this.txtArguments3 = new System.Windows.Forms.TextBox();
            this.lblArguments3 = new System.Windows.Forms.Label();
            this.txtArguments2 = new System.Windows.Forms.TextBox();
            this.lblArguments2 = new System.Windows.Forms.Label();
            this.txtArguments1 = new System.Windows.Forms.TextBox();
            this.lblArguments1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbActionType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbSteps = new System.Windows.Forms.ListBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.txtMacroName);
            this.panel2.Controls.Add(this.btnSaveMacro);
            this.panel2.Location = new System.Drawing.Point(332, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(266, 76);
            this.panel2.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Name";
            // 
            // txtMacroName
            // 
            this.txtMacroName.Location = new System.Drawing.Point(82, 5);
            this.txtMacroName.Name = "txtMacroName";
            this.txtMacroName.Size = new System.Drawing.Size(158, 20);
            this.txtMacroName.TabIndex = 8;
            // 
            // btnSaveMacro
            // 
            this.btnSaveMacro.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveMacro.BackgroundImage")));
            this.btnSaveMacro.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSaveMacro.Location = new System.Drawing.Point(213, 31);
            this.btnSaveMacro.Name = "btnSaveMacro";
            this.btnSaveMacro.Size = new System.Drawing.Size(27, 24);
            this.btnSaveMacro.TabIndex = 13;
            this.btnSaveMacro.UseVisualStyleBackColor = true;
            this.btnSaveMacro.Click += new System.EventHandler(this.onBtnSaveMacroClick);
            // 
            // cmbMacroList
            // 
            this.cmbMacroList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMacroList.FormattingEnabled = true;
            this.cmbMacroList.Location = new System.Drawing.Point(91, 19);
            this.cmbMacroList.Name = "cmbMacroList";
            this.cmbMacroList.Size = new System.Drawing.Size(163, 21);
            this.cmbMacroList.TabIndex = 21;
            this.cmbMacroList.SelectedIndexChanged += new System.EventHandler(this.onCmbMacroListIndexChanged);
            // 
            // btnNewMacro
            // 
            this.btnNewMacro.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNewMacro.BackgroundImage")));
            this.btnNewMacro.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnNewMacro.Location = new System.Drawing.Point(270, 17);
            this.btnNewMacro.Name = "btnNewMacro";
            this.btnNewMacro.Size = new System.Drawing.Size(29, 23);
            this.btnNewMacro.TabIndex = 22;
            this.btnNewMacro.UseVisualStyleBackColor = true;
            this.btnNewMacro.Click += new System.EventHandler(this.onBTNNewMacroClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "Macro List";
            // 
            // btnDownArrow
            // 
            this.btnDownArrow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDownArrow.BackgroundImage")));
            this.btnDownArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDownArrow.Location = new System.Drawing.Point(571, 135);
            this.btnDownArrow.Name = "btnDownArrow";
            this.btnDownArrow.Size = new System.Drawing.Size(27, 24);
            this.btnDownArrow.TabIndex = 33;
            this.btnDownArrow.UseVisualStyleBackColor = true;
            this.btnDownArrow.Click += new System.EventHandler(this.onBtnDownArrowClick);
            // 
            // btnUpArrow
            // 
            this.btnUpArrow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUpArrow.BackgroundImage")));
            this.btnUpArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnUpArrow.Location = new System.Drawing.Point(571, 105);
            this.btnUpArrow.Name = "btnUpArrow";
            this.btnUpArrow.Size = new System.Drawing.Size(27, 24);
            this.btnUpArrow.TabIndex = 32;
            this.btnUpArrow.UseVisualStyleBackColor = true;
            this.btnUpArrow.Click += new System.EventHandler(this.onBtnUpArrowClick);
            // 
            // btnDeleteStep
            // 
            this.btnDeleteStep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteStep.BackgroundImage")));
            this.btnDeleteStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDeleteStep.Location = new System.Drawing.Point(531, 245);
            this.btnDeleteStep.Name = "btnDeleteStep";
            this.btnDeleteStep.Size = new System.Drawing.Size(27, 24);
            this.btnDeleteStep.TabIndex = 31;
            this.btnDeleteStep.UseVisualStyleBackColor = true;
            this.btnDeleteStep.Click += new System.EventHandler(this.onBtnDeleteStepClick);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.txtStepName);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.rtxtNotes);
            this.panel1.Controls.Add(this.btnSaveStep);
            this.panel1.Controls.Add(this.txtArguments3);
            this.panel1.Controls.Add(this.lblArguments3);
            this.panel1.Controls.Add(this.txtArguments2);
            this.panel1.Controls.Add(this.lblArguments2);
            this.panel1.Controls.Add(this.txtArguments1);
            this.panel1.Controls.Add(this.lblArguments1);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.cmbActionType);
            this.panel1.Location = new System.Drawing.Point(13, 282);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(588, 186);
            this.panel1.TabIndex = 30;
            // 
            // txtStepName
            // 
            this.txtStepName.Location = new System.Drawing.Point(88, 40);
            this.txtStepName.Name = "txtStepName";
            this.txtStepName.Size = new System.Drawing.Size(158, 20);
            this.txtStepName.TabIndex = 27;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(10, 43);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(69, 13);
            this.label10.TabIndex = 26;
            this.label10.Text = "Step Name";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(272, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 13);
            this.label9.TabIndex = 25;
            this.label9.Text = "Notes";
            // 
            // rtxtNotes
            // 
            this.rtxtNotes.Location = new System.Drawing.Point(275, 38);
            this.rtxtNotes.Name = "rtxtNotes";
            this.rtxtNotes.Size = new System.Drawing.Size(268, 98);
            this.rtxtNotes.TabIndex = 24;
            this.rtxtNotes.Text = "";
            // 
            // btnSaveStep
            // 
            this.btnSaveStep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveStep.BackgroundImage")));
            this.btnSaveStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSaveStep.Location = new System.Drawing.Point(219, 144);
            this.btnSaveStep.Name = "btnSaveStep";
            this.btnSaveStep.Size = new System.Drawing.Size(27, 24);
            this.btnSaveStep.TabIndex = 23;
            this.btnSaveStep.UseVisualStyleBackColor = true;
            this.btnSaveStep.Click += new System.EventHandler(this.onBtnSaveStep);
            // 
            // txtArguments3
            // 
            this.txtArguments3.Location = new System.Drawing.Point(88, 118);
            this.txtArguments3.Name = "txtArguments3";
            this.txtArguments3.Size = new System.Drawing.Size(158, 20);
            this.txtArguments3.TabIndex = 30;
            // 
            // lblArguments3
            // 
            this.lblArguments3.AutoSize = true;
            this.lblArguments3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblArguments3.Location = new System.Drawing.Point(10, 121);
            this.lblArguments3.Name = "lblArguments3";
            this.lblArguments3.Size = new System.Drawing.Size(66, 13);
            this.lblArguments3.TabIndex = 21;
            this.lblArguments3.Text = "Arguments";
            // 
            // txtArguments2
            // 
            this.txtArguments2.Location = new System.Drawing.Point(88, 92);
            this.txtArguments2.Name = "txtArguments2";
            this.txtArguments2.Size = new System.Drawing.Size(158, 20);
            this.txtArguments2.TabIndex = 29;
            // 
            // lblArguments2
            // 
            this.lblArguments2.AutoSize = true;
            this.lblArguments2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblArguments2.Location = new System.Drawing.Point(10, 95);
            this.lblArguments2.Name = "lblArguments2";
            this.lblArguments2.Size = new System.Drawing.Size(66, 13);
            this.lblArguments2.TabIndex = 19;
            this.lblArguments2.Text = "Arguments";
            // 
            // txtArguments1
            // 
            this.txtArguments1.Location = new System.Drawing.Point(88, 66);
            this.txtArguments1.Name = "txtArguments1";
            this.txtArguments1.Size = new System.Drawing.Size(158, 20);
            this.txtArguments1.TabIndex = 28;
            // 
            // lblArguments1
            // 
            this.lblArguments1.AutoSize = true;
            this.lblArguments1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblArguments1.Location = new System.Drawing.Point(10, 69);
            this.lblArguments1.Name = "lblArguments1";
            this.lblArguments1.Size = new System.Drawing.Size(66, 13);
            this.lblArguments1.TabIndex = 17;
            this.lblArguments1.Text = "Arguments";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(10, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "Action Type";
            // 
            // cmbActionType
            // 
            this.cmbActionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbActionType.FormattingEnabled = true;
            this.cmbActionType.Location = new System.Drawing.Point(88, 8);
            this.cmbActionType.Name = "cmbActionType";
            this.cmbActionType.Size = new System.Drawing.Size(145, 21);
            this.cmbActionType.TabIndex = 26;
            this.cmbActionType.SelectedIndexChanged += new System.EventHandler(this.onCmbActionTypeIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(12, 266);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 13);
            this.label8.TabIndex = 29;
            this.label8.Text = "Add A Step";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Steps";
            // 
            // lbSteps
            // 
            this.lbSteps.FormattingEnabled = true;
            this.lbSteps.Location = new System.Drawing.Point(15, 105);
            this.lbSteps.Name = "lbSteps";
            this.lbSteps.Size = new System.Drawing.Size(543, 134);
            this.lbSteps.TabIndex = 27;
            this.lbSteps.SelectedIndexChanged += new System.EventHandler(this.onLbStepsIndexChanged);
            // 
            // frmMacroManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 484);
            this.Controls.Add(this.btnDownArrow);
            this.Controls.Add(this.btnUpArrow);
            this.Controls.Add(this.btnDeleteStep);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbSteps);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnNewMacro);
            this.Controls.Add(this.cmbMacroList);
            this.Controls.Add(this.panel2);
            this.Name = "frmMacroManager";
            this.Text = "frmMacroManager";
            this.Load += new System.EventHandler(this.onFormLoad);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace ObveVik
{
    partial class ConfigureForm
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
            this.lblTitle = new Label();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblType = new Label();
            this.rbRaid0 = new RadioButton();
            this.rbRaid1 = new RadioButton();
            this.rbIndividual = new RadioButton();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.buttons = new FlowLayoutPanel();
            this.panel1 = new BorderPanel();
            this.buttons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
            this.lblTitle.Location = new Point(20, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(320, 20);
            this.lblTitle.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.Location = new Point(20, 52);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(80, 13);
            this.lblName.TabIndex = 1;
            this.lblName.TextAlign = ContentAlignment.TopRight;
            // 
            // txtName
            // 
            this.txtName.Location = new Point(110, 49);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(230, 20);
            this.txtName.TabIndex = 2;
            // 
            // lblType
            // 
            this.lblType.Location = new Point(20, 84);
            this.lblType.Name = "lblType";
            this.lblType.Size = new Size(80, 13);
            this.lblType.TabIndex = 3;
            this.lblType.TextAlign = ContentAlignment.TopRight;
            // 
            // rbRaid0
            // 
            this.rbRaid0.Location = new Point(110, 80);
            this.rbRaid0.Name = "rbRaid0";
            this.rbRaid0.Size = new Size(230, 20);
            this.rbRaid0.TabIndex = 4;
            // 
            // rbRaid1
            // 
            this.rbRaid1.Location = new Point(110, 104);
            this.rbRaid1.Name = "rbRaid1";
            this.rbRaid1.Size = new Size(230, 20);
            this.rbRaid1.TabIndex = 5;
            // 
            // rbIndividual
            // 
            this.rbIndividual.Location = new Point(110, 128);
            this.rbIndividual.Name = "rbIndividual";
            this.rbIndividual.Size = new Size(230, 20);
            this.rbIndividual.TabIndex = 6;
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.MinimumSize = new Size(75, 23);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 7;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.MinimumSize = new Size(75, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 8;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // buttons
            // 
            this.buttons.Controls.Add(this.btnCancel);
            this.buttons.Controls.Add(this.btnOk);
            this.buttons.FlowDirection = FlowDirection.RightToLeft;
            this.buttons.Location = new Point(20, 162);
            this.buttons.Name = "buttons";
            this.buttons.Size = new Size(320, 32);
            this.buttons.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttons);
            this.panel1.Controls.Add(this.rbIndividual);
            this.panel1.Controls.Add(this.rbRaid1);
            this.panel1.Controls.Add(this.rbRaid0);
            this.panel1.Controls.Add(this.lblType);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(360, 210);
            this.panel1.TabIndex = 0;
            // 
            // ConfigureForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 210);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.buttons.ResumeLayout(false);
            this.buttons.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblTitle;
        private Label lblName;
        private TextBox txtName;
        private Label lblType;
        private RadioButton rbRaid0;
        private RadioButton rbRaid1;
        private RadioButton rbIndividual;
        private Button btnOk;
        private Button btnCancel;
        private FlowLayoutPanel buttons;
        private Panel panel1;
    }
}

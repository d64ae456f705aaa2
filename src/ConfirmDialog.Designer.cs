using System.Drawing;
using System.Windows.Forms;

namespace ObveVik
{
    partial class ConfirmDialog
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
            this.lblDesc = new Label();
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
            this.lblTitle.Size = new Size(380, 40);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "";
            // 
            // lblDesc
            // 
            this.lblDesc.Location = new Point(20, 62);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new Size(380, 70);
            this.lblDesc.TabIndex = 1;
            this.lblDesc.Text = "";
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.MinimumSize = new Size(75, 23);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 2;
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.MinimumSize = new Size(75, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 3;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // buttons
            // 
            this.buttons.Controls.Add(this.btnCancel);
            this.buttons.Controls.Add(this.btnOk);
            this.buttons.FlowDirection = FlowDirection.RightToLeft;
            this.buttons.Location = new Point(20, 138);
            this.buttons.Name = "buttons";
            this.buttons.Size = new Size(380, 32);
            this.buttons.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttons);
            this.panel1.Controls.Add(this.lblDesc);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(420, 186);
            this.panel1.TabIndex = 0;
            // 
            // ConfirmDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(420, 186);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.buttons.ResumeLayout(false);
            this.buttons.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblTitle;
        private Label lblDesc;
        protected Button btnOk;
        protected Button btnCancel;
        private FlowLayoutPanel buttons;
        private Panel panel1;
    }
}

namespace ObveVik
{
    partial class Form1
    {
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.separator = new System.Windows.Forms.Label();
            this.labelDevice = new System.Windows.Forms.Label();
            this.deviceMenu = new System.Windows.Forms.ComboBox();
            this.txtDisks = new System.Windows.Forms.Label();
            this.lblDisks = new System.Windows.Forms.Label();
            this.btnUnmount = new System.Windows.Forms.Button();
            this.btnRebuild = new System.Windows.Forms.Button();
            this.statusImage = new System.Windows.Forms.PictureBox();
            this.deviceType = new System.Windows.Forms.Label();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.lblDeviceName = new System.Windows.Forms.Label();
            this.deviceStatus = new System.Windows.Forms.Label();
            this.lblDeviceType = new System.Windows.Forms.Label();
            this.deviceCapacity = new System.Windows.Forms.Label();
            this.lblDeviceCapacity = new System.Windows.Forms.Label();
            this.lblDeviceStatus = new System.Windows.Forms.Label();
            this.raidDiskMenu = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusImage)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.separator);
            this.splitContainer1.Panel1.Controls.Add(this.labelDevice);
            this.splitContainer1.Panel1.Controls.Add(this.deviceMenu);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtDisks);
            this.splitContainer1.Panel2.Controls.Add(this.lblDisks);
            this.splitContainer1.Panel2.Controls.Add(this.btnUnmount);
            this.splitContainer1.Panel2.Controls.Add(this.btnRebuild);
            this.splitContainer1.Panel2.Controls.Add(this.statusImage);
            this.splitContainer1.Panel2.Controls.Add(this.deviceType);
            this.splitContainer1.Panel2.Controls.Add(this.btnConfigure);
            this.splitContainer1.Panel2.Controls.Add(this.lblDeviceName);
            this.splitContainer1.Panel2.Controls.Add(this.deviceStatus);
            this.splitContainer1.Panel2.Controls.Add(this.lblDeviceType);
            this.splitContainer1.Panel2.Controls.Add(this.deviceCapacity);
            this.splitContainer1.Panel2.Controls.Add(this.lblDeviceCapacity);
            this.splitContainer1.Panel2.Controls.Add(this.lblDeviceStatus);
            this.splitContainer1.Panel2.Controls.Add(this.raidDiskMenu);
            this.splitContainer1.Size = new System.Drawing.Size(444, 271);
            this.splitContainer1.SplitterDistance = 62;
            this.splitContainer1.TabIndex = 11;
            // 
            // separator
            // 
            this.separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.separator.Location = new System.Drawing.Point(0, 60);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(444, 2);
            this.separator.TabIndex = 11;
            // 
            // labelDevice
            // 
            this.labelDevice.Location = new System.Drawing.Point(3, 22);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Size = new System.Drawing.Size(70, 13);
            this.labelDevice.TabIndex = 1;
            this.labelDevice.Text = "Device:";
            this.labelDevice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // deviceMenu
            // 
            this.deviceMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceMenu.FormattingEnabled = true;
            this.deviceMenu.Location = new System.Drawing.Point(76, 19);
            this.deviceMenu.Name = "deviceMenu";
            this.deviceMenu.Size = new System.Drawing.Size(349, 21);
            this.deviceMenu.TabIndex = 0;
            this.deviceMenu.SelectedIndexChanged += new System.EventHandler(this.onChangeDevice);
            // 
            // txtDisks
            // 
            this.txtDisks.AutoSize = true;
            this.txtDisks.Location = new System.Drawing.Point(251, 137);
            this.txtDisks.Name = "txtDisks";
            this.txtDisks.Size = new System.Drawing.Size(0, 13);
            this.txtDisks.TabIndex = 15;
            // 
            // lblDisks
            // 
            this.lblDisks.Location = new System.Drawing.Point(147, 137);
            this.lblDisks.Name = "lblDisks";
            this.lblDisks.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDisks.Size = new System.Drawing.Size(88, 13);
            this.lblDisks.TabIndex = 14;
            this.lblDisks.Text = "Disks:";
            this.lblDisks.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnUnmount
            // 
            this.btnUnmount.Location = new System.Drawing.Point(260, 166);
            this.btnUnmount.Name = "btnUnmount";
            this.btnUnmount.Size = new System.Drawing.Size(75, 23);
            this.btnUnmount.TabIndex = 13;
            this.btnUnmount.Text = "Unmount All";
            this.btnUnmount.UseVisualStyleBackColor = true;
            this.btnUnmount.Visible = false;
            this.btnUnmount.Click += new System.EventHandler(this.btnUnmount_Click);
            // 
            // btnRebuild
            // 
            this.btnRebuild.Location = new System.Drawing.Point(350, 102);
            this.btnRebuild.Name = "btnRebuild";
            this.btnRebuild.Size = new System.Drawing.Size(75, 23);
            this.btnRebuild.TabIndex = 12;
            this.btnRebuild.Text = "Rebuild";
            this.btnRebuild.UseVisualStyleBackColor = true;
            this.btnRebuild.Click += new System.EventHandler(this.btnRebuild_Click);
            // 
            // statusImage
            // 
            this.statusImage.Location = new System.Drawing.Point(29, 17);
            this.statusImage.Name = "statusImage";
            this.statusImage.Size = new System.Drawing.Size(118, 103);
            this.statusImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.statusImage.TabIndex = 11;
            this.statusImage.TabStop = false;
            // 
            // deviceType
            // 
            this.deviceType.AutoSize = true;
            this.deviceType.Location = new System.Drawing.Point(248, 47);
            this.deviceType.Name = "deviceType";
            this.deviceType.Size = new System.Drawing.Size(53, 13);
            this.deviceType.TabIndex = 7;
            this.deviceType.Text = "Unknown";
            // 
            // btnConfigure
            // 
            this.btnConfigure.Enabled = false;
            this.btnConfigure.Location = new System.Drawing.Point(350, 166);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(75, 23);
            this.btnConfigure.TabIndex = 10;
            this.btnConfigure.Text = "Configure";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.onClickConfigure);
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.Location = new System.Drawing.Point(147, 17);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Size = new System.Drawing.Size(88, 13);
            this.lblDeviceName.TabIndex = 2;
            this.lblDeviceName.Text = "Name:";
            this.lblDeviceName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // deviceStatus
            // 
            this.deviceStatus.AutoSize = true;
            this.deviceStatus.Location = new System.Drawing.Point(248, 107);
            this.deviceStatus.Name = "deviceStatus";
            this.deviceStatus.Size = new System.Drawing.Size(37, 13);
            this.deviceStatus.TabIndex = 9;
            this.deviceStatus.Text = "Offline";
            // 
            // lblDeviceType
            // 
            this.lblDeviceType.Location = new System.Drawing.Point(147, 47);
            this.lblDeviceType.Name = "lblDeviceType";
            this.lblDeviceType.Size = new System.Drawing.Size(88, 13);
            this.lblDeviceType.TabIndex = 3;
            this.lblDeviceType.Text = "Type:";
            this.lblDeviceType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // deviceCapacity
            // 
            this.deviceCapacity.AutoSize = true;
            this.deviceCapacity.Location = new System.Drawing.Point(248, 77);
            this.deviceCapacity.Name = "deviceCapacity";
            this.deviceCapacity.Size = new System.Drawing.Size(23, 13);
            this.deviceCapacity.TabIndex = 8;
            this.deviceCapacity.Text = "0 B";
            // 
            // lblDeviceCapacity
            // 
            this.lblDeviceCapacity.Location = new System.Drawing.Point(147, 77);
            this.lblDeviceCapacity.Name = "lblDeviceCapacity";
            this.lblDeviceCapacity.Size = new System.Drawing.Size(88, 13);
            this.lblDeviceCapacity.TabIndex = 4;
            this.lblDeviceCapacity.Text = "Capacity:";
            this.lblDeviceCapacity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDeviceStatus
            // 
            this.lblDeviceStatus.Location = new System.Drawing.Point(147, 107);
            this.lblDeviceStatus.Name = "lblDeviceStatus";
            this.lblDeviceStatus.Size = new System.Drawing.Size(88, 13);
            this.lblDeviceStatus.TabIndex = 5;
            this.lblDeviceStatus.Text = "Status:";
            this.lblDeviceStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // raidDiskMenu
            // 
            this.raidDiskMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.raidDiskMenu.Enabled = false;
            this.raidDiskMenu.FormattingEnabled = true;
            this.raidDiskMenu.Location = new System.Drawing.Point(251, 14);
            this.raidDiskMenu.Name = "raidDiskMenu";
            this.raidDiskMenu.Size = new System.Drawing.Size(174, 21);
            this.raidDiskMenu.TabIndex = 6;
            this.raidDiskMenu.SelectedIndexChanged += new System.EventHandler(this.onChangeVolume);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(444, 271);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(460, 310);
            this.Name = "Form1";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "`";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusImage)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox deviceMenu;
        private System.Windows.Forms.Label labelDevice;
        private System.Windows.Forms.Label lblDeviceName;
        private System.Windows.Forms.Label lblDeviceType;
        private System.Windows.Forms.Label lblDeviceCapacity;
        private System.Windows.Forms.Label lblDeviceStatus;
        private System.Windows.Forms.ComboBox raidDiskMenu;
        private System.Windows.Forms.Label deviceType;
        private System.Windows.Forms.Label deviceCapacity;
        private System.Windows.Forms.Label deviceStatus;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label separator;
        private System.Windows.Forms.PictureBox statusImage;
        private System.Windows.Forms.Button btnRebuild;
        private System.Windows.Forms.Button btnUnmount;
        private System.Windows.Forms.Label txtDisks;
        private System.Windows.Forms.Label lblDisks;
    }
}

using System;
using System.Windows.Forms;

namespace ObveVik
{
    public partial class ConfigureForm : Form
    {
        /// <summary>
        /// Seeds the name and the mode ("RAID_0", "RAID_1" or "JBOD"). A RAID needs two disks, so
        /// with fewer only Individual Disks can be chosen.
        /// </summary>
        public ConfigureForm(string name, string mode, int diskCount)
        {
            InitializeComponent();
            this.lblTitle.Text = LocalizedString.Get("CONFIGURE");
            this.lblName.Text = LocalizedString.Get("NAME") + ":";
            this.lblType.Text = LocalizedString.Get("TYPE") + ":";
            this.rbRaid0.Text = LocalizedString.Get("LD_MODE_RAID0");
            this.rbRaid1.Text = LocalizedString.Get("LD_MODE_RAID1");
            this.rbIndividual.Text = LocalizedString.Get("INDIVIDUAL_DISKS");
            this.btnOk.Text = LocalizedString.Get("OK");
            this.btnCancel.Text = LocalizedString.Get("CANCEL");

            this.txtName.Text = name;
            this.rbRaid0.Enabled = this.rbRaid1.Enabled = diskCount >= 2;
            this.rbRaid0.Checked = mode == "RAID_0" && diskCount >= 2;
            this.rbRaid1.Checked = mode == "RAID_1" && diskCount >= 2;
            this.rbIndividual.Checked = !this.rbRaid0.Checked && !this.rbRaid1.Checked;
        }

        public string GetName()
        {
            return this.txtName.Text;
        }

        public string GetMode()
        {
            return this.rbRaid0.Checked ? "RAID_0" : this.rbRaid1.Checked ? "RAID_1" : "JBOD";
        }

        /// <summary>
        /// Closes the form with Cancel when it is showing, as a rescan makes its choice stale.
        /// </summary>
        public void DismissDialog()
        {
            if (this.Visible)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Every choice erases the disks, so OK asks twice before the form closes with OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string question = GetMode() == "JBOD" ? "ARE_YOU_SURE_ERASE_ALL_DATA" : "ARE_YOU_SURE_RECONFIGURE";

            if (Confirm("CONFIGURE_WARNING", "MSG_DESTROY_ALL_DATA", "CONTINUE", "CANCEL")
                && Confirm("CONFIRMATION", question, "YES", "NO"))
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private bool Confirm(string title, string desc, string okLabel, string cancelLabel)
        {
            using (ConfirmDialog dialog = new ConfirmDialog(LocalizedString.Get(title), LocalizedString.Get(desc), okLabel, cancelLabel))
            {
                return dialog.ShowDialog(this) == DialogResult.OK;
            }
        }
    }
}

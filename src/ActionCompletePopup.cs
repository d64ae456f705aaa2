using System.Diagnostics;
using System.Windows.Forms;

namespace ObveVik
{
    /// <summary>
    /// A done message with one button, labelled by the Strings key passed in, and, when asked for,
    /// a second button that opens the system's disk management console.
    /// </summary>
    public class ActionCompletePopup : ConfirmDialog
    {
        public ActionCompletePopup(string title, string desc, bool showDiskMgrButton, string okLabel)
            : base(title, desc, okLabel, "OPEN_DISK_MANAGEMENT")
        {
            this.btnCancel.Visible = showDiskMgrButton;
            this.btnCancel.DialogResult = DialogResult.None;
            this.btnCancel.Click += (sender, e) => Process.Start("diskmgmt.msc");
            this.CancelButton = this.btnOk;
        }
    }
}

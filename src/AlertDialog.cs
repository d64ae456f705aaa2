namespace ObveVik
{
    /// <summary>
    /// An error with one button, labelled by the Strings key passed in.
    /// </summary>
    public class AlertDialog : ConfirmDialog
    {
        public AlertDialog(string title, string message, string okLabel)
            : base(title, message, okLabel, okLabel)
        {
            this.btnCancel.Visible = false;
            this.CancelButton = this.btnOk;
        }
    }
}

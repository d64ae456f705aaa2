using System.Windows.Forms;

namespace ObveVik
{
    public partial class ConfirmDialog : Form
    {
        /// <summary>
        /// Shows the title and text as given; the buttons are labelled by the Strings keys passed
        /// in. The first button gives DialogResult.OK, the second DialogResult.Cancel.
        /// </summary>
        public ConfirmDialog(string title, string desc, string okLabel, string cancelLabel)
        {
            InitializeComponent();
            this.lblTitle.Text = title;
            this.lblDesc.Text = desc;
            this.btnOk.Text = LocalizedString.Get(okLabel);
            this.btnCancel.Text = LocalizedString.Get(cancelLabel);
        }
    }
}

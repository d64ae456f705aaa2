/*
 * Runs the application through the Visual Basic application model in single-instance mode, with
 * Form1 as the main form.
 */
namespace ObveVik
{
    public class SingleInstanceController : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {
        public SingleInstanceController()
        {
            // A later launch raises StartupNextInstance in this running process instead of opening
            // a second window.
            IsSingleInstance = true;

            StartupNextInstance += new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler(this_StartupNextInstance);
        }

        private void this_StartupNextInstance(object sender, Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs e)
        {
        }

        protected override void OnCreateMainForm()
        {
            MainForm = new Form1();
        }
    }
}

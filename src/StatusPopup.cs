/*
 * Shows a borderless popup with an icon and a status message whose trailing dots animate. A
 * Windows Forms timer rebuilds the label every 500 ms on the UI thread until the form closes, and
 * BorderPanel draws a thick frame around the content.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ObveVik
{
    public partial class StatusPopup : Form
    {
        private Timer dotTimer = new Timer();
        // Made only where visual styles are on; elsewhere its constructor throws.
        private VisualStyleRenderer renderer = VisualStyleRenderer.IsSupported ? new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Normal) : null;
        private string status;
        /// <summary>
        /// Counts timer ticks; the count modulo 4 sets how many dots follow the status text.
        /// </summary>
        private int counter;

        public StatusPopup()
        {
            InitializeComponent();
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        /// <summary>
        /// Only this constructor starts the animation; the parameterless one leaves the label empty
        /// and the timer idle.
        /// </summary>
        public StatusPopup(string status) : this()
        {
            this.counter = 0;
            this.status = status;
            this.lblStatus.Text = this.status + "   ";
            this.StartTimer();
        }

        private void StartTimer()
        {
            this.dotTimer.Tick += new EventHandler(this.OnTimedEvent);
            this.dotTimer.Interval = 500;
            this.dotTimer.Start();
        }

        private void OnTimedEvent(object sender, EventArgs e)
        {
            this.UpdateStatus();
        }

        private void UpdateStatus()
        {
            // The value of pos runs 0, 1, 2, 3 and yields four spaces, then one dot, two dots and
            // three dots, each padded with spaces to four characters so the text width stays
            // fixed.
            int pos = this.counter++ % 4;
            string status = this.status;
            for (int i = 0; i < 4; ++i)
            {
                status += i >= pos ? " " : ".";
            }
            this.lblStatus.Text = status;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.dotTimer.Stop();
            this.dotTimer = null;
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            //Draw Edges
            renderer?.DrawEdge(e.Graphics, this.panel1.ClientRectangle,
                              Edges.Left | Edges.Top | Edges.Right | Edges.Bottom,
                              EdgeStyle.Bump, EdgeEffects.Flat);
        }
    }

    /// <summary>
    /// Paints a 5-pixel solid frame in one color on all four sides, after the base paint so the
    /// frame lies on top.
    /// </summary>
    internal class BorderPanel : Panel
    {
        private int BORDER_SIZE = 5;
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                                    Color.FromArgb(31, 164, 220), BORDER_SIZE, ButtonBorderStyle.Solid, // left
                                    Color.FromArgb(31, 164, 220), BORDER_SIZE, ButtonBorderStyle.Solid, // top
                                    Color.FromArgb(31, 164, 220), BORDER_SIZE, ButtonBorderStyle.Solid, // right
                                    Color.FromArgb(31, 164, 220), BORDER_SIZE, ButtonBorderStyle.Solid);// bottom
        }
    }
}

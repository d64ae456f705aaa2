/*
 * Starts the program by enabling visual styles, then passing its arguments to
 * SingleInstanceController.Run.
 */
using System;
using System.Windows.Forms;

namespace ObveVik
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            new SingleInstanceController().Run(args);
        }
    }
}

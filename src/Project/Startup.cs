/*
 * Starts the Windows Forms application on the main form.
 */
using System;
using System.Windows.Forms;

namespace Project
{
    static class Startup
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            EnvironmentForm Env = new EnvironmentForm();

            // Set before Run so that code reached from the form can use Win.Environment.
            Win.Environment = Env;

            Application.Run(Env);
        }
    }
}

/*
 * Starts the Windows Forms application on the main form.
 */
using System;
using System.IO;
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

            // KeyTable.bin beside the program holds Security's 512-byte key table.
            try
            {
                Security.KeyTable = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KeyTable.bin"));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Error e003", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            EnvironmentForm Env = new EnvironmentForm();

            // Set before Run so that code reached from the form can use Win.Environment.
            Win.Environment = Env;

            Application.Run(Env);
        }
    }
}

/*
 * Starts the Windows Forms app on the login form, first replacing the static connection string
 * with the first command-line argument when one is given.
 */
using System;
using System.Windows.Forms;

namespace RobbenRechner
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                frm_login.CONNECTION_STRING = args[0];
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frm_login());
        }
    }
}

/*
 * Starts the application by running MainForm in the message loop.
 */
using System;
using System.Windows.Forms;

namespace OnekeyCleaner
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}

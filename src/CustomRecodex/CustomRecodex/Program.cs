/*
 * Entry point that enables visual styles and runs the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace CustomRecodex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}

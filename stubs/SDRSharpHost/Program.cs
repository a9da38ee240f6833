// Stand-in for the SDR# host program's start: opens the host window with the signals given on
// the command line, each as frequency:level in dB (for example 145500000:-40).
using System;
using System.Windows.Forms;

namespace SDRSharpHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm(string.Join(" ", args)));
        }
    }
}

using System;
using System.Windows.Forms;

namespace TideGraph
{
    static class Program
    {
        /// <summary>
        /// Plots the tide or current data file named by the one argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: TideGraph DATAFILE");
                return;
            }
            Application.Run(new StartupForm(args[0]));
        }
    }
}

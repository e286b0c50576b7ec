using System;
using System.Windows.Forms;

namespace K2000DFB
{
    static class Program
    {
        /// <summary>
        /// -simulate runs without a chamber, -verbose traces the received bytes and -edit unlocks
        /// the address and register boxes of the device setup.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            foreach (string arg in args)
            {
                switch (arg.ToLowerInvariant())
                {
                    case "-simulate":
                        ModBusController.SimulateMode_ = true;
                        break;
                    case "-verbose":
                        ModBusController.Verbosity = true;
                        break;
                    case "-edit":
                        DeviceSetupDlg.AllowEditing = true;
                        break;
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new K200DFBForm());
        }
    }
}

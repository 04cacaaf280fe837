using System;
using System.Windows.Forms;

namespace ToolConnect
{
    static class Program
    {
        /// <summary>
        /// Opens the RawData window on the experiments folder given as the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            RawData window = new RawData();
            window.address = args[0];
            window.form = window;
            Application.Run(window);
        }
    }
}

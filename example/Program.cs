using System;
using System.Linq;
using System.Windows.Forms;

namespace Symbology.Example
{
    /// <summary>
    /// Starts the host with the Symbology module and a new project.
    /// Usage: Symbology.Example.exe [model database file] [--single-editor]
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var host = new Host(args.FirstOrDefault(a => !a.StartsWith("--")), args.Contains("--single-editor"));
            host.NewProject();
            Application.Run(host.Form);
        }
    }
}

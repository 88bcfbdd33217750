using System;
using System.Linq;
using System.Windows.Forms;

namespace Symbology.Example
{
    /// <summary>
    /// Starts the host with the Symbology module and a new project, or the project file given.
    /// Usage: Symbology.Example.exe [model database file] [--single-editor] [--open project file]
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var open = Array.IndexOf(args, "--open");
            var database = args.Where((arg, i) => !arg.StartsWith("--") && (open < 0 || i != open + 1)).FirstOrDefault();
            var host = new Host(database, args.Contains("--single-editor"));
            if (open >= 0 && open + 1 < args.Length)
            {
                host.OpenProject(args[open + 1]);
            }
            else
            {
                host.NewProject();
            }
            Application.Run(host.Form);
        }
    }
}

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Welrilio.SysCommonModule.Interface.Services;

namespace Symbology.Example
{
    /// <summary>
    /// The host's main window: the layer tree's workspace on the left, the editors' workspace and
    /// the log on the right; the title tells whether the project is modified.
    /// </summary>
    public class ShellForm : Form, IProjectStatusManager
    {
        private const string _Title = "Symbology example";

        private readonly MenuStrip _menuStrip = new MenuStrip();

        private readonly TextBox _logBox = new TextBox { Name = "logBox", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public ShellForm()
        {
            Text = _Title;
            Size = new Size(1000, 700);
            var contentSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            contentSplit.Panel1.Controls.Add(ShellMdiContentWorkspace);
            contentSplit.Panel2.Controls.Add(_logBox);
            var mainSplit = new SplitContainer { Dock = DockStyle.Fill };
            mainSplit.Panel1.Controls.Add(LeftTabWorkspace);
            mainSplit.Panel2.Controls.Add(contentSplit);
            Controls.Add(mainSplit);
            Controls.Add(_menuStrip);
            MainMenuStrip = _menuStrip;
            mainSplit.SplitterDistance = 300;
            contentSplit.SplitterDistance = 480;
            LeftTabWorkspace.Dock = DockStyle.Fill;
            ShellMdiContentWorkspace.Dock = DockStyle.Fill;
        }

        #region Workspaces

        public TabWorkspace LeftTabWorkspace { get; } = new TabWorkspace();

        public TabWorkspace ShellMdiContentWorkspace { get; } = new TabWorkspace();

        /// <summary>Shown inside the content workspace when editors share one place.</summary>
        public TabWorkspace SingleEditorsWorkspace { get; } = new TabWorkspace();

        #endregion Workspaces

        /// <summary>Adds a command to a top-level menu, which is made on first use.</summary>
        public void AddMenuItem(string menuText, string itemText, EventHandler click)
        {
            var menu = _menuStrip.Items.Cast<ToolStripMenuItem>().FirstOrDefault(item => item.Text == menuText);
            if (menu == null)
            {
                menu = new ToolStripMenuItem(menuText);
                _menuStrip.Items.Add(menu);
            }
            menu.DropDownItems.Add(itemText, null, click);
        }

        /// <summary>Writes one line to standard output and to the log box.</summary>
        public void Log(string line)
        {
            Console.WriteLine(line);
            _logBox.AppendText(line + Environment.NewLine);
        }

        #region IProjectStatusManager Members

        public void SetModified(bool modified)
        {
            Text = modified ? _Title + " (modified)" : _Title;
        }

        #endregion IProjectStatusManager Members
    }
}

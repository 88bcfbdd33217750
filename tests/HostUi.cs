using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LANNOLOR.MapSuite.UserControls.Symbology;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.UserControls;
using LANNOLOR.Welrilio.Symbology.Views.SymbologyTreeView;
using Symbology.Example;

namespace Symbology.Tests
{
    /// <summary>What a user does in the example host's window, through the views' own handlers.</summary>
    internal static class HostUi
    {
        /// <summary>A new project in the example host's window, shown.</summary>
        public static Host Start(string database)
        {
            var host = new Host(database, false);
            host.NewProject();
            host.Form.Show();
            return host;
        }

        /// <summary>A small image file a user could add as a layer.</summary>
        public static string ImageFile()
        {
            var image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            new Bitmap(4, 4).Save(image, ImageFormat.Png);
            return image;
        }

        public static SymbologyTreeView TreeView(Host host)
        {
            return (SymbologyTreeView)host.Form.LeftTabWorkspace.SmartParts[0];
        }

        public static BackNodeTreeView Tree(Host host)
        {
            return (BackNodeTreeView)TreeView(host).Controls.Find("backNodeTreeViewSymbology", true).Single();
        }

        public static TreeNode Node(Host host, string title)
        {
            return Tree(host).Nodes.Cast<TreeNode>().Single(n => n.Text == title);
        }

        /// <summary>The layer the tree shows at the top level with the title.</summary>
        public static ISymbologyBackNode Layer(Host host, string title)
        {
            return (ISymbologyBackNode)Node(host, title).Tag;
        }

        /// <summary>Calls one of the tree view's private event handlers.</summary>
        public static void Handle(Host host, string handler, params object[] args)
        {
            typeof(SymbologyTreeView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(TreeView(host), args);
        }

        /// <summary>A left click on the node's label.</summary>
        public static void LeftClick(Host host, string title)
        {
            var node = Node(host, title);
            var label = node.Bounds;
            Handle(host, "backNodeTreeViewSymbology_NodeMouseClick", Tree(host), new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, label.X + label.Width / 2, label.Y + label.Height / 2));
        }

        /// <summary>A user's click on the node's checkbox.</summary>
        public static void Check(Host host, string title, bool check)
        {
            var node = Node(host, title);
            node.Checked = check;
            Handle(host, "backNodeTreeViewSymbology_AfterCheck", Tree(host), new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        }

        /// <summary>Selects the node, then clicks the context menu item whose handler is named.</summary>
        public static void ContextMenu(Host host, ISymbologyBackNode node, string handler)
        {
            Tree(host).SelectedBackNode = node;
            Handle(host, handler, null, EventArgs.Empty);
        }

        /// <summary>Whether the context menu offers Remove Layer for the node.</summary>
        public static bool CanRemove(Host host, ISymbologyBackNode node)
        {
            Handle(host, "_InitialContextMenu", node);
            return ((ToolStripMenuItem)typeof(SymbologyTreeView).GetField("removeLayerToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TreeView(host))).Enabled;
        }

        /// <summary>Add layer..., answered by a user who picks the kind and the file and presses OK.</summary>
        public static void AddLayer(Host host, CustomerLayerCatogary kind, string fileName)
        {
            Answer("AddLayerForm", form =>
            {
                ((ComboBox)form.Controls.Find("comboBoxLayerType", true).Single()).SelectedItem = kind;
                form.Controls.Find("textBoxFileName", true).Single().Text = fileName;
                Click(form, "OK");
            });
            Handle(host, "btnAddLayer_Click", null, EventArgs.Empty);
        }

        /// <summary>Answers the next modal window of the given type name, as a user would, once it is shown.</summary>
        public static void Answer(string formTypeName, Action<Form> answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formTypeName && f.Visible);
                if (form != null)
                {
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        /// <summary>Answers the next save dialog as a user who types the file name and presses Save.</summary>
        public static void SaveAs(string fileName)
        {
            Answer("DialogForm", form =>
            {
                _All<ComboBox>(form).First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                Click(form, "Save");
            });
        }

        /// <summary>The sample model database with a local projection, as a file.</summary>
        public static string LocalDatabase()
        {
            return ChangedDatabase(sample => Regex.Replace(sample, "msprop:MapProjection=\"[^\"]*\"", "msprop:MapProjection=\"LOCAL_CS[&quot;Local&quot;]\""));
        }

        /// <summary>The sample model database with a change to its text, as a file.</summary>
        public static string ChangedDatabase(Func<string, string> change)
        {
            var database = Path.GetTempFileName();
            File.WriteAllText(database, change(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ModelDatabase.xml"))));
            return database;
        }

        /// <summary>Clicks the button whose text holds the given text.</summary>
        public static void Click(Form form, string buttonText)
        {
            _All<Button>(form).First(b => b.Text.Replace("&", "").Contains(buttonText)).PerformClick();
        }

        /// <summary>The one control of the window with the name.</summary>
        public static T Find<T>(Host host, string name) where T : Control
        {
            return (T)host.Form.Controls.Find(name, true).Single();
        }

        public static string Log(Host host)
        {
            return Find<TextBox>(host, "logBox").Text;
        }

        public static string LastLogLine(Host host)
        {
            return Log(host).TrimEnd().Split('\n').Last().TrimEnd('\r');
        }

        private static IEnumerable<T> _All<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (var found in _All<T>(child))
                {
                    yield return found;
                }
            }
        }
    }
}

using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Symbology.Example
{
    /// <summary>
    /// A workspace of the shell: each smart part it shows is one tab, titled by the smart part's
    /// info.
    /// </summary>
    public class TabWorkspace : TabControl, IWorkspace
    {
        #region IWorkspace Members

        public ReadOnlyCollection<object> SmartParts
        {
            get { return TabPages.Cast<TabPage>().Select(p => (object)p.Controls[0]).ToList().AsReadOnly(); }
        }

        /// <summary>Adds the smart part's tab when it has none, then selects it.</summary>
        public void Show(object smartPart)
        {
            var page = _FindPage(smartPart);
            if (page == null)
            {
                var control = (Control)smartPart;
                control.Dock = DockStyle.Fill;
                page = new TabPage();
                page.Controls.Add(control);
                TabPages.Add(page);
                var provider = smartPart as ISmartPartInfoProvider;
                if (provider != null)
                {
                    ApplySmartPartInfo(smartPart, provider.GetSmartPartInfo(typeof(TabSmartPartInfo)));
                }
            }
            SelectedTab = page;
        }

        /// <summary>Removes the smart part's tab; the smart part itself stays for a later Show.</summary>
        public void Close(object smartPart)
        {
            var page = _FindPage(smartPart);
            if (page != null)
            {
                page.Controls.Clear();
                TabPages.Remove(page);
                page.Dispose();
            }
        }

        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            var page = _FindPage(smartPart);
            if (page != null && smartPartInfo != null)
            {
                page.Text = smartPartInfo.Title;
            }
        }

        #endregion IWorkspace Members

        private TabPage _FindPage(object smartPart)
        {
            return TabPages.Cast<TabPage>().FirstOrDefault(p => p.Controls.Contains(smartPart as Control));
        }
    }
}

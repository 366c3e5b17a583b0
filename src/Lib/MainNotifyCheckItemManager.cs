/*
 * Builds checkable tray menu items whose tags hold monitor indexes and keeps at most one of them
 * checked. After a click updates the checks, it raises OnMonitorChanged with the clicked item's
 * index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace cspRemoteSignBrowser.Lib
{
    class MainNotifyCheckItemManager
    {
        List<ToolStripMenuItem> checkItems = new List<ToolStripMenuItem>();
        public event Action<int> OnMonitorChanged;
        public void CreateItem(string caption, bool @checked, object value)
        {
            ToolStripMenuItem tsmi = new ToolStripMenuItem() { Text = caption, Checked = @checked, Tag = value };
            tsmi.Click += Tsmi_Click;
            checkItems.Add(tsmi);
        }

        private void Tsmi_Click(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(((ToolStripMenuItem)sender).Tag);

            SetChangeChecked(index);
            OnMonitorChanged.Invoke(index);
        }

        public void SetChangeChecked(int index)
        {
            for (int i = 0; i < checkItems.Count; i++)
            {
                // Items are matched by list position, not by Tag, so they must be created in index
                // order; an index outside the list clears every check.
                checkItems[i].Checked = i == index;
            }
        }

        public void PushItems(ContextMenuStrip ctms)
        {
            for (int i = 0; i < checkItems.Count; i++)
            {
                ctms.Items.Insert(i, checkItems[i]);
            }
        }
    }
}

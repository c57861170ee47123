/*
 * Links the main form's navigation tree and the guide form through one event object that both
 * hold. The main form calls OnFocusedNodeChanged when the tree selection moves. The guide form
 * then lists that node's child modules and reports a double-click back through
 * OnListviewDoubleClick. FormAboutPos shows the product name and the running version.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace Dorvitec.Main
{
    /// <summary>
    /// 主窗体与导航界面之间的事件
    /// </summary>
    public class MyEventObject
    {
        public class ListItemClickEventArgs : EventArgs
        {
            public ListViewItem ListItem { get; set; }
        }

        public class FocusedNodeChangedEventArgs : EventArgs
        {
            public TreeListNode Node { get; set; }
        }

        /// <summary>
        /// 导航界面中的项目被双击
        /// </summary>
        public event EventHandler<ListItemClickEventArgs> ListviewDoubleClick;

        /// <summary>
        /// 导航树的当前节点改变
        /// </summary>
        public event EventHandler<FocusedNodeChangedEventArgs> FocusedNodeChanged;

        public void OnFocusedNodeChanged(TreeListNode node)
        {
            // Raising with no subscriber does nothing.
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs() { Node = node });
        }

        public void OnListviewDoubleClick(ListViewItem item)
        {
            ListviewDoubleClick?.Invoke(this, new ListItemClickEventArgs() { ListItem = item });
        }
    }

    /// <summary>
    /// 导航界面：列出当前节点下在导航中显示的模块，双击打开
    /// </summary>
    public class FormGuideViewer : DevExpress.XtraEditors.XtraForm
    {
        private readonly ListView _ListView = new ListView() { Dock = DockStyle.Fill, View = View.List, MultiSelect = false };
        private readonly MyEventObject _EventObj;

        public FormGuideViewer(MyEventObject eventObj)
        {
            Name = "FormGuideViewer";
            _EventObj = eventObj;
            Controls.Add(_ListView);
            // Subscribed here and removed again on FormClosed.
            _EventObj.FocusedNodeChanged += EventObj_FocusedNodeChanged;
            _ListView.DoubleClick += (s, e) =>
            {
                // MultiSelect is off, so at most one item is selected. A double-click with nothing
                // selected is ignored.
                if (_ListView.SelectedItems.Count > 0)
                    _EventObj.OnListviewDoubleClick(_ListView.SelectedItems[0]);
            };
            // Without this, the shared event object would keep a reference to the closed form and
            // keep calling its handler.
            FormClosed += (s, e) => _EventObj.FocusedNodeChanged -= EventObj_FocusedNodeChanged;
        }

        private void EventObj_FocusedNodeChanged(object sender, MyEventObject.FocusedNodeChangedEventArgs e)
        {
            // The list is cleared first, so a null node leaves it empty.
            _ListView.Items.Clear();
            if (e.Node == null)
                return;
            // Only direct children are listed, not deeper descendants.
            foreach (TreeListNode node in e.Node.Nodes)
            {
                Dorvitec.Generic.CreateObjectInfo info = node.Tag as Dorvitec.Generic.CreateObjectInfo;
                // Children whose Tag is not a CreateObjectInfo are skipped, as are modules with
                // IsShowInGuide off. Each item shows the node's ModuleName column and keeps
                // node.Id in its Tag.
                if (info != null && info.IsShowInGuide)
                    _ListView.Items.Add(new ListViewItem(node.GetDisplayText("ModuleName")) { Tag = node.Id });
            }
        }
    }

    /// <summary>
    /// 关于：产品与版本
    /// </summary>
    public class FormAboutPos : DevExpress.XtraEditors.XtraForm
    {
        public FormAboutPos()
        {
            Name = "FormAboutPos";
            Text = "关于";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 120);
            // Application.ProductVersion is read from the running application, so the label shows
            // the version of the build in use.
            Controls.Add(new Label()
            {
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Text = "渠道POS系统\r\n版本：" + Application.ProductVersion
            });
        }
    }
}

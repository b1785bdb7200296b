/*
 * Drives MainForm in tests the way a user would: it reads the form's private controls by
 * reflection and feeds synthetic mouse and key messages through the current design surface's
 * message filter. Surface and FormNode are looked up from the selected tab on every read, so each
 * call acts on the current designer; the form is shown on construction and disposed with the
 * driver.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesignPanel;
using WinFormDesigner;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinFormDesigner.Tests
{
    /// <summary>
    /// 像用户一样操作主窗体: 菜单, 工具箱, 设计界面上的鼠标和按键
    /// </summary>
    internal sealed class Driver : IDisposable
    {
        public readonly MainForm Form = new MainForm();

        public Driver()
        {
            Form.Show();
        }

        public T Field<T>(string name)
        {
            // A wrong field name makes GetField return null, which makes GetValue throw here.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public TreeView Tree { get { return Field<TreeView>("treeView"); } }
        public TabControl Tabs { get { return Field<TabControl>("formContainer"); } }
        public PropertyGrid Grid { get { return Field<PropertyGrid>("propertyView"); } }
        public ListView ToolList { get { return (ListView)Field<Control>("toolView").Controls[0]; } }
        public DesignSurfaceEx Surface { get { return ((TabPageEx)Tabs.SelectedTab).TheFormDesigner.Surface; } }
        /// <summary>
        /// Assumes the tree's first root holds one child node per tab, in tab order.
        /// </summary>
        public TreeNode FormNode { get { return Tree.Nodes[0].Nodes[Tabs.SelectedIndex]; } }

        /// <summary>
        /// 树的右键菜单项; SetFormName对话框出现后按OK或Cancel
        /// </summary>
        public void Menu(string text, bool ok = true)
        {
            // The menu item opens a modal dialog, so PerformClick does not return until it closes;
            // this timer keeps ticking inside the modal loop, sets the dialog result once the
            // dialog appears, and then stops.
            Timer timer = new Timer();
            timer.Interval = 20;
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.OfType<SetFormName>().FirstOrDefault();
                if (dialog != null)
                {
                    timer.Stop();
                    dialog.DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
                }
            };
            timer.Start();
            Tree.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
            timer.Dispose();
        }

        /// <summary>
        /// 在工具箱中选中类型, 再单击设计界面上的控件; 返回放置的控件
        /// </summary>
        public Control Place(string typeName, Control target, int x, int y)
        {
            ToolList.Items.Cast<ListViewItem>().First(i => i.Text == typeName).Selected = true;
            Click(target, x, y);
            // The control just placed is read back as the surface's primary selection.
            return (Control)Surface.Selections.PrimarySelection;
        }

        public void Click(Control target, int x, int y)
        {
            Send(target, 0x0201, x, y);
            Send(target, 0x0202, x, y);
        }

        private void Send(Control target, int msg, int x, int y)
        {
            // The point is packed with y in the high 16 bits and x in the low 16 bits, so x 20 and
            // y 16 give 0x00100014; only the first message carries a wParam of 1.
            Message m = Message.Create(target.Handle, msg, (IntPtr)(msg == 0x0201 ? 1 : 0), (IntPtr)((y << 16) | x));
            if (!((IMessageFilter)Surface).PreFilterMessage(ref m))
            {
                target.WindowTarget.OnMessage(ref m);
            }
        }

        /// <summary>
        /// 按键经设计界面的消息过滤器送到有焦点的控件
        /// </summary>
        public void Key(Keys key)
        {
            Control target = Surface.DesignContainer;
            // Keys only go through the surface filter, and its return value is ignored.
            Assert.True(target.Focused);
            foreach (int msg in new int[] { 0x0100, 0x0101 })
            {
                Message m = Message.Create(target.Handle, msg, (IntPtr)key, IntPtr.Zero);
                ((IMessageFilter)Surface).PreFilterMessage(ref m);
            }
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}

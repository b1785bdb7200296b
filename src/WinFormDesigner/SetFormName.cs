/*
 * Dialog whose DesignerName property reads and writes the text box's text directly, with no
 * validation or trimming.
 */
using System.Windows.Forms;

namespace WinFormDesigner
{
    /// <summary>
    /// 设置新设计器名称的对话框
    /// </summary>
    public partial class SetFormName : Form
    {
        public SetFormName()
        {
            InitializeComponent();
        }

        public string DesignerName
        {
            get { return textBoxName.Text; }
            set { textBoxName.Text = value; }
        }
    }
}

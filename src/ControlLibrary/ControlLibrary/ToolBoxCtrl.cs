/*
 * Wraps a list view of designer toolbox items. AddItem builds an item from a type and stores it in
 * its row's Tag. SelectedItem reads or sets the list selection through those tags, and
 * GetPreviewImage looks up an item's bitmap by type name.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ControlLibrary
{
    /// <summary>
    /// 工具箱: 列出可放置到设计器中的控件
    /// </summary>
    public partial class ToolBoxCtrl : UserControl
    {
        public ToolBoxCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 当前选中的工具项, 没有选中时为null
        /// </summary>
        public ToolboxItem SelectedItem
        {
            get
            {
                if (listView.SelectedItems.Count > 0)
                {
                    // When several rows are selected, only the first one counts.
                    return listView.SelectedItems[0].Tag as ToolboxItem;
                }
                return null;
            }
            set
            {
                foreach (ListViewItem item in listView.Items)
                {
                    // Rows are matched by reference against the stored Tag, so passing null, or an
                    // item that AddItem did not create, clears every selection.
                    item.Selected = (value != null && item.Tag == value);
                }
            }
        }

        /// <summary>
        /// 添加工具项
        /// </summary>
        public void AddItem(Type type)
        {
            ToolboxItem toolItem = new ToolboxItem(type);
            if (toolItem.Bitmap == null)
            {
                // 没有图标时使用空白图片
                toolItem.Bitmap = new Bitmap(16, 16);
            }
            imageList.Images.Add(toolItem.Bitmap);

            // The image index is Count - 1 right after the Add above, so each row points at the
            // image added for it.
            ListViewItem item = new ListViewItem(toolItem.DisplayName, imageList.Images.Count - 1);
            item.Tag = toolItem;
            listView.Items.Add(item);
        }

        /// <summary>
        /// 取得类型对应的工具项图片, 不在工具箱中时为null
        /// </summary>
        public Image GetPreviewImage(Type type)
        {
            foreach (ListViewItem item in listView.Items)
            {
                ToolboxItem toolItem = item.Tag as ToolboxItem;
                // Comparison is by full type name, so the first row whose item was built for that
                // type wins.
                if (toolItem.TypeName == type.FullName)
                {
                    return toolItem.Bitmap;
                }
            }
            return null;
        }
    }
}

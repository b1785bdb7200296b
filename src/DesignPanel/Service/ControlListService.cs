/*
 * Implements the designer's toolbox service on top of a ToolBoxCtrl assigned through Toolbox. The
 * designer asks it for the selected item when placing a control, tells it when that item has been
 * used, and asks it to set the cursor. Only those members have behaviour. The rest return empty
 * collections, null or false, or do nothing, so the service offers no categories, no item list and
 * no serialization.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using ControlLibrary;

namespace DesignPanel.Service
{
    /// <summary>
    /// 设计器的工具箱服务, 选中项来自工具箱控件
    /// </summary>
    public class ControlListService : IToolboxService
    {
        /// <summary>
        /// Null until assigned; every member that reads it treats null as nothing selected.
        /// </summary>
        private ToolBoxCtrl m_theToolbox = null;
        public ToolBoxCtrl Toolbox
        {
            get { return m_theToolbox; }
            set { m_theToolbox = value; }
        }

        #region 设计器调用的成员
        public ToolboxItem GetSelectedToolboxItem()
        {
            return m_theToolbox != null ? m_theToolbox.SelectedItem : null;
        }

        /// <summary>
        /// The host argument is ignored; all hosts share the one toolbox selection.
        /// </summary>
        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
        {
            return GetSelectedToolboxItem();
        }

        public void SelectedToolboxItemUsed()
        {
            // 放置后取消选中, 下次单击为选择控件
            if (m_theToolbox != null)
            {
                // Setting SelectedItem to null deselects every row of the toolbox list.
                m_theToolbox.SelectedItem = null;
            }
        }

        public bool SetCursor()
        {
            // With an item selected, this shows a crosshair and returns true so the designer keeps
            // that cursor; returning false leaves the cursor to the designer.
            if (GetSelectedToolboxItem() != null)
            {
                Cursor.Current = Cursors.Cross;
                return true;
            }
            return false;
        }
        #endregion

        #region 未使用的成员
        public CategoryNameCollection CategoryNames { get { return new CategoryNameCollection(new string[0]); } }
        public string SelectedCategory { get { return null; } set { } }
        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host) { }
        public void AddCreator(ToolboxItemCreatorCallback creator, string format) { }
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host) { }
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host) { }
        public void AddToolboxItem(ToolboxItem toolboxItem, string category) { }
        public void AddToolboxItem(ToolboxItem toolboxItem) { }
        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host) { return null; }
        public ToolboxItem DeserializeToolboxItem(object serializedObject) { return null; }
        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host) { return GetToolboxItems(); }
        public ToolboxItemCollection GetToolboxItems(string category) { return GetToolboxItems(); }
        public ToolboxItemCollection GetToolboxItems(IDesignerHost host) { return GetToolboxItems(); }
        /// <summary>
        /// Every GetToolboxItems overload ends here and returns an empty collection, whatever
        /// category or host is passed.
        /// </summary>
        public ToolboxItemCollection GetToolboxItems() { return new ToolboxItemCollection(new ToolboxItem[0]); }
        public bool IsSupported(object serializedObject, ICollection filterAttributes) { return false; }
        public bool IsSupported(object serializedObject, IDesignerHost host) { return false; }
        public bool IsToolboxItem(object serializedObject, IDesignerHost host) { return false; }
        public bool IsToolboxItem(object serializedObject) { return false; }
        public void Refresh() { }
        public void RemoveCreator(string format, IDesignerHost host) { }
        public void RemoveCreator(string format) { }
        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category) { }
        public void RemoveToolboxItem(ToolboxItem toolboxItem) { }
        public object SerializeToolboxItem(ToolboxItem toolboxItem) { return null; }
        /// <summary>
        /// The selection cannot be changed through the service; it only follows the ToolBoxCtrl.
        /// </summary>
        public void SetSelectedToolboxItem(ToolboxItem toolboxItem) { }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DesignPanel.Service;

namespace DesignPanel
{
    /// <summary>
    /// 设计界面: 提供工具箱和菜单命令服务, 转发设计器事件
    /// </summary>
    public class DesignSurfaceEx : DesignSurface, IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONUP = 0x0205;

        private readonly ViewContainer m_theContainer = new ViewContainer();

        public event EventHandler OnSelectionChanged;
        public event ComponentEventHandler OnComponentAdded;
        public event ComponentRenameEventHandler OnComponentRename;
        public event ComponentChangedEventHandler OnComponentChanged;
        public event Action<Point> OnContextMenu;

        #region 初始化
        public DesignSurfaceEx()
        {
            ServiceContainer.AddService(typeof(IToolboxService), new ControlListService());
            ServiceContainer.AddService(typeof(IMenuCommandService), new MenuCommandService(this));

            Selections.SelectionChanged += Selections_SelectionChanged;
            IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            changeService.ComponentAdded += ChangeService_ComponentAdded;
            changeService.ComponentRename += ChangeService_ComponentRename;
            changeService.ComponentChanged += ChangeService_ComponentChanged;

            // Mono下设计视图收不到按键和右键菜单, 由消息过滤器转发
            Application.AddMessageFilter(this);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 承载设计视图的容器
        /// </summary>
        public Control DesignContainer
        {
            get { return m_theContainer; }
        }

        public Control RootComponent
        {
            get { return Host.RootComponent as Control; }
        }

        public ISelectionService Selections
        {
            get { return GetService(typeof(ISelectionService)) as ISelectionService; }
        }

        public IDesignerHost Host
        {
            get { return GetService(typeof(IDesignerHost)) as IDesignerHost; }
        }

        public object GetDesignService(Type serviceType)
        {
            return GetService(serviceType);
        }
        #endregion

        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public void CommandInvoke(CommandID id)
        {
            IMenuCommandService menuService = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            menuService.GlobalInvoke(id);
        }

        #region 转发服务事件
        private void Selections_SelectionChanged(object sender, EventArgs e)
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(this, e);
            }
        }

        private void ChangeService_ComponentAdded(object sender, ComponentEventArgs e)
        {
            if (OnComponentAdded != null)
            {
                OnComponentAdded(this, e);
            }
        }

        private void ChangeService_ComponentRename(object sender, ComponentRenameEventArgs e)
        {
            if (OnComponentRename != null)
            {
                OnComponentRename(this, e);
            }
        }

        private void ChangeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            if (OnComponentChanged != null)
            {
                OnComponentChanged(this, e);
            }
        }
        #endregion

        #region 消息过滤
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_KEYDOWN && m.Msg != WM_KEYUP && m.Msg != WM_LBUTTONDOWN && m.Msg != WM_RBUTTONDOWN && m.Msg != WM_RBUTTONUP)
            {
                return false;
            }
            Control target = Control.FromHandle(m.HWnd);
            if (target == null || (target != m_theContainer && !m_theContainer.Contains(target)))
            {
                return false;
            }

            if (m.Msg == WM_KEYDOWN || m.Msg == WM_KEYUP)
            {
                KeyEventArgs e = new KeyEventArgs((Keys)m.WParam.ToInt32() | Control.ModifierKeys);
                m_theContainer.RaiseKeyEvent(m.Msg == WM_KEYDOWN, e);
                return true;
            }
            else if (m.Msg == WM_RBUTTONUP)
            {
                int lParam = m.LParam.ToInt32();
                Point ptTarget = new Point((short)(lParam & 0xFFFF), (short)(lParam >> 16));
                if (OnContextMenu != null)
                {
                    OnContextMenu(m_theContainer.PointToClient(target.PointToScreen(ptTarget)));
                }
            }
            else
            {
                // 单击设计界面时取得焦点, 以接收按键
                m_theContainer.Focus();
            }
            return false;
        }

        /// <summary>
        /// 设计视图的容器, 由消息过滤器引发键盘事件
        /// </summary>
        private class ViewContainer : Panel
        {
            public void RaiseKeyEvent(bool keyDown, KeyEventArgs e)
            {
                if (keyDown)
                {
                    OnKeyDown(e);
                }
                else
                {
                    OnKeyUp(e);
                }
            }
        }
        #endregion
    }
}

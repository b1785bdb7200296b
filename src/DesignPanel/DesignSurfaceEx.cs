/*
 * Extends the designer surface with a toolbox service, a menu command service and the standard
 * layout commands. The layout commands are registered once loading finishes and are handled by one
 * dispatcher that edits control properties through property descriptors. Selection and component
 * change events are re-raised as this class's own events, with the surface as sender. An
 * application-wide message filter turns key messages aimed at the view container into its KeyDown
 * and KeyUp. On a right-button release it raises OnContextMenu, and on other clicks it focuses the
 * container.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Standard Windows message codes for key down, key up and left or right mouse buttons,
        /// which the filter watches.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONUP = 0x0205;

        /// <summary>
        /// Pixels added to or removed from each gap by the space increase and decrease commands.
        /// </summary>
        private const int GridStep = 8;

        /// <summary>
        /// This panel is what DesignContainer hands out; the message filter only acts on messages
        /// for this panel or its descendants.
        /// </summary>
        private readonly ViewContainer m_theContainer = new ViewContainer();

        public event EventHandler OnSelectionChanged;
        public event ComponentEventHandler OnComponentAdded;
        public event ComponentRenameEventHandler OnComponentRename;
        public event ComponentChangedEventHandler OnComponentChanged;
        public event Action<Point> OnContextMenu;

        #region 初始化
        public DesignSurfaceEx()
        {
            // The toolbox service starts with no ToolBoxCtrl attached, so until its Toolbox
            // property is set no item is selected and the cursor is left to the designer.
            ServiceContainer.AddService(typeof(IToolboxService), new ControlListService());
            ServiceContainer.AddService(typeof(IMenuCommandService), new MenuCommandService(this));

            Selections.SelectionChanged += Selections_SelectionChanged;
            // Forwarding these events means property edits made by the layout commands also reach
            // OnComponentChanged subscribers.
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
            // Null when no root is loaded or when the root is not a Control.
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
            // GlobalInvoke runs the command registered under this id, including the ones added by
            // AddLayoutCommands.
            IMenuCommandService menuService = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            menuService.GlobalInvoke(id);
        }

        protected override void OnLoaded(LoadedEventArgs e)
        {
            base.OnLoaded(e);
            // Runs after base loading so that any command the loaded designers already registered
            // is found and kept.
            AddLayoutCommands();
        }

        #region 转发服务事件
        private void Selections_SelectionChanged(object sender, EventArgs e)
        {
            // Each forwarder re-raises the event with the surface, not the service, as sender;
            // with no subscribers the event is dropped.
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

        #region 布局命令 (Mono的设计器未注册)
        private void AddLayoutCommands()
        {
            // Every id in this list is handled by LayoutCommand_Invoked, which dispatches on the
            // CommandID.
            CommandID[] ids = new CommandID[] {
                StandardCommands.AlignLeft, StandardCommands.AlignVerticalCenters, StandardCommands.AlignRight,
                StandardCommands.AlignTop, StandardCommands.AlignHorizontalCenters, StandardCommands.AlignBottom,
                StandardCommands.SizeToControlWidth, StandardCommands.SizeToControlHeight, StandardCommands.SizeToControl,
                StandardCommands.HorizSpaceMakeEqual, StandardCommands.HorizSpaceIncrease,
                StandardCommands.HorizSpaceDecrease, StandardCommands.HorizSpaceConcatenate,
                StandardCommands.VertSpaceMakeEqual, StandardCommands.VertSpaceIncrease,
                StandardCommands.VertSpaceDecrease, StandardCommands.VertSpaceConcatenate,
                StandardCommands.CenterHorizontally, StandardCommands.CenterVertically,
                StandardCommands.BringToFront, StandardCommands.SendToBack,
                StandardCommands.LockControls, StandardCommands.TabOrder };

            IMenuCommandService menuService = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            foreach (CommandID id in ids)
            {
                // Ids that are already registered are skipped, so an existing handler keeps
                // precedence and no duplicate is added.
                if (menuService.FindCommand(id) == null)
                {
                    menuService.AddCommand(new MenuCommand(LayoutCommand_Invoked, id));
                }
            }
        }

        private void LayoutCommand_Invoked(object sender, EventArgs e)
        {
            CommandID id = ((MenuCommand)sender).CommandID;

            // 选中的控件 (按选择顺序, 不含根控件)
            List<Control> controls = new List<Control>();
            // Non-control components and the root are dropped, so layout commands never move or
            // resize the design root.
            foreach (object obj in Selections.GetSelectedComponents())
            {
                Control ctrl = obj as Control;
                if (ctrl != null && ctrl != RootComponent)
                {
                    controls.Add(ctrl);
                }
            }
            Control primary = Selections.PrimarySelection as Control;
            // If the primary selection is the root or not a Control, the first remaining control
            // becomes the reference that the others align or size to.
            if (!controls.Contains(primary) && controls.Count > 0)
            {
                primary = controls[0];
            }

            if (id == StandardCommands.LockControls)
            {
                // The new value is the opposite of the root's current Locked value, and it is
                // applied to every Control in the container, root included, so all end up in the
                // same state.
                bool locked = !(bool)TypeDescriptor.GetProperties(RootComponent)["Locked"].GetValue(RootComponent);
                foreach (IComponent component in Host.Container.Components)
                {
                    if (component is Control)
                    {
                        SetProperty(component, "Locked", locked);
                    }
                }
            }
            else if (id == StandardCommands.TabOrder)
            {
                for (int i = 0; i < controls.Count; i++)
                {
                    // TabIndex follows selection order: the first selected control gets 0, the
                    // next gets 1, and so on.
                    SetProperty(controls[i], "TabIndex", i);
                }
            }
            else if (id == StandardCommands.BringToFront || id == StandardCommands.SendToBack)
            {
                IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                foreach (Control ctrl in controls)
                {
                    if (id == StandardCommands.BringToFront)
                    {
                        ctrl.BringToFront();
                    }
                    else
                    {
                        ctrl.SendToBack();
                    }
                    // Z-order changes do not go through a property descriptor, so the parent's
                    // Controls property is reported as changed by hand, letting change listeners
                    // see it.
                    changeService.OnComponentChanged(ctrl.Parent, TypeDescriptor.GetProperties(ctrl.Parent)["Controls"], null, null);
                }
            }
            else if (id == StandardCommands.CenterHorizontally || id == StandardCommands.CenterVertically)
            {
                CenterInParent(controls, id == StandardCommands.CenterHorizontally);
            }
            else if (controls.Count > 1)
            {
                // The remaining align, size and spacing commands relate controls to each other, so
                // they need at least two.
                AlignSizeOrSpace(id, controls, primary);
            }
        }

        /// <summary>
        /// 对齐, 使大小相同, 调整间距 (至少两个控件)
        /// </summary>
        private void AlignSizeOrSpace(CommandID id, List<Control> controls, Control primary)
        {
            // Each control, the primary included, is set relative to the primary's bounds. For
            // example, AlignVerticalCenters with primary Left 10 and Width 100 puts a 40-wide
            // control at x = 10 + 50 - 20 = 40.
            foreach (Control ctrl in controls)
            {
                if (id == StandardCommands.AlignLeft)
                {
                    SetProperty(ctrl, "Location", new Point(primary.Left, ctrl.Top));
                }
                else if (id == StandardCommands.AlignVerticalCenters)
                {
                    SetProperty(ctrl, "Location", new Point(primary.Left + primary.Width / 2 - ctrl.Width / 2, ctrl.Top));
                }
                else if (id == StandardCommands.AlignRight)
                {
                    SetProperty(ctrl, "Location", new Point(primary.Right - ctrl.Width, ctrl.Top));
                }
                else if (id == StandardCommands.AlignTop)
                {
                    SetProperty(ctrl, "Location", new Point(ctrl.Left, primary.Top));
                }
                else if (id == StandardCommands.AlignHorizontalCenters)
                {
                    SetProperty(ctrl, "Location", new Point(ctrl.Left, primary.Top + primary.Height / 2 - ctrl.Height / 2));
                }
                else if (id == StandardCommands.AlignBottom)
                {
                    SetProperty(ctrl, "Location", new Point(ctrl.Left, primary.Bottom - ctrl.Height));
                }
                else if (id == StandardCommands.SizeToControlWidth)
                {
                    SetProperty(ctrl, "Size", new Size(primary.Width, ctrl.Height));
                }
                else if (id == StandardCommands.SizeToControlHeight)
                {
                    SetProperty(ctrl, "Size", new Size(ctrl.Width, primary.Height));
                }
                else if (id == StandardCommands.SizeToControl)
                {
                    SetProperty(ctrl, "Size", primary.Size);
                }
            }

            bool horizontal = id == StandardCommands.HorizSpaceMakeEqual || id == StandardCommands.HorizSpaceIncrease
                || id == StandardCommands.HorizSpaceDecrease || id == StandardCommands.HorizSpaceConcatenate;
            if (horizontal || id == StandardCommands.VertSpaceMakeEqual || id == StandardCommands.VertSpaceIncrease
                || id == StandardCommands.VertSpaceDecrease || id == StandardCommands.VertSpaceConcatenate)
            {
                // 按从左到右 (从上到下) 排序, 记下原来的间距
                controls.Sort((x, y) => horizontal ? x.Left.CompareTo(y.Left) : x.Top.CompareTo(y.Top));
                // After sorting, gaps[i] is the distance from control i - 1's far edge to control
                // i's near edge; gaps[0] stays 0. space is their sum and is negative when controls
                // overlap.
                int count = controls.Count;
                int[] gaps = new int[count];
                int space = 0;
                for (int i = 1; i < count; i++)
                {
                    gaps[i] = horizontal ? controls[i].Left - controls[i - 1].Right : controls[i].Top - controls[i - 1].Bottom;
                    space += gaps[i];
                }

                // The first control never moves, and each later one is placed at the running edge
                // plus its new gap. Concatenate matches none of the branches below, so its gap is
                // 0 and the controls end up butted together.
                int pos = horizontal ? controls[0].Left : controls[0].Top;
                for (int i = 0; i < count; i++)
                {
                    Control ctrl = controls[i];
                    if (i > 0)
                    {
                        // MakeEqual gives gap i the share space*i/(n-1) - space*(i-1)/(n-1), so
                        // the rounding remainder is spread and the shares add up to space. For
                        // example, space 31 over three controls gives gaps of 15 then 16, which
                        // leaves the last control where it was.
                        if (id == StandardCommands.HorizSpaceMakeEqual || id == StandardCommands.VertSpaceMakeEqual)
                        {
                            // 首尾两个控件不动, 间距平分
                            pos += space * i / (count - 1) - space * (i - 1) / (count - 1);
                        }
                        else if (id == StandardCommands.HorizSpaceIncrease || id == StandardCommands.VertSpaceIncrease)
                        {
                            // Increase widens each existing gap by GridStep, so a gap of 10
                            // becomes 18.
                            pos += gaps[i] + GridStep;
                        }
                        else if (id == StandardCommands.HorizSpaceDecrease || id == StandardCommands.VertSpaceDecrease)
                        {
                            // Decrease narrows each gap by GridStep; the result can be negative,
                            // which makes neighbours overlap.
                            pos += gaps[i] - GridStep;
                        }
                    }
                    SetProperty(ctrl, "Location", horizontal ? new Point(pos, ctrl.Top) : new Point(ctrl.Left, pos));
                    pos += horizontal ? ctrl.Width : ctrl.Height;
                }
            }
        }

        /// <summary>
        /// 将选中控件作为整体移到父控件工作区的中间
        /// </summary>
        private void CenterInParent(List<Control> controls, bool horizontal)
        {
            if (controls.Count == 0)
            {
                return;
            }
            // block is the union of all selected bounds, so the selection moves as one piece and
            // keeps its internal layout.
            Rectangle block = controls[0].Bounds;
            foreach (Control ctrl in controls)
            {
                block = Rectangle.Union(block, ctrl.Bounds);
            }
            // Uses the first control's parent client area, and every control gets the same offset.
            Size client = controls[0].Parent.ClientSize;
            // For example, a client width of 400 with block Left 30 and Width 100 gives dx = (400
            // - 100) / 2 - 30 = 120, so the block's left edge lands at 150.
            int dx = horizontal ? (client.Width - block.Width) / 2 - block.Left : 0;
            int dy = horizontal ? 0 : (client.Height - block.Height) / 2 - block.Top;
            foreach (Control ctrl in controls)
            {
                SetProperty(ctrl, "Location", new Point(ctrl.Left + dx, ctrl.Top + dy));
            }
        }

        /// <summary>
        /// 通过属性描述符修改属性, 以引发组件变化事件
        /// </summary>
        private static void SetProperty(object component, string name, object value)
        {
            TypeDescriptor.GetProperties(component)[name].SetValue(component, value);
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
            // Messages for windows outside the view container, or for handles that are not
            // WinForms controls, are ignored.
            if (target == null || (target != m_theContainer && !m_theContainer.Contains(target)))
            {
                return false;
            }

            if (m.Msg == WM_KEYDOWN || m.Msg == WM_KEYUP)
            {
                // The virtual key code in WParam is combined with the current modifier keys to
                // form the KeyData.
                KeyEventArgs e = new KeyEventArgs((Keys)m.WParam.ToInt32() | Control.ModifierKeys);
                m_theContainer.RaiseKeyEvent(m.Msg == WM_KEYDOWN, e);
                // Returning true consumes the key message, so it reaches only the container's
                // KeyDown or KeyUp and is not dispatched to the window it was sent to.
                return true;
            }
            else if (m.Msg == WM_RBUTTONUP)
            {
                int lParam = m.LParam.ToInt32();
                // LParam packs the client point as two signed 16-bit values, X in the low half and
                // Y in the high half; the short casts keep negative coordinates negative.
                Point ptTarget = new Point((short)(lParam & 0xFFFF), (short)(lParam >> 16));
                if (OnContextMenu != null)
                {
                    // The point is relative to the clicked child window, so it is mapped through
                    // screen coordinates into the container's client area.
                    OnContextMenu(m_theContainer.PointToClient(target.PointToScreen(ptTarget)));
                }
            }
            else
            {
                // 单击设计界面时取得焦点, 以接收按键
                m_theContainer.Focus();
            }
            // Mouse messages are never consumed, so the designer still receives its normal click
            // handling.
            return false;
        }

        /// <summary>
        /// 设计视图的容器, 由消息过滤器引发键盘事件
        /// </summary>
        private class ViewContainer : Panel
        {
            /// <summary>
            /// OnKeyDown and OnKeyUp are protected, so this method is how the filter raises the
            /// container's key events from outside.
            /// </summary>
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

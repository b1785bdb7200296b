/*
 * Hosts a visual designer: a toolbox on the left, one tab per design surface in the middle, and on
 * the right a component tree above a property grid. AddDesigner puts each FormDesigner in a
 * TabPageEx, hooks its surface events to handlers here, and adds a designer node under
 * m_theRootNode that points back to the tab. Surface events then keep the tree and the property
 * grid in step, and tree nodes are found by matching the window handle of each node's TheRefCtrl.
 * Arrow keys nudge the selected controls, Delete destroys them, Ctrl+S writes the root's size to
 * an XML file, and a context menu built on first use sends layout commands to the active surface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ControlLibrary;
using DesignPanel;
using DesignPanel.Service;

namespace WinFormDesigner
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Fixed top of the component tree. Each designer gets one direct child here that carries
        /// TheTabPage, and deeper nodes stand for controls on that designer. AfterSelect and the
        /// delete code rely on this shape: they walk up until the parent is this node to find the
        /// owning tab.
        /// </summary>
        private readonly TreeNodeEx m_theRootNode = new TreeNodeEx("Component", 0, 0);

        /// <summary>
        /// Bound to imageList_tree in the constructor; ModifyControl adds toolbox preview images to
        /// it and uses the returned index as the icon for new tree nodes.
        /// </summary>
        private readonly ImageManager m_theImageMgr = new ImageManager();

        /// <summary>
        /// Stays null until the first right-click on a surface, then one instance is reused for
        /// every designer tab.
        /// </summary>
        private ContextMenu m_theMainContextMenu = null;

        #region 初始化
        /// <summary>
        /// Init adds the root node to the tree before the image manager is bound to imageList_tree,
        /// so the root shows image index 0 from the designer-loaded list.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            Init();

            m_theImageMgr.Init(imageList_tree);

            treeView.ItemHeight = 20;
        }

        /// <summary>
        /// Registers the control types the toolbox offers, in the order listed, then attaches the
        /// root node so later designer nodes have somewhere to go.
        /// </summary>
        private void Init()
        {
            //初始化工具箱
            toolView.AddItem(typeof(Button));
            toolView.AddItem(typeof(Label));
            toolView.AddItem(typeof(LinkLabel));
            toolView.AddItem(typeof(CheckBox));
            toolView.AddItem(typeof(TextBox));
            toolView.AddItem(typeof(RadioButton));
            toolView.AddItem(typeof(ComboBox));
            toolView.AddItem(typeof(PictureBox));
            toolView.AddItem(typeof(ListBox));
            toolView.AddItem(typeof(ListView));
            toolView.AddItem(typeof(Panel));
            toolView.AddItem(typeof(GroupBox));
            toolView.AddItem(typeof(TabControl));
            toolView.AddItem(typeof(ToolStrip));
            toolView.AddItem(typeof(MenuStrip));
            toolView.AddItem(typeof(ContextMenuStrip));
            toolView.AddItem(typeof(Splitter));
            toolView.AddItem(typeof(UILine));
            toolView.AddItem(typeof(NumericUpDown));
            toolView.AddItem(typeof(CheckedListBox));
            toolView.AddItem(typeof(RichTextBox));
            toolView.AddItem(typeof(MonthCalendar));
            toolView.AddItem(typeof(ProgressBar));
            toolView.AddItem(typeof(TreeView));
            toolView.AddItem(typeof(StatusStrip));
            toolView.AddItem(typeof(DataGridView));
            toolView.AddItem(typeof(TrackBar));
            toolView.AddItem(typeof(HScrollBar));
            toolView.AddItem(typeof(VScrollBar));
            toolView.AddItem(typeof(DateTimePicker));
            toolView.AddItem(typeof(WebBrowser));

            treeView.Nodes.Add(m_theRootNode);
        }
        #endregion

        #region 选择TreeView中的节点
        /// <summary>
        /// Mirrors a tree selection onto the design surface. A designer node brings its tab forward
        /// and clears the surface selection; a control node brings its owning tab forward and
        /// selects just that control. Selecting the root does nothing.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if ((treeView.SelectedNode as TreeNodeEx) == null)
            {
                return;
            }

            TreeNodeEx curNode = treeView.SelectedNode as TreeNodeEx;
            if (curNode == m_theRootNode)
            {
                return;
            }

            if (curNode != null)
            {
                // Direct children of the root are designer nodes; any deeper node refers to a
                // control.
                if (curNode.Parent == m_theRootNode)
                {
                    // 激活选中对象的窗口
                    if (curNode.TheTabPage != null)
                    {
                        formContainer.SelectedTab = curNode.TheTabPage;
                    }
                    
                    // The tab is switched first because ActiveDesigner reads
                    // formContainer.SelectedTab, so it returns the designer of the tab just
                    // brought forward.
                    FormDesigner activeDesigner = ActiveDesigner;
                    ArrayList selectedList = new ArrayList();
                    // Passing an empty list clears the surface selection, so no control stays
                    // highlighted when the designer node itself is chosen.
                    activeDesigner.Surface.Selections.SetSelectedComponents(selectedList);
                    selectedList = null;
                }
                else
                {
                    // Walks up to the designer node that owns this control. For Form > Panel >
                    // Button with Button selected, parentNode starts at Panel, moves to the Form
                    // node, whose parent is the root, and stops there.
                    TreeNodeEx parentNode = curNode.Parent as TreeNodeEx;
                    while (parentNode.Parent != m_theRootNode)
                    {
                        parentNode = parentNode.Parent as TreeNodeEx;
                    }

                    if (parentNode.TheTabPage != null)
                    {
                        formContainer.SelectedTab = parentNode.TheTabPage; 
                    }

                    FormDesigner activeDesigner = ActiveDesigner;
                    ArrayList selectedList = new ArrayList();
                    selectedList.Add(curNode.TheRefCtrl);
                    activeDesigner.Surface.Selections.SetSelectedComponents(selectedList);
                    selectedList = null;
                }


            }
        }
        #endregion

        #region New Form/UserControl菜单

        private void newFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddDesigner(FormDesigner.DesignType.Form);
        }

        private void newUserControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddDesigner(FormDesigner.DesignType.UserControl);
        }

        /// <summary>
        /// 添加设计器
        /// </summary>
        private void AddDesigner(FormDesigner.DesignType type)
        {
            // The dialog is pre-filled with the enum name, such as "Form" or "UserControl".
            // Cancelling leaves the tabs and the tree unchanged.
            SetFormName frmSetName = new SetFormName();
            frmSetName.DesignerName = type.ToString();
            if (frmSetName.ShowDialog() == DialogResult.OK)
            {
                // Each tab page holds exactly one FormDesigner, and TheFormDesigner stores a
                // reference to it that ActiveDesigner reads; treeView_DeleteSelected finds the
                // same designer as Controls[0].
                TabPageEx newPage = new TabPageEx();

                FormDesigner designer = new FormDesigner();
                designer.Dock = DockStyle.Fill;
                newPage.Controls.Add(designer);
                newPage.TheFormDesigner = designer;
                newPage.Text = frmSetName.DesignerName;


                // InitSurface has to run before anything below touches designer.Surface, including
                // the toolbox service lookup and the event hooks.
                designer.InitSurface(type);

                formContainer.Controls.Add(newPage);
                // The surface's IToolboxService is taken as a ControlListService and given the
                // shared toolbox control, so every designer tab uses the same toolView.
                ControlListService listService = designer.Surface.GetDesignService(typeof(IToolboxService)) as ControlListService;
                listService.Toolbox = toolView;

                // Changing SelectedTab raises SelectedIndexChanged, which loads the surface
                // selection into the property grid; the next statement then replaces that with the
                // designer object itself.
                formContainer.SelectedTab = newPage;

                // 以选中对象的性能方式在属性编辑器中显示
                propertyView.SelectedObject = designer;

                //注册事件
                designer.Surface.OnSelectionChanged += Surface_OnSelectionChanged;
                designer.Surface.OnContextMenu += Surface_OnContextMenu;
                designer.Surface.OnComponentAdded += Surface_OnComponentAdded;
                designer.Surface.OnComponentRename += Surface_OnComponentRename;
                designer.Surface.OnComponentChanged += Surface_OnComponentChanged;

                // These key handlers sit on the surface's DesignContainer, so arrow keys, Delete
                // and Ctrl+S act only while a design surface has focus. treeView_DeleteSelected
                // removes every handler added here when the tab is closed.
                designer.Surface.DesignContainer.KeyUp += DesignContainer_KeyUp;
                designer.Surface.DesignContainer.KeyDown += DesignContainer_KeyDown;

                designer.Surface.DesignContainer.BackColor = Color.White;

                //添加树节点
                if (type == FormDesigner.DesignType.Form)
                {
                    // Image indexes 1 and 2 match the Form.BMP and UserControl.png keys in
                    // imageList_tree. The tab gets a generic label, while the tree node keeps the
                    // name entered, for example "Form [Login]".
                    newPage.ImageIndex = 1;
                    newPage.Text = "Form";
                    TreeNodeEx newNode = new TreeNodeEx(string.Format("Form [{0}]", frmSetName.DesignerName), 1, 1);
                    // A designer node's TheRefCtrl is the surface root, so handle lookups in
                    // ModifyControl find it as the parent of controls dropped straight onto the
                    // form.
                    newNode.TheRefCtrl = designer.Surface.RootComponent;
                    newNode.TheTabPage = newPage;
                    m_theRootNode.Nodes.Add(newNode);
                }
                else
                {
                    newPage.ImageIndex = 2;
                    newPage.Text = "Control";
                    //注意拖到界面中的名称显示
                    TreeNodeEx newNode = new TreeNodeEx(string.Format("Control [{0}]", frmSetName.DesignerName), 2, 2);
                    newNode.TheRefCtrl = designer.Surface.RootComponent;

                    newNode.TheTabPage = newPage;
                    m_theRootNode.Nodes.Add(newNode);
                }
                m_theRootNode.Expand();

                // Gives the root component its type name as text. Surface_OnComponentChanged does
                // the same for any control whose Text becomes empty.
                if (designer.Surface.RootComponent != null)
                {
                    designer.Surface.RootComponent.Text = designer.Surface.RootComponent.GetType().Name;
                }
            }
        }

        #endregion

        #region 快捷键处理
        /// <summary>
        /// Each arrow key moves every selected control except the surface root by one pixel; for
        /// example, Left on a button at Left 40 moves it to 39. CheckTreeNode then drops nodes of
        /// disposed controls, and the property grid is refreshed so Location shows the new value.
        /// Ctrl+S saves the selected tab, asking for a .vui path only when none is stored yet.
        /// </summary>
        private void DesignContainer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {

                FormDesigner target = ActiveDesigner;
                if (target != null)
                {
                    ArrayList selectedComponents = new ArrayList();
                    selectedComponents.AddRange(target.Surface.Selections.GetSelectedComponents());
                    if (selectedComponents.Count > 0)
                    {
                        foreach (object obj in selectedComponents)
                        {
                            Control ctrl = obj as Control;
                            // The root component is skipped so the designed form or user control
                            // itself never shifts inside its container.
                            if (ctrl != null && ctrl != target.Surface.RootComponent)
                            {
                                ctrl.Top -= 1;
                            }
                        }
                        CheckTreeNode(m_theRootNode);

                    }
                }
                propertyView.Refresh();
            }
            else if (e.KeyCode == Keys.Down)
            {
                FormDesigner target = ActiveDesigner;
                if (target != null)
                {
                    ArrayList selectedComponents = new ArrayList();
                    selectedComponents.AddRange(target.Surface.Selections.GetSelectedComponents());
                    if (selectedComponents.Count > 0)
                    {
                        foreach (object obj in selectedComponents)
                        {
                            Control ctrl = obj as Control;
                            if (ctrl != null && ctrl != target.Surface.RootComponent)
                            {
                                ctrl.Top += 1;
                            }
                        }
                        CheckTreeNode(m_theRootNode);

                    }
                }
                propertyView.Refresh();
            }
            else if (e.KeyCode == Keys.Left)
            {
                FormDesigner target = ActiveDesigner;
                if (target != null)
                {
                    ArrayList selectedComponents = new ArrayList();
                    selectedComponents.AddRange(target.Surface.Selections.GetSelectedComponents());
                    if (selectedComponents.Count > 0)
                    {
                        foreach (object obj in selectedComponents)
                        {
                            Control ctrl = obj as Control;
                            if (ctrl != null && ctrl != target.Surface.RootComponent)
                            {
                                ctrl.Left -= 1;
                            }
                        }
                        CheckTreeNode(m_theRootNode);

                    }
                }
                propertyView.Refresh();
            }
            else if (e.KeyCode == Keys.Right)
            {
                FormDesigner target = ActiveDesigner;
                if (target != null)
                {
                    ArrayList selectedComponents = new ArrayList();
                    selectedComponents.AddRange(target.Surface.Selections.GetSelectedComponents());
                    if (selectedComponents.Count > 0)
                    {
                        foreach (object obj in selectedComponents)
                        {
                            Control ctrl = obj as Control;
                            if (ctrl != null && ctrl != target.Surface.RootComponent)
                            {
                                ctrl.Left += 1;
                            }
                        }
                        CheckTreeNode(m_theRootNode);

                    }
                }
                propertyView.Refresh();
            }
            else if (e.KeyCode == Keys.S && e.Control)
            {
                TabPageEx theCurPage = formContainer.SelectedTab as TabPageEx;

                if (theCurPage != null)
                {
                    // The chosen path is stored on the TabPageEx, so later Ctrl+S presses write to
                    // the same file without asking.
                    if (string.IsNullOrEmpty(theCurPage.TheFilePath))
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.AddExtension = true;
                        sfd.DefaultExt = ".vui";
                        sfd.OverwritePrompt = true;
                        sfd.Title = "选择文件保存位置";
                        sfd.SupportMultiDottedExtensions = true;
                        sfd.ValidateNames = true;
                        sfd.Filter = " GUI 模型(*.vui)|*.vui";

                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            theCurPage.TheFilePath = sfd.FileName;
                        }
                        else
                        {
                            // Cancelling the dialog leaves TheFilePath empty and saves nothing, so
                            // the next Ctrl+S asks again.
                            return;
                        }
                    }
                    SaveUI(theCurPage.TheFormDesigner, theCurPage.TheFilePath);
                }
            }
        }

        /// <summary>
        /// Delete destroys each selected non-root control through the surface's designer host.
        /// CheckTreeNode then removes any tree node whose control reports IsDisposed.
        /// </summary>
        private void DesignContainer_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                FormDesigner target = ActiveDesigner;
                if (target != null)
                {
                    ArrayList selectedComponents = new ArrayList();
                    selectedComponents.AddRange(target.Surface.Selections.GetSelectedComponents());
                    if (selectedComponents.Count > 0)
                    {
                        foreach (object obj in selectedComponents)
                        {
                            Control ctrl = obj as Control;
                            if (ctrl != null && ctrl != target.Surface.RootComponent)
                            {
                                // The root is excluded, so a designer surface can only be removed
                                // from the tree's Delete action, never from this key.
                                target.Surface.Host.DestroyComponent(ctrl);
                            }
                        }
                        CheckTreeNode(m_theRootNode);

                    }
                    propertyView.Refresh();
                }
            }

        }
        #endregion

        #region 监听控件事件

        /// <summary>
        /// After a property change, this makes sure the control's node sits under the node of its
        /// current parent, fills in an empty Text with the type name, and prunes nodes of disposed
        /// controls. For a TabControl it also syncs each live page, so new pages get nodes, and
        /// then reselects the TabControl's node.
        /// </summary>
        private void Surface_OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            Control ctrl = e.Component as Control;
            if (ctrl != null)
            {
                ModifyControl(ctrl);

                //临时处理方案: 如果Text为空，就使用控件类名替代.
                if (!ctrl.IsDisposed && string.IsNullOrEmpty(ctrl.Text))
                {
                    ctrl.Text = ctrl.GetType().Name;
                }
                CheckTreeNode(m_theRootNode);


                // Pages are handled separately because a TabControl change, such as adding a page,
                // raises the change for the TabControl rather than for each page.
                TabControl tc = ctrl as TabControl;
                if (tc != null)
                {
                    //处理TabPage变化
                    foreach (TabPage item in tc.TabPages)
                    {
                        if (item.IsDisposed)
                        {
                            continue;
                        }
                        else
                            ModifyControl(item);
                    }

                    // Selecting the TabControl's node raises AfterSelect, which makes the
                    // TabControl the surface's only selection again.
                    TreeNodeEx treeNode = FindTreeNode(m_theRootNode, tc.Handle);
                    if (treeNode != null)
                    {
                        treeView.SelectedNode = treeNode;
                    }
                }

                CheckTreeNode(m_theRootNode);
            }
        }

        private void Surface_OnComponentRename(object sender, ComponentRenameEventArgs e)
        {
            Control ctrl = e.Component as Control;
            if (ctrl != null)
            {
                ModifyControl(ctrl);
            }
        }

        /// <summary>
        /// New controls get their tree node here; if the parent's node cannot be found yet, nothing
        /// is added until a later change or rename event for the control.
        /// </summary>
        private void Surface_OnComponentAdded(object sender, ComponentEventArgs e)
        {
            Control ctrl = e.Component as Control;
            if (ctrl != null)
            {
                ModifyControl(ctrl);
            }
        }

        /// <summary>
        /// Ensures the tree has a node for ctrl under the node of its parent. The icon is the
        /// toolbox preview image for the control's type, and it stays at index -1 when the toolbox
        /// has none. A missing node is created, expanded into view and selected. An existing node
        /// below a designer node is moved when its parent node refers to a different control; for
        /// example, a button dragged from a panel into a group box moves from the panel's node to
        /// the group box's node.
        /// </summary>
        private void ModifyControl(Control ctrl)
        {
            Type type = ctrl.GetType();
            Image image = toolView.GetPreviewImage(type);
            int index = -1;
            if (image != null)
            {
                index = m_theImageMgr.Add(type, image);
            }

            // Reading Control.Handle creates the window if it does not exist yet, so every handle
            // lookup gets a real handle for controls not yet shown.
            TreeNodeEx node = FindTreeNode(m_theRootNode, ctrl.Handle);
            // The native parent window is used only when ctrl.Parent is null; otherwise the
            // managed parent's handle replaces it.
            TreeNodeEx parentNode = FindTreeNode(m_theRootNode, WinAPI.GetParent(ctrl.Handle));
            if (ctrl.Parent != null)
            {
                parentNode = FindTreeNode(m_theRootNode, ctrl.Parent.Handle);
            }
            // When neither the control's node nor its parent's node is found, the control gets no
            // node at all.
            if (node == null)
            {
                if (parentNode == null)
                {
                }
                else
                {
                    TreeNodeEx newNode = new TreeNodeEx(type.Name, index, index);
                    newNode.TheRefCtrl = ctrl;
                    parentNode.Nodes.Add(newNode);
                    parentNode.Expand();
                    treeView.SelectedNode = newNode;
                }
            }
            else if (node.Parent != m_theRootNode && parentNode != null)
            {
                // Reached only for nodes below a designer node that have a known parent node;
                // designer nodes stay directly under the root.
                TreeNodeEx oldParent = node.Parent as TreeNodeEx;
                //node已经有父节点了
                //不需要重新父化
                if (oldParent.TheRefCtrl == parentNode.TheRefCtrl)
                {
                }
                else
                {
                    // Remove detaches the node together with its subtree, so the nodes of the
                    // control's children move along with it.
                    node.Remove();
                    parentNode.Nodes.Add(node);
                    parentNode.Expand();
                }
                treeView.SelectedNode = node;
            }
        }

        /// <summary>
        /// Depth-first search for the node whose TheRefCtrl is live and has the given window
        /// handle; the first match in tree order is returned. A zero handle or a null root returns
        /// null straight away. Disposed controls are skipped because reading Handle on a disposed
        /// control throws ObjectDisposedException.
        /// </summary>
        private TreeNodeEx FindTreeNode(TreeNodeEx root, IntPtr theHandle)
        {
            if (theHandle == IntPtr.Zero || root == null)
            {
                return null;
            }
            else if (root.TheRefCtrl != null && !root.TheRefCtrl.IsDisposed && root.TheRefCtrl.Handle == theHandle)
            {
                return root;
            }
            else
            {
                foreach (TreeNodeEx node in root.Nodes)
                {
                    if (node.TheRefCtrl != null && !node.TheRefCtrl.IsDisposed && node.TheRefCtrl.Handle == theHandle)
                    {
                        return node;
                    }
                    TreeNodeEx theResultNode = FindTreeNode(node, theHandle);
                    if (theResultNode != null)
                    {
                        return theResultNode;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Builds the shared menu on first use and shows it over the active designer.
        /// ContextMenu.Show treats ptClient as coordinates relative to the designer control, and
        /// nothing is shown when no designer tab is selected.
        /// </summary>
        private void Surface_OnContextMenu(Point ptClient)
        {
            if (m_theMainContextMenu == null)
            {
                BuildContextMenu();
            }
            FormDesigner designer = ActiveDesigner;
            if (designer != null)
            {
                ArrayList selectedComponents = new ArrayList();
                selectedComponents.AddRange(designer.Surface.Selections.GetSelectedComponents());

                if (selectedComponents.Count == 1)
                {
                    //只选中一个控件
                }
                else if (selectedComponents.Count > 1)
                {
                }
                m_theMainContextMenu.Show(designer, ptClient);
            }
        }

        #region 监听属性编辑器的选择事件
        /// <summary>
        /// Copies the surface's selection into the property grid. With exactly one control
        /// selected, it also selects that control's tree node; this raises AfterSelect, which sets
        /// the same single control as the surface selection again.
        /// </summary>
        private void Surface_OnSelectionChanged(object sender, EventArgs e)
        {
            DesignSurfaceEx curSurface = sender as DesignSurfaceEx;
            if (curSurface != null)
            {
                ArrayList selectedList = new ArrayList();
                selectedList.AddRange(curSurface.Selections.GetSelectedComponents());

                propertyView.SelectedObjects = selectedList.ToArray();

                if (selectedList.Count == 1)
                {
                    Control curCtrl = selectedList[0] as Control;
                    if (curCtrl != null)
                    {
                        TreeNodeEx curNode = FindTreeNode(m_theRootNode, curCtrl.Handle);
                        if (curNode != null)
                        {
                            // The parent is expanded first so the node is visible when it becomes
                            // selected.
                            curNode.Parent.Expand();
                            treeView.SelectedNode = curNode;
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region 菜单
        private void deleteSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeView_DeleteSelected();
        }

        /// <summary>
        /// Runs a standard designer command on the active surface and does nothing when no designer
        /// tab is selected.
        /// </summary>
        private void SurfaceCommand(CommandID id)
        {
            FormDesigner designer = ActiveDesigner;
            if (designer != null)
            {
                designer.Surface.CommandInvoke(id);
            }
        }

        /// <summary>
        /// Dispatches on the clicked item's text, so every string here must match BuildContextMenu
        /// exactly, including the access-key markers. Any text without a case falls through to
        /// default and does nothing.
        /// </summary>
        private void HandleSurfaceContextMenu(object sender, EventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu != null)
            {
                switch (menu.Text)
                {
                    case "左对齐(&L)":
                        SurfaceCommand(StandardCommands.AlignLeft);
                        break;
                    case "居中对齐(&C)":
                        SurfaceCommand(StandardCommands.AlignVerticalCenters);
                        break;
                    case "右对齐(&R)":
                        SurfaceCommand(StandardCommands.AlignRight);
                        break;
                    case "顶端对齐(&S)":
                        SurfaceCommand(StandardCommands.AlignTop);
                        break;
                    case "中间对齐(&M)":
                        SurfaceCommand(StandardCommands.AlignHorizontalCenters);
                        break;
                    case "底端对齐(&B)":
                        SurfaceCommand(StandardCommands.AlignBottom);
                        break;
                    case "宽度(&W)":
                        SurfaceCommand(StandardCommands.SizeToControlWidth);
                        break;
                    case "高度(&H)":
                        SurfaceCommand(StandardCommands.SizeToControlHeight);
                        break;
                    case "两者(&B)":
                        SurfaceCommand(StandardCommands.SizeToControl);
                        break;
                    case "相同间隔(&E)":
                        // Same-spacing, increase, decrease and remove appear with identical text
                        // in both spacing submenus, so the parent item's text decides between the
                        // horizontal and the vertical command.
                        if (menu.Parent is MenuItem)
                        {
                            MenuItem parent = menu.Parent as MenuItem;
                            if (parent.Text == "水平间距(&H)")
                            {
                                SurfaceCommand(StandardCommands.HorizSpaceMakeEqual);
                            }
                            else if (parent.Text == "垂直间距(&V)")
                            {
                                SurfaceCommand(StandardCommands.VertSpaceMakeEqual);
                            }
                        }
                        break;
                    case "递增(&I)":
                        if (menu.Parent is MenuItem)
                        {
                            MenuItem parent = menu.Parent as MenuItem;
                            if (parent.Text == "水平间距(&H)")
                            {
                                SurfaceCommand(StandardCommands.HorizSpaceIncrease);
                            }
                            else if (parent.Text == "垂直间距(&V)")
                            {
                                SurfaceCommand(StandardCommands.VertSpaceIncrease);
                            }
                        }
                        break;
                    case "递减(&D)":
                        if (menu.Parent is MenuItem)
                        {
                            MenuItem parent = menu.Parent as MenuItem;
                            if (parent.Text == "水平间距(&H)")
                            {
                                SurfaceCommand(StandardCommands.HorizSpaceDecrease);
                            }
                            else if (parent.Text == "垂直间距(&V)")
                            {
                                SurfaceCommand(StandardCommands.VertSpaceDecrease);
                            }
                        }
                        break;
                    case "移除(&R)":
                        if (menu.Parent is MenuItem)
                        {
                            MenuItem parent = menu.Parent as MenuItem;
                            if (parent.Text == "水平间距(&H)")
                            {
                                SurfaceCommand(StandardCommands.HorizSpaceConcatenate);
                            }
                            else if (parent.Text == "垂直间距(&V)")
                            {
                                SurfaceCommand(StandardCommands.VertSpaceConcatenate);
                            }
                        }
                        break;
                    case "水平对齐(&H)":
                        SurfaceCommand(StandardCommands.CenterHorizontally);
                        break;
                    case "垂直对齐(&V)":
                        SurfaceCommand(StandardCommands.CenterVertically);
                        break;
                    case "置于顶层(&B)":
                        SurfaceCommand(StandardCommands.BringToFront);
                        break;
                    case "置于底层(&S)":
                        SurfaceCommand(StandardCommands.SendToBack);
                        break;
                    case "锁定控件(&L)":
                        SurfaceCommand(StandardCommands.LockControls);
                        break;
                    case "Tab Order(&T)":
                        SurfaceCommand(StandardCommands.TabOrder);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Runs once; later calls return at the guard. Every leaf item routes to
        /// HandleSurfaceContextMenu, which tells the items apart only by their text.
        /// </summary>
        private void BuildContextMenu()
        {
            if (m_theMainContextMenu != null)
            {
                return;
            }
            m_theMainContextMenu = new ContextMenu();

            MenuItem theMenu = new MenuItem("对齐(&A)");
            theMenu.MenuItems.Add("左对齐(&L)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("居中对齐(&C)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("右对齐(&R)", HandleSurfaceContextMenu);
            // Items with the text "-" are separators and get no click handler.
            theMenu.MenuItems.Add("-");
            theMenu.MenuItems.Add("顶端对齐(&S)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("中间对齐(&M)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("底端对齐(&B)", HandleSurfaceContextMenu);
            m_theMainContextMenu.MenuItems.Add(theMenu);

            theMenu = new MenuItem("使大小相同(&M)");
            theMenu.MenuItems.Add("宽度(&W)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("高度(&H)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("两者(&B)", HandleSurfaceContextMenu);
            m_theMainContextMenu.MenuItems.Add(theMenu);

            m_theMainContextMenu.MenuItems.Add("-");

            theMenu = new MenuItem("水平间距(&H)");
            theMenu.MenuItems.Add("相同间隔(&E)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("递增(&I)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("递减(&D)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("移除(&R)", HandleSurfaceContextMenu);
            m_theMainContextMenu.MenuItems.Add(theMenu);

            theMenu = new MenuItem("垂直间距(&V)");
            theMenu.MenuItems.Add("相同间隔(&E)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("递增(&I)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("递减(&D)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("移除(&R)", HandleSurfaceContextMenu);
            m_theMainContextMenu.MenuItems.Add(theMenu);

            m_theMainContextMenu.MenuItems.Add("-");

            theMenu = new MenuItem("在窗体中居中(&C)");
            theMenu.MenuItems.Add("水平对齐(&H)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("垂直对齐(&V)", HandleSurfaceContextMenu);
            m_theMainContextMenu.MenuItems.Add(theMenu);

            theMenu = new MenuItem("顺序(&O)");
            theMenu.MenuItems.Add("置于顶层(&B)", HandleSurfaceContextMenu);
            theMenu.MenuItems.Add("置于底层(&S)", HandleSurfaceContextMenu);
            m_theMainContextMenu.MenuItems.Add(theMenu);

            m_theMainContextMenu.MenuItems.Add("-");

            theMenu = new MenuItem("锁定控件(&L)", HandleSurfaceContextMenu);
            m_theMainContextMenu.MenuItems.Add(theMenu);

            m_theMainContextMenu.MenuItems.Add("-");

            theMenu = new MenuItem("Tab Order(&T)", HandleSurfaceContextMenu);
            m_theMainContextMenu.MenuItems.Add(theMenu);
        }
        #endregion

        //删除
        private void treeView_DeleteSelected()
        {
            // Deleting a designer node detaches every handler AddDesigner attached and removes its
            // tab. Deleting a control node destroys that control through the owning tab's designer
            // host. In both cases the node leaves the tree with its subtree, and selecting the
            // root makes this do nothing.
            TreeNodeEx curNode = treeView.SelectedNode as TreeNodeEx;
            if (curNode == m_theRootNode)
            {
            }
            else if (curNode != null)
            {
                if (curNode.Parent == m_theRootNode)
                {
                    // 激活选中对象的窗口
                    if (curNode.TheTabPage != null && formContainer.Contains(curNode.TheTabPage))
                    {

                        // The designer is taken as the page's first control, which is where
                        // AddDesigner put it.
                        FormDesigner theDesigner = curNode.TheTabPage.Controls[0] as FormDesigner;
                        if (theDesigner != null)
                        {
                            theDesigner.Surface.OnSelectionChanged -= Surface_OnSelectionChanged;
                            theDesigner.Surface.OnContextMenu -= Surface_OnContextMenu;
                            theDesigner.Surface.OnComponentAdded -= Surface_OnComponentAdded;
                            theDesigner.Surface.OnComponentRename -= Surface_OnComponentRename;
                            theDesigner.Surface.OnComponentChanged -= Surface_OnComponentChanged;

                            theDesigner.Surface.DesignContainer.KeyUp -= DesignContainer_KeyUp;
                            theDesigner.Surface.DesignContainer.KeyDown -= DesignContainer_KeyDown;

                        }
                        formContainer.Controls.Remove(curNode.TheTabPage);
                    }
                }
                else
                {
                    if (curNode.TheRefCtrl != null && !curNode.TheRefCtrl.IsDisposed)
                    {
                        TreeNodeEx parentNode = curNode.Parent as TreeNodeEx;
                        // Same walk-up as in treeView_AfterSelect: stops at the designer node
                        // whose TheTabPage owns the control.
                        while (parentNode.Parent != m_theRootNode)
                        {
                            parentNode = parentNode.Parent as TreeNodeEx;
                        }

                        if (parentNode.TheTabPage != null && formContainer.Contains(parentNode.TheTabPage))
                        {

                            FormDesigner theDesigner = parentNode.TheTabPage.Controls[0] as FormDesigner;
                            if (theDesigner != null)
                            {
                                theDesigner.Surface.Host.DestroyComponent(curNode.TheRefCtrl);
                            }
                        }
                    }
                }
                // The node is removed even when its tab or control is already gone, so stale nodes
                // can still be cleared from the tree.
                curNode.Remove();
            }
        }
        //删除
        private void treeView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                treeView_DeleteSelected();
            }
        }

        #region 切换Tab Page
        /// <summary>
        /// Designer of the selected tab, or null when no tab is selected or the selected page is
        /// not a TabPageEx; most callers check for null before using it.
        /// </summary>
        private FormDesigner ActiveDesigner
        {
            get
            {
                TabPageEx curPage = formContainer.SelectedTab as TabPageEx;
                if (curPage != null)
                {
                    FormDesigner designer = curPage.TheFormDesigner;
                    if (designer != null)
                    {
                        return designer;
                    }
                }
                return null;
            }
        }

        private void formContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so the grid stays empty when the newly selected tab has no designer.
            propertyView.SelectedObjects = null;

            FormDesigner designer = ActiveDesigner;
            if (designer != null)
            {
                ArrayList selectedList = new ArrayList();
                selectedList.AddRange(designer.Surface.Selections.GetSelectedComponents());
                propertyView.SelectedObjects = selectedList.ToArray();
            }
        }
        #endregion

        #region 右键菜单处理
        /// <summary>
        /// A right-click selects the node under the pointer before the context menu opens, so
        /// Delete acts on that node; the change also raises AfterSelect, which brings its tab
        /// forward.
        /// </summary>
        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode curNode = treeView.GetNodeAt(e.X, e.Y);
                if (curNode != null)
                {
                    treeView.SelectedNode = curNode;
                }
            }
        }
        #endregion

        #region 窗体显式的第一个事件, 解决TreeView绘制选中背景灰色问题
        private void MainForm_Load(object sender, EventArgs e)
        {
            formContainer.Focus();
        }
        #endregion

        /// <summary>
        /// Recursively removes nodes whose TheRefCtrl reports IsDisposed, together with their
        /// subtrees. Nodes without a TheRefCtrl, such as the root, are only searched. Callers pass
        /// m_theRootNode after moves, deletes and property changes.
        /// </summary>
        private void CheckTreeNode(TreeNodeEx theParentNode)
        {
            if (theParentNode == null)
            {
                return;
            }
            else if (theParentNode.TheRefCtrl != null && theParentNode.TheRefCtrl.IsDisposed)
            {
                theParentNode.Remove();
            }
            else
            {
                foreach (TreeNodeEx node in theParentNode.Nodes)
                {
                    CheckTreeNode(node);
                }
            }
        }

        #region 生成UI界面
        /// <summary>
        /// 保存UI
        /// </summary>
        private void SaveUI(FormDesigner formDesigner, string strPath)
        {
            // Writes an XML document with a single element named after the root component's type;
            // for a root of type Form sized 300 by 200 it produces Form with Width "300" and
            // Height "200". Any failure, including a path that cannot be written, is shown in a
            // message box and does not propagate to the key handler.
            try
            {
                Control root = formDesigner.Surface.RootComponent;

                XmlDocument xmlDoc = new XmlDocument();
                XmlElement curNode = xmlDoc.CreateElement(root.GetType().Name);
                xmlDoc.AppendChild(curNode);
                AppendAttributeAndChild(xmlDoc, curNode, root);

                xmlDoc.Save(strPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the component's Width and Height as attributes on node. Each value is set after
        /// the attribute is appended, which still works because the element holds the attribute
        /// object itself.
        /// </summary>
        private void AppendAttributeAndChild(XmlDocument xmlDoc, XmlElement node, Control theComponent)
        {
            XmlAttribute curAttr = null;

            curAttr = xmlDoc.CreateAttribute("Width");
            node.Attributes.Append(curAttr);
            curAttr.Value = theComponent.Width.ToString();

            curAttr = xmlDoc.CreateAttribute("Height");
            node.Attributes.Append(curAttr);
            curAttr.Value = theComponent.Height.ToString();
        }
        #endregion
    }
}

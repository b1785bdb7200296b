/*
 * Hosts one design surface inside a user control. InitSurface must run before Surface is read,
 * since until then the field is null; it builds the surface, loads a Form or UserControl root,
 * docks the surface view in the surface's DesignContainer, and docks that container to fill this
 * control.
 */
using System.Windows.Forms;

namespace DesignPanel
{
    /// <summary>
    /// 窗体设计器: 承载一个设计界面
    /// </summary>
    public partial class FormDesigner : UserControl
    {
        public enum DesignType
        {
            Form,
            UserControl
        }

        private DesignSurfaceEx m_theSurface = null;
        public DesignSurfaceEx Surface
        {
            get { return m_theSurface; }
        }

        public FormDesigner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 创建设计界面并加载根控件
        /// </summary>
        public void InitSurface(DesignType type)
        {
            m_theSurface = new DesignSurfaceEx();
            // Any DesignType other than Form loads a UserControl root.
            m_theSurface.BeginLoad(type == DesignType.Form ? typeof(Form) : typeof(UserControl));

            Control view = m_theSurface.View as Control;
            view.Dock = DockStyle.Fill;
            m_theSurface.DesignContainer.Controls.Add(view);
            m_theSurface.DesignContainer.Dock = DockStyle.Fill;
            Controls.Add(m_theSurface.DesignContainer);
        }
    }
}

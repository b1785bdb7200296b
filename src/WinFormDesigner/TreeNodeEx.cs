/*
 * Tree node that links back to a control and to a tab page, so a selected node can be traced to
 * its control and tab.
 */
using System.Windows.Forms;

namespace WinFormDesigner
{
    internal class TreeNodeEx : TreeNode
    {
        private Control m_RefCtrl;
        public Control TheRefCtrl
        {
            get { return m_RefCtrl; }
            set { m_RefCtrl = value; }
        }
        private TabPage m_TabPage;
        public TabPage TheTabPage
        {
            get { return m_TabPage; }
            set { m_TabPage = value; }
        }

        public TreeNodeEx ()
            : base()
            {

            }
        /// <summary>
        /// Passes text and image indexes to TreeNode; both references stay null until assigned.
        /// </summary>
        public TreeNodeEx (string text, int imageIndex, int selectedImageIndex)
            : base(text, imageIndex, selectedImageIndex)
        {

        }
    }
}

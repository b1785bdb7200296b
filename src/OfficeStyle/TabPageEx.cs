/*
 * Tab page that also carries a file path and a form designer reference, so each tab can stay tied
 * to the document it shows.
 */
using System.Windows.Forms;

namespace WinFormDesigner
{
    public class TabPageEx : TabPage
    {
        private string m_FilePath;
        public string TheFilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }
        private DesignPanel.FormDesigner m_FormDesigner;
        public DesignPanel.FormDesigner TheFormDesigner
        {
            get { return m_FormDesigner; }
            set { m_FormDesigner = value; }
        }
        /// <summary>
        /// Starts with an empty path and no designer; callers assign both after construction.
        /// </summary>
        public TabPageEx():
            base()
        {
            this.TheFilePath = "";
            this.TheFormDesigner = null;
        }
    }
}

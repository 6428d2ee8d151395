using System;
using System.Windows.Forms;

namespace PxyTester
{
    /// <summary>
    /// 主窗口：放一个铺满的 ui_Main，加载时启动 Proxyer
    /// </summary>
    class frmMain : Form
    {
        public static bool S_IsNoAD = false; //为 true 时不显示广告链接

        readonly Proxyer.MainController m_ProxyerController = new Proxyer.MainController();

        public frmMain()
        {
            var uiMain = new Tester.ui_Main { Dock = DockStyle.Fill };
            this.Text = "PxyTester";
            this.ClientSize = uiMain.Size;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Controls.Add(uiMain);
            this.Load += frmMain_Load;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                m_ProxyerController.Initalize();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "出错", MessageBoxButtons.OK);
            }
        }
    }
}

/*
 * Hosts the proxy test screen. On load it copies the saved settings from MainController into the
 * inputs and subscribes to the controller's message and result events. The start button checks
 * those inputs, writes them back to the config and starts or stops the controller's test. Results
 * can arrive on worker threads, so they are posted to the UI thread before rows are added to the
 * results grid and, for failures, to the failed grid. A one-second timer pulls the summary counts,
 * and the per-area grid is filled only when its tab is shown or refreshed. Right-click menus store
 * the clicked grid and cell in the menu's Tag, and the copy, retry and export handlers read it
 * back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace PxyTester.Tester
{
    internal partial class ui_Main : UserControl
    {
        /// <summary>
        /// One controller per control. It holds the Config and runs the tests, and every handler
        /// below reads or drives it.
        /// </summary>
        public readonly MainController MainController = new MainController();

        public ui_Main()
        {
            InitializeComponent();

            // Double buffering, together with repainting on resize, cuts flicker while the labels
            // and grids update every second.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// When the control is hosted by the Visual Studio designer, the executable is devenv.
        /// Returning there keeps the designer from loading config or subscribing to events.
        /// </summary>
        private void ui_Main_Load(object sender, EventArgs e)
        {
            // 设计器中不初始化
            if (Path.GetFileNameWithoutExtension(Application.ExecutablePath) == "devenv")
            {
                return;
            }

            // Must run before any Config read below, because every input is filled from Config.
            MainController.Initalize();

            // Only the verify URL is trimmed on load. The other text values are shown as stored.
            txt_VerifyUrl.Text = MainController.Config.VerifyUrl.Trim();
            txt_VerifyText.Text = MainController.Config.VerifyText;
            txt_ThreadsCount.Text = MainController.Config.ThreadsCount.ToString();
            txt_ApiUrl.Text = MainController.Config.ApiUrl;
            txt_ApiTimeOutMs.Text = MainController.Config.TimeOut.ToString();
            txt_ApiPickDelay.Text = MainController.Config.ApiPickDelay.ToString();

            // Any protocol value other than HTTP selects index 1, the second combo item.
            if (MainController.Config.Protocol == EProtocol.HTTP)
            {
                cmb_ProtocolType.SelectedIndex = 0;
            }
            else
            {
                cmb_ProtocolType.SelectedIndex = 1;
            }

            // Any verify type other than WhiteIP selects index 1. Changing SelectedIndex here
            // already fires cmb_VerifyType_SelectedIndexChanged.
            if (MainController.Config.VerifyType == EVerifyType.WhiteIP)
            {
                cmb_VerifyType.SelectedIndex = 0;
            }
            else
            {
                cmb_VerifyType.SelectedIndex = 1;
            }

            txt_VerifyUser.Text = MainController.Config.VerifyUser;
            txt_VerifyPass.Text = MainController.Config.VerifyPass;

            // Panel visibility is set again straight from the config, so it matches the stored
            // verify type even if SelectedIndex did not change.
            panel_verifyUserPass.Visible = 
                MainController.Config.VerifyType == EVerifyType.UserPass;

            // Subscribed only after the inputs are filled. Both handlers cope with being called
            // from worker threads.
            MainController.OnShowMessage += MainController_OnShowMessage;
            MainController.OnShowResult += MainController_OnShowResult;

            // When this flag is true, the link label at the bottom of the screen is hidden.
            if (frmMain.S_IsNoAD==true)
            {
                this.linkAd.Visible = false;
            }
        }

        #region 控件事件

        /// <summary>
        /// Index 1 is the account/password item. The panel with the account and password boxes is
        /// shown only for it.
        /// </summary>
        private void cmb_VerifyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.panel_verifyUserPass.Visible = this.cmb_VerifyType.SelectedIndex == 1;
        }

        #endregion

        #region 点按钮

        /// <summary>
        /// 输入框值获取为数字
        /// </summary>
        private bool getint_from_textbox(TextBox txtbox, out int value)
        {
            // Surrounding spaces are trimmed first, so " 20 " parses as 20. On a failed parse,
            // value is 0 and the method returns false.
            string text = txtbox.Text.Trim();
            value = 0;
            if (!int.TryParse(text, out value))
            {
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        private bool save_config()
        {
            // 检查验证网址
            try
            {
                Uri MyUri = new Uri(this.txt_VerifyUrl.Text.Trim());
                if (MyUri.Scheme != "http" && MyUri.Scheme != "https")
                {
                    MessageBox.Show(this, "验证网址不正确", "出现错误", MessageBoxButtons.OK);
                    this.txt_VerifyUrl.Focus();
                    return false;
                }
            }
            catch
            {
                MessageBox.Show(this, "验证网址不正确", "出现错误", MessageBoxButtons.OK);
                this.txt_VerifyUrl.Focus();
                return false;
            }

            // The out call always replaces this starting value. A failed parse leaves 0, which the
            // < 1 check rejects. The designer limits this box to three characters, so the largest
            // count is 999.
            int nThreadsCount = 10;
            if (!getint_from_textbox(this.txt_ThreadsCount, out nThreadsCount) || nThreadsCount < 1)
            {
                MessageBox.Show(this, "线程数量不正确", "出现错误", MessageBoxButtons.OK);
                this.txt_ThreadsCount.Focus();
                return false;
            }

            // The timeout is in milliseconds and must be at least 1. For example, "30000" is 30
            // seconds.
            int nApiTimeOutMs = 30 * 1000;
            if (!getint_from_textbox(this.txt_ApiTimeOutMs, out nApiTimeOutMs) || nApiTimeOutMs < 1)
            {
                MessageBox.Show(this, "超时时间不正确", "出现错误", MessageBoxButtons.OK);
                this.txt_ApiTimeOutMs.Focus();
                return false;
            }

            // The pick interval is in seconds and must be at least 1.
            int nApiPickDelay = 1 ;
            if (!getint_from_textbox(this.txt_ApiPickDelay,out nApiPickDelay) || nApiPickDelay < 1)
            {
                MessageBox.Show(this, "提取间隔不正确", "出现错误", MessageBoxButtons.OK);
                this.txt_ApiPickDelay.Focus();
                return false;
            }

            // An account and password are required only for the account/password verify type.
            // Focus goes to the first empty box.
            if (this.cmb_VerifyType.SelectedIndex == 1)
            {
                if (this.txt_VerifyUser.Text.Trim() == string.Empty || this.txt_VerifyPass.Text.Trim() == string.Empty)
                {
                    MessageBox.Show(this, "请输入账号/密码", "出现错误", MessageBoxButtons.OK);
                    if (this.txt_VerifyUser.Text.Trim() == string.Empty)
                        this.txt_VerifyUser.Focus();
                    else
                        this.txt_VerifyPass.Focus();

                    return false;
                }
            }

            // Config is changed only after every check above passes, so a rejected input leaves
            // both the config and its file untouched.
            MainController.Config.VerifyUrl = this.txt_VerifyUrl.Text.Trim();
            MainController.Config.VerifyText = txt_VerifyText.Text;
            MainController.Config.ThreadsCount = nThreadsCount;
            MainController.Config.ApiUrl = txt_ApiUrl.Text;
            MainController.Config.TimeOut = nApiTimeOutMs;
            MainController.Config.ApiPickDelay = nApiPickDelay;

            // The selected index is cast straight to the enum, so the combo item order must match
            // the enum values. Load maps HTTP and WhiteIP to index 0.
            MainController.Config.Protocol = (EProtocol)cmb_ProtocolType.SelectedIndex;
            MainController.Config.VerifyType = (EVerifyType)cmb_VerifyType.SelectedIndex;
            MainController.Config.VerifyUser = this.txt_VerifyUser.Text.Trim();
            MainController.Config.VerifyPass = txt_VerifyPass.Text.Trim();

            // Persisted before the test starts, so the next load shows the settings of the last
            // run.
            MainController.Config.SaveToFile();

            return true;
        }

        /// <summary>
        /// 开始/停止
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // The running state lives only in the button text: a label containing "开始" means idle.
            // Both labels set below must keep this rule, or the button stops toggling.
            if (this.btnStart.Text.IndexOf("开始") != -1)
            {
                // If validation fails, the button text is left alone, so the control stays idle.
                if (save_config() == false)
                {
                    return;
                }

                // All three grids are cleared before StartTest, so rows from the previous run
                // never mix with new results.
                grid_results.Rows.Clear();
                grid_results_failed.Rows.Clear();
                grid_statistics.Rows.Clear();

                this.btnStart.Text = "点击停止";
                MainController.CallOnShowMessage("----------已开始----------");

                // 开始测试
                MainController.StartTest();

                // The designer sets the interval to 1000 ms, so the summary labels refresh once a
                // second while the test runs.
                timer_Loop.Enabled = true;
            }
            else
            {
                this.btnStart.Text = "点击开始测试";
                MainController.CallOnShowMessage("----------已停止----------");

                // 停止测试
                MainController.StopTest();

                // The timer is stopped first, then its handler is called once by hand, so the
                // labels show the final counts after the stop.
                timer_Loop.Enabled = false;
                timer_Loop_Tick(null, null);
            }
        }

        #endregion

        #region 回调函数

        /// <summary>
        /// Off the UI thread, the method re-posts itself with BeginInvoke and returns. If
        /// BeginInvoke throws, for example because the window handle is gone, the message is
        /// dropped.
        /// </summary>
        private void MainController_OnShowMessage(string message)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<string>(MainController_OnShowMessage), message);
                    return;
                }
            }
            catch
            {
                return;
            }

            // Each line gets a time prefix, for example "[14:05:09]message" followed by CRLF.
            message = "[" + DateTime.Now.ToString("HH:mm:ss") + "]" + message + "\r\n";
            // The designer sets MaxLength to 3276700. When the new line would reach it, the whole
            // log is cleared at once instead of dropping old lines one by one.
            if (txt_Msg.TextLength + message.Length + 2 >= txt_Msg.MaxLength)
            {
                txt_Msg.Clear();
            }

            txt_Msg.AppendText(message);
        }

        /// <summary>
        /// Marshalled the same way as messages. Every result adds one row to the main grid, and
        /// failures also add a row to the failed grid.
        /// </summary>
        private void MainController_OnShowResult(ProxyItemInformation proxyInfo)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<ProxyItemInformation>(MainController_OnShowResult), proxyInfo);
                    return;
                }
            }
            catch
            {
                return;
            }

            // Rows.Add returns the new row's index, so the order column counts results 1, 2, 3 in
            // arrival order. The success and delay cells stay blank for failures.
            DataGridViewRow row = grid_results.Rows[grid_results.Rows.Add()];
            row.Cells["Col_Result_Order"].Value = row.Index + 1;
            row.Cells["Col_Result_Proxy"].Value = string.Format("{0}:{1}", proxyInfo.ProxySvrIP, proxyInfo.ProxySvrPort);
            row.Cells["Col_Result_Area"].Value = proxyInfo.Area;
            row.Cells["Col_Result_Succ"].Value = proxyInfo.Successed ? "成功" : "";
            row.Cells["Col_Result_DelayMs"].Value = proxyInfo.Successed ? proxyInfo.CostMS.ToString() : "";

            if (!proxyInfo.Successed)
            {
                // The failed grid keeps its own numbering. The message column pads the cost to 7
                // characters: CostMS 850 gives "850ms  " then a space and the reason.
                row = grid_results_failed.Rows[grid_results_failed.Rows.Add()];
                row.Cells["Col_Result_Failed_Order"].Value = row.Index + 1;
                row.Cells["Col_Result_Failed_Proxy"].Value = string.Format("{0}:{1}", proxyInfo.ProxySvrIP, proxyInfo.ProxySvrPort);
                row.Cells["Col_Result_Failed_Area"].Value = proxyInfo.Area;
                row.Cells["Col_Result_Failed_Msg"].Value = (proxyInfo.CostMS.ToString() + "ms").PadRight(7) + " " + proxyInfo.FailedReason;
            }
        }

        #endregion

        #region 刷新统计数字

        /// <summary>
        /// All counts come from one GetStatistics call. The success rate arrives already formatted
        /// as a string and is shown as is.
        /// </summary>
        private void timer_Loop_Tick(object sender, EventArgs e)
        {
            int total, succ, failed, untest, repeat;
            string succrate;

            MainController.GetStatistics(out total, out succ, out failed, out untest, out succrate,out repeat);

            this.lab_total.Text = string.Format("累计检测 {0}", total);
            this.lab_succ.Text = string.Format("成功数 {0}", succ);
            this.lab_failed.Text = string.Format("失败数 {0}", failed);
            this.lab_untest.Text = string.Format("待检测数 {0}", untest);
            this.lab_succpercent.Text = "成功率 " + succrate;
            this.lab_repeat.Text = string.Format("重复代理数 {0}", repeat);
        }

        /// <summary>
        /// Existing rows are reused by position and only missing ones are appended, so the order
        /// number is set only on creation. Rows past the list length are not touched. Zero counts
        /// show as blank, and others are left-padded to width 5, so 42 becomes "   42".
        /// </summary>
        private void RefreshStatisticsGrid()
        {
            if (grid_statistics.Visible)
            {
                List<Tuple<string, int, int>> lst = MainController.GetStatisticsByArea();
                for (int i = 0; i < lst.Count; i++)
                {
                    Tuple<string, int, int> tp = lst[i];

                    DataGridViewRow row = null;
                    if (grid_statistics.Rows.Count > i)
                    {
                        row = grid_statistics.Rows[i];
                    }
                    else
                    {
                        row = grid_statistics.Rows[grid_statistics.Rows.Add()];
                        row.Cells["Col_Order"].Value = row.Index + 1;
                    }

                    row.Cells["Col_Area"].Value = tp.Item1;
                    row.Cells["Col_SuccCount"].Value = tp.Item2 == 0 ? "" : tp.Item2.ToString().PadLeft(5, ' ');
                    row.Cells["Col_FailedCount"].Value = tp.Item3 == 0 ? "" : tp.Item3.ToString().PadLeft(5, ' ');
                }
            }
        }

        #endregion

        /// <summary>
        /// Shared by every input box: a click selects all text, so typing replaces the whole value.
        /// </summary>
        private void txt_SelectAll_Click(object sender, EventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// Opens a fixed address through the shell. Any failure to start it is ignored.
        /// </summary>
        private void linkAd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.proxy-vendor.example");
            }
            catch
            {

            }

        }

        #region 复制单元格内容

        private void grid_results_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report -1 for the row or column and are skipped.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            // A null cell value or a clipboard error throws inside the try. The catch then drops
            // it, so nothing is copied and no message is shown.
            try
            {
                Clipboard.SetText(grid_results.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                MessageBox.Show(this, "复制单元格成功", "成功", MessageBoxButtons.OK);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same copy behaviour as grid_results_CellDoubleClick, applied to the failed grid.
        /// </summary>
        private void grid_results_failed_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            try
            {
                Clipboard.SetText(grid_results_failed.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                MessageBox.Show(this, "复制单元格成功", "成功", MessageBoxButtons.OK);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same copy behaviour, applied to the statistics grid.
        /// </summary>
        private void grid_statistics_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            try
            {
                Clipboard.SetText(grid_statistics.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                MessageBox.Show(this, "复制单元格成功", "成功", MessageBoxButtons.OK);
            }
            catch
            {
            }
        }

        #endregion

        #region 菜单

        /// <summary>
        /// Both result grids share contextMenuStrip1. The Tag records which grid, row and column
        /// were clicked, for the copy, retry and export items.
        /// </summary>
        private void grid_results_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1 || e.Button != MouseButtons.Right)
            {
                return;
            }

            this.contextMenuStrip1.Tag = new Tuple<DataGridView, int, int>(grid_results, e.RowIndex, e.ColumnIndex);
            this.contextMenuStrip1.Show(Control.MousePosition);
        }

        private void grid_results_failed_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1 || e.Button != MouseButtons.Right)
            {
                return;
            }

            this.contextMenuStrip1.Tag = new Tuple<DataGridView, int, int>(grid_results_failed, e.RowIndex, e.ColumnIndex);
            this.contextMenuStrip1.Show(Control.MousePosition);
        }

        /// <summary>
        /// Uses plain MouseUp rather than a cell event, so the menu also opens over empty space.
        /// Its items need no cell position.
        /// </summary>
        private void grid_statistics_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.contextMenuStrip2.Show(Control.MousePosition);
            }
        }

        /// <summary>
        /// Reuses the double-click copy handlers. DataGridViewCellEventArgs takes the column first
        /// and the row second, hence Item3 before Item2.
        /// </summary>
        private void 复制VToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tuple<DataGridView, int, int> tp = this.contextMenuStrip1.Tag as Tuple<DataGridView, int, int>;
            if (tp == null)
            {
                return;
            }

            if (tp.Item1 == grid_results)
            {
                grid_results_CellDoubleClick(tp.Item1, new DataGridViewCellEventArgs(tp.Item3, tp.Item2));
            }
            else if (tp.Item1 == grid_results_failed)
            {
                grid_results_failed_CellDoubleClick(tp.Item1, new DataGridViewCellEventArgs(tp.Item3, tp.Item2));
            }
        }

        /// <summary>
        /// Retests one proxy from a result row. The row is marked as testing now, and the result is
        /// written back when TestOne calls back.
        /// </summary>
        private void 重试RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tuple<DataGridView, int, int> tp = this.contextMenuStrip1.Tag as Tuple<DataGridView, int, int>;
            if (tp == null)
            {
                return;
            }


            string myProxyStr = string.Empty;

            if (tp.Item1 == grid_results)
            {
                // Reads the "ip:port" text written by MainController_OnShowResult.
                myProxyStr = grid_results.Rows[tp.Item2].Cells["Col_Result_Proxy"].Value.ToString();
                grid_results.Rows[tp.Item2].Cells["Col_Result_Succ"].Value = "测试中";
                grid_results.Rows[tp.Item2].Cells["Col_Result_DelayMs"].Value = string.Empty;
            }
            else if (tp.Item1 == grid_results_failed)
            {
                myProxyStr = grid_results_failed.Rows[tp.Item2].Cells["Col_Result_Failed_Proxy"].Value.ToString();
                grid_results_failed.Rows[tp.Item2].Cells["Col_Result_Failed_Msg"].Value = "测试中";
            }

            ProxyItemInformation proxyAddress = new ProxyItemInformation(IPAddress.Parse(myProxyStr.Split(':')[0]), int.Parse(myProxyStr.Split(':')[1]));
            DataGridViewRow retryRow = tp.Item1.Rows[tp.Item2];
            // Task.Run keeps TestOne off the UI thread. Its callback may run on any thread, so the
            // cell update is posted back with BeginInvoke.
            System.Threading.Tasks.Task.Run(() =>
                {
                    MainController.TestOne(proxyAddress, (argproxy) =>
                    {

                        Action act = () =>
                            {
                                // The row itself was captured when the menu opened. If a new run
                                // clears the grid before the result arrives, the removed row is out
                                // of the grid, and the new run's rows are left alone.
                                try
                                {
                                    // The main grid gets only its success and delay cells
                                    // rewritten. The failed grid gets its message rewritten in the
                                    // same padded format as MainController_OnShowResult, with "成功"
                                    // in place of a reason.
                                    if (tp.Item1 == grid_results)
                                    {
                                        retryRow.Cells["Col_Result_Succ"].Value = argproxy.Successed ? "成功" : "";
                                        retryRow.Cells["Col_Result_DelayMs"].Value = argproxy.Successed ? argproxy.CostMS.ToString() : "";
                                    }
                                    else if (tp.Item1 == grid_results_failed)
                                    {
                                        if (argproxy.Successed)
                                        {
                                            retryRow.Cells["Col_Result_Failed_Msg"].Value = (argproxy.CostMS.ToString() + "ms").PadRight(7) + " 成功";
                                        }
                                        else
                                        {
                                            retryRow.Cells["Col_Result_Failed_Msg"].Value = (argproxy.CostMS.ToString() + "ms").PadRight(7) + " " + argproxy.FailedReason;
                                        }
                                    }
                                }
                                catch
                                {

                                }
                                return;
                            };
                            this.BeginInvoke(act);
                        
                    });
                    return;
                
                });
        }

        /// <summary>
        /// Exports whichever grid was right-clicked last, one line per row with cells joined by
        /// single spaces, written as UTF-8. A null cell is formatted as empty text.
        /// </summary>
        private void 导出EToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Tuple<DataGridView, int, int> tp = this.contextMenuStrip1.Tag as Tuple<DataGridView, int, int>;
            if (tp == null)
            {
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "*.txt|*.txt";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    foreach (DataGridViewRow row in tp.Item1.Rows)
                    {
                        sb.Append(string.Format("{0}", row.Cells[0].Value));
                        for (int i = 1; i < tp.Item1.Columns.Count; i++)
                        {
                            sb.Append(string.Format(" {0}", row.Cells[i].Value));
                        }
                        sb.Append("\r\n");
                    }

                    File.WriteAllText(sfd.FileName, sb.ToString(), Encoding.UTF8);
                    MessageBox.Show(this, "导出成功", "成功", MessageBoxButtons.OK);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "出错", MessageBoxButtons.OK);
                }
            }
            // Disposed on both the OK and cancel paths, after any write has finished.
            sfd.Dispose();
        }

        /// <summary>
        /// Rebuilds the per-area grid on demand from MainController.GetStatisticsByArea.
        /// </summary>
        private void 刷新RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshStatisticsGrid();
        }

        /// <summary>
        /// Exports the per-area grid. Cells left blank for zero counts are written back as "0", so
        /// every line has four fields.
        /// </summary>
        private void 导出EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "*.txt|*.txt";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    foreach (DataGridViewRow row in grid_statistics.Rows)
                    {
                        sb.Append(string.Format("{0} {1}", row.Cells[0].Value, row.Cells[1].Value));
                        string succtxt = row.Cells[2].Value.ToString();
                        string failedtxt = row.Cells[3].Value.ToString();
                        if (succtxt == string.Empty)
                        {
                            succtxt = "0";
                        }
                        if (failedtxt == string.Empty)
                        {
                            failedtxt = "0";
                        }
                        // Padded counts keep their leading spaces. A row with 42 successes and no
                        // failures becomes "1 area    42 0".
                        sb.Append(" " + succtxt + " " + failedtxt + "\r\n");
                    }

                    File.WriteAllText(sfd.FileName, sb.ToString(), Encoding.UTF8);
                    MessageBox.Show(this, "导出成功", "成功", MessageBoxButtons.OK);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "出错", MessageBoxButtons.OK);
                }
            }
            sfd.Dispose();
        }

        #endregion

        #region Tab页面切换

        /// <summary>
        /// The statistics grid is visible only on its own tab, so it is rebuilt each time that tab
        /// is opened and its figures are current.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (grid_statistics.Visible)
            {
                RefreshStatisticsGrid();
            }
        }

        #endregion

        private void linkAd_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens CustomInfo.LinkUrl through the shell. Any failure to start it is ignored,
                // so it never interrupts the form.
                System.Diagnostics.Process.Start(CustomInfo.LinkUrl);
            }
            catch
            {
            }
        }
    }
}

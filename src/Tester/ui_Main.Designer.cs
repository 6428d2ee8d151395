namespace PxyTester.Tester
{
    partial class ui_Main {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_VerifyUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_VerifyText = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_ApiUrl = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txt_ApiTimeOutMs = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_ApiPickDelay = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel_verifyUserPass = new System.Windows.Forms.Panel();
            this.txt_VerifyPass = new System.Windows.Forms.TextBox();
            this.txt_VerifyUser = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txt_Msg = new System.Windows.Forms.TextBox();
            this.grid_statistics = new System.Windows.Forms.DataGridView();
            this.btnStart = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_ThreadsCount = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.grid_results = new System.Windows.Forms.DataGridView();
            this.Col_Result_Order = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Result_Proxy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Result_Area = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Result_Succ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Result_DelayMs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.grid_results_failed = new System.Windows.Forms.DataGridView();
            this.Col_Result_Failed_Order = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Result_Failed_Proxy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Result_Failed_Area = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Result_Failed_Msg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.cmb_ProtocolType = new System.Windows.Forms.ComboBox();
            this.cmb_VerifyType = new System.Windows.Forms.ComboBox();
            this.lab_total = new System.Windows.Forms.Label();
            this.lab_succ = new System.Windows.Forms.Label();
            this.lab_failed = new System.Windows.Forms.Label();
            this.lab_untest = new System.Windows.Forms.Label();
            this.lab_succpercent = new System.Windows.Forms.Label();
            this.lab_repeat = new System.Windows.Forms.Label();
            this.timer_Loop = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.复制VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重试RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出EToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.刷新RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linkAd = new System.Windows.Forms.LinkLabel();
            this.Col_Order = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Area = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_SuccCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_FailedCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_verifyUserPass.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_statistics)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_results)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_results_failed)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "验证网址";
            // 
            // txt_VerifyUrl
            // 
            this.txt_VerifyUrl.Location = new System.Drawing.Point(79, 14);
            this.txt_VerifyUrl.Name = "txt_VerifyUrl";
            this.txt_VerifyUrl.Size = new System.Drawing.Size(363, 21);
            this.txt_VerifyUrl.TabIndex = 1;
            this.txt_VerifyUrl.Click += new System.EventHandler(this.txt_SelectAll_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(456, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "判断文字";
            // 
            // txt_VerifyText
            // 
            this.txt_VerifyText.Location = new System.Drawing.Point(525, 14);
            this.txt_VerifyText.Name = "txt_VerifyText";
            this.txt_VerifyText.Size = new System.Drawing.Size(86, 21);
            this.txt_VerifyText.TabIndex = 1;
            this.txt_VerifyText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_VerifyText.Click += new System.EventHandler(this.txt_SelectAll_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "代理API";
            // 
            // txt_ApiUrl
            // 
            this.txt_ApiUrl.Location = new System.Drawing.Point(79, 50);
            this.txt_ApiUrl.Name = "txt_ApiUrl";
            this.txt_ApiUrl.Size = new System.Drawing.Size(363, 21);
            this.txt_ApiUrl.TabIndex = 1;
            this.txt_ApiUrl.Click += new System.EventHandler(this.txt_SelectAll_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(447, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 25);
            this.label4.TabIndex = 0;
            this.label4.Text = "超时时间\r\n(毫秒)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_ApiTimeOutMs
            // 
            this.txt_ApiTimeOutMs.Location = new System.Drawing.Point(525, 50);
            this.txt_ApiTimeOutMs.Name = "txt_ApiTimeOutMs";
            this.txt_ApiTimeOutMs.Size = new System.Drawing.Size(86, 21);
            this.txt_ApiTimeOutMs.TabIndex = 1;
            this.txt_ApiTimeOutMs.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_ApiTimeOutMs.Click += new System.EventHandler(this.txt_SelectAll_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(626, 49);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 24);
            this.label5.TabIndex = 0;
            this.label5.Text = "提取间隔\r\n(秒)";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_ApiPickDelay
            // 
            this.txt_ApiPickDelay.Location = new System.Drawing.Point(685, 50);
            this.txt_ApiPickDelay.Name = "txt_ApiPickDelay";
            this.txt_ApiPickDelay.Size = new System.Drawing.Size(86, 21);
            this.txt_ApiPickDelay.TabIndex = 1;
            this.txt_ApiPickDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_ApiPickDelay.Click += new System.EventHandler(this.txt_SelectAll_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(211, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 2;
            this.label6.Text = "验证方式";
            // 
            // panel_verifyUserPass
            // 
            this.panel_verifyUserPass.Controls.Add(this.txt_VerifyPass);
            this.panel_verifyUserPass.Controls.Add(this.txt_VerifyUser);
            this.panel_verifyUserPass.Controls.Add(this.label8);
            this.panel_verifyUserPass.Controls.Add(this.label7);
            this.panel_verifyUserPass.Location = new System.Drawing.Point(395, 81);
            this.panel_verifyUserPass.Name = "panel_verifyUserPass";
            this.panel_verifyUserPass.Size = new System.Drawing.Size(252, 35);
            this.panel_verifyUserPass.TabIndex = 3;
            // 
            // txt_VerifyPass
            // 
            this.txt_VerifyPass.Location = new System.Drawing.Point(167, 6);
            this.txt_VerifyPass.Name = "txt_VerifyPass";
            this.txt_VerifyPass.Size = new System.Drawing.Size(72, 21);
            this.txt_VerifyPass.TabIndex = 2;
            this.txt_VerifyPass.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_VerifyPass.Click += new System.EventHandler(this.txt_SelectAll_Click);
            // 
            // txt_VerifyUser
            // 
            this.txt_VerifyUser.Location = new System.Drawing.Point(49, 6);
            this.txt_VerifyUser.Name = "txt_VerifyUser";
            this.txt_VerifyUser.Size = new System.Drawing.Size(77, 21);
            this.txt_VerifyUser.TabIndex = 2;
            this.txt_VerifyUser.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_VerifyUser.Click += new System.EventHandler(this.txt_SelectAll_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(131, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "密码";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "账号";
            // 
            // txt_Msg
            // 
            this.txt_Msg.Location = new System.Drawing.Point(21, 615);
            this.txt_Msg.MaxLength = 3276700;
            this.txt_Msg.Multiline = true;
            this.txt_Msg.Name = "txt_Msg";
            this.txt_Msg.ReadOnly = true;
            this.txt_Msg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_Msg.Size = new System.Drawing.Size(746, 94);
            this.txt_Msg.TabIndex = 5;
            // 
            // grid_statistics
            // 
            this.grid_statistics.AllowUserToAddRows = false;
            this.grid_statistics.AllowUserToDeleteRows = false;
            this.grid_statistics.AllowUserToResizeRows = false;
            this.grid_statistics.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_statistics.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grid_statistics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_statistics.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Order,
            this.Col_Area,
            this.Col_SuccCount,
            this.Col_FailedCount});
            this.grid_statistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_statistics.Location = new System.Drawing.Point(3, 3);
            this.grid_statistics.MultiSelect = false;
            this.grid_statistics.Name = "grid_statistics";
            this.grid_statistics.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.grid_statistics.RowTemplate.Height = 23;
            this.grid_statistics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_statistics.Size = new System.Drawing.Size(736, 443);
            this.grid_statistics.TabIndex = 6;
            this.grid_statistics.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_statistics_CellDoubleClick);
            this.grid_statistics.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grid_statistics_MouseUp);
            // 
            // btnStart
            // 
            this.btnStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStart.Location = new System.Drawing.Point(685, 84);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(86, 37);
            this.btnStart.TabIndex = 7;
            this.btnStart.Text = "点击开始测试";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(626, 18);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "线程数量";
            // 
            // txt_ThreadsCount
            // 
            this.txt_ThreadsCount.Location = new System.Drawing.Point(685, 14);
            this.txt_ThreadsCount.MaxLength = 3;
            this.txt_ThreadsCount.Name = "txt_ThreadsCount";
            this.txt_ThreadsCount.Size = new System.Drawing.Size(86, 21);
            this.txt_ThreadsCount.TabIndex = 1;
            this.txt_ThreadsCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_ThreadsCount.Click += new System.EventHandler(this.txt_SelectAll_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.ItemSize = new System.Drawing.Size(80, 25);
            this.tabControl1.Location = new System.Drawing.Point(21, 127);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(750, 482);
            this.tabControl1.TabIndex = 8;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.grid_results);
            this.tabPage1.Location = new System.Drawing.Point(4, 29);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(742, 449);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "测试结果";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // grid_results
            // 
            this.grid_results.AllowUserToAddRows = false;
            this.grid_results.AllowUserToDeleteRows = false;
            this.grid_results.AllowUserToResizeRows = false;
            this.grid_results.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_results.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.grid_results.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_results.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Result_Order,
            this.Col_Result_Proxy,
            this.Col_Result_Area,
            this.Col_Result_Succ,
            this.Col_Result_DelayMs});
            this.grid_results.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_results.Location = new System.Drawing.Point(3, 3);
            this.grid_results.MultiSelect = false;
            this.grid_results.Name = "grid_results";
            this.grid_results.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.grid_results.RowTemplate.Height = 23;
            this.grid_results.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_results.Size = new System.Drawing.Size(736, 443);
            this.grid_results.TabIndex = 7;
            this.grid_results.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_results_CellDoubleClick);
            this.grid_results.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_results_CellMouseUp);
            // 
            // Col_Result_Order
            // 
            this.Col_Result_Order.HeaderText = "序号";
            this.Col_Result_Order.Name = "Col_Result_Order";
            this.Col_Result_Order.ReadOnly = true;
            this.Col_Result_Order.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_Result_Order.Width = 80;
            // 
            // Col_Result_Proxy
            // 
            this.Col_Result_Proxy.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Col_Result_Proxy.FillWeight = 50F;
            this.Col_Result_Proxy.HeaderText = "代理地址";
            this.Col_Result_Proxy.Name = "Col_Result_Proxy";
            this.Col_Result_Proxy.ReadOnly = true;
            this.Col_Result_Proxy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_Result_Area
            // 
            this.Col_Result_Area.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Col_Result_Area.FillWeight = 50F;
            this.Col_Result_Area.HeaderText = "所属地区";
            this.Col_Result_Area.Name = "Col_Result_Area";
            this.Col_Result_Area.ReadOnly = true;
            this.Col_Result_Area.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_Result_Succ
            // 
            this.Col_Result_Succ.HeaderText = "成功";
            this.Col_Result_Succ.Name = "Col_Result_Succ";
            this.Col_Result_Succ.ReadOnly = true;
            this.Col_Result_Succ.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_Result_DelayMs
            // 
            this.Col_Result_DelayMs.HeaderText = "延迟(毫秒)";
            this.Col_Result_DelayMs.Name = "Col_Result_DelayMs";
            this.Col_Result_DelayMs.ReadOnly = true;
            this.Col_Result_DelayMs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_Result_DelayMs.Width = 120;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.grid_results_failed);
            this.tabPage3.Location = new System.Drawing.Point(4, 29);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(742, 449);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "失败列表";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // grid_results_failed
            // 
            this.grid_results_failed.AllowUserToAddRows = false;
            this.grid_results_failed.AllowUserToDeleteRows = false;
            this.grid_results_failed.AllowUserToResizeRows = false;
            this.grid_results_failed.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_results_failed.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grid_results_failed.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_results_failed.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Result_Failed_Order,
            this.Col_Result_Failed_Proxy,
            this.Col_Result_Failed_Area,
            this.Col_Result_Failed_Msg});
            this.grid_results_failed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_results_failed.Location = new System.Drawing.Point(3, 3);
            this.grid_results_failed.MultiSelect = false;
            this.grid_results_failed.Name = "grid_results_failed";
            this.grid_results_failed.RowTemplate.Height = 23;
            this.grid_results_failed.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_results_failed.Size = new System.Drawing.Size(736, 443);
            this.grid_results_failed.TabIndex = 9;
            this.grid_results_failed.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_results_failed_CellDoubleClick);
            this.grid_results_failed.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_results_failed_CellMouseUp);
            // 
            // Col_Result_Failed_Order
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Col_Result_Failed_Order.DefaultCellStyle = dataGridViewCellStyle5;
            this.Col_Result_Failed_Order.HeaderText = "序号";
            this.Col_Result_Failed_Order.Name = "Col_Result_Failed_Order";
            this.Col_Result_Failed_Order.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_Result_Failed_Order.Width = 80;
            // 
            // Col_Result_Failed_Proxy
            // 
            this.Col_Result_Failed_Proxy.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Col_Result_Failed_Proxy.DefaultCellStyle = dataGridViewCellStyle8;
            this.Col_Result_Failed_Proxy.FillWeight = 33F;
            this.Col_Result_Failed_Proxy.HeaderText = "代理地址";
            this.Col_Result_Failed_Proxy.Name = "Col_Result_Failed_Proxy";
            this.Col_Result_Failed_Proxy.ReadOnly = true;
            this.Col_Result_Failed_Proxy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_Result_Failed_Area
            // 
            this.Col_Result_Failed_Area.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Col_Result_Failed_Area.DefaultCellStyle = dataGridViewCellStyle7;
            this.Col_Result_Failed_Area.FillWeight = 33F;
            this.Col_Result_Failed_Area.HeaderText = "所属地区";
            this.Col_Result_Failed_Area.Name = "Col_Result_Failed_Area";
            this.Col_Result_Failed_Area.ReadOnly = true;
            this.Col_Result_Failed_Area.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_Result_Failed_Msg
            // 
            this.Col_Result_Failed_Msg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Col_Result_Failed_Msg.DefaultCellStyle = dataGridViewCellStyle1;
            this.Col_Result_Failed_Msg.FillWeight = 34F;
            this.Col_Result_Failed_Msg.HeaderText = "消息";
            this.Col_Result_Failed_Msg.Name = "Col_Result_Failed_Msg";
            this.Col_Result_Failed_Msg.ReadOnly = true;
            this.Col_Result_Failed_Msg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.grid_statistics);
            this.tabPage2.Location = new System.Drawing.Point(4, 29);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(742, 449);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "统计信息";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 92);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 2;
            this.label10.Text = "协议类型";
            // 
            // cmb_ProtocolType
            // 
            this.cmb_ProtocolType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ProtocolType.FormattingEnabled = true;
            this.cmb_ProtocolType.Items.AddRange(new object[] {
            "HTTP代理",
            "SOCKS5代理"});
            this.cmb_ProtocolType.Location = new System.Drawing.Point(79, 88);
            this.cmb_ProtocolType.Name = "cmb_ProtocolType";
            this.cmb_ProtocolType.Size = new System.Drawing.Size(113, 20);
            this.cmb_ProtocolType.TabIndex = 9;
            // 
            // cmb_VerifyType
            // 
            this.cmb_VerifyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_VerifyType.FormattingEnabled = true;
            this.cmb_VerifyType.Items.AddRange(new object[] {
            "IP白名单验证",
            "账号密码验证"});
            this.cmb_VerifyType.Location = new System.Drawing.Point(270, 88);
            this.cmb_VerifyType.Name = "cmb_VerifyType";
            this.cmb_VerifyType.Size = new System.Drawing.Size(110, 20);
            this.cmb_VerifyType.TabIndex = 9;
            this.cmb_VerifyType.SelectedIndexChanged += new System.EventHandler(this.cmb_VerifyType_SelectedIndexChanged);
            // 
            // lab_total
            // 
            this.lab_total.AutoSize = true;
            this.lab_total.Location = new System.Drawing.Point(22, 725);
            this.lab_total.Name = "lab_total";
            this.lab_total.Size = new System.Drawing.Size(53, 12);
            this.lab_total.TabIndex = 10;
            this.lab_total.Text = "累计检测";
            // 
            // lab_succ
            // 
            this.lab_succ.AutoSize = true;
            this.lab_succ.Location = new System.Drawing.Point(107, 725);
            this.lab_succ.Name = "lab_succ";
            this.lab_succ.Size = new System.Drawing.Size(41, 12);
            this.lab_succ.TabIndex = 10;
            this.lab_succ.Text = "成功数";
            // 
            // lab_failed
            // 
            this.lab_failed.AutoSize = true;
            this.lab_failed.Location = new System.Drawing.Point(183, 725);
            this.lab_failed.Name = "lab_failed";
            this.lab_failed.Size = new System.Drawing.Size(41, 12);
            this.lab_failed.TabIndex = 10;
            this.lab_failed.Text = "失败数";
            // 
            // lab_untest
            // 
            this.lab_untest.AutoSize = true;
            this.lab_untest.Location = new System.Drawing.Point(258, 725);
            this.lab_untest.Name = "lab_untest";
            this.lab_untest.Size = new System.Drawing.Size(53, 12);
            this.lab_untest.TabIndex = 10;
            this.lab_untest.Text = "待检测数";
            // 
            // lab_succpercent
            // 
            this.lab_succpercent.AutoSize = true;
            this.lab_succpercent.Location = new System.Drawing.Point(344, 725);
            this.lab_succpercent.Name = "lab_succpercent";
            this.lab_succpercent.Size = new System.Drawing.Size(41, 12);
            this.lab_succpercent.TabIndex = 10;
            this.lab_succpercent.Text = "成功率";
            // 
            // lab_repeat
            // 
            this.lab_repeat.AutoSize = true;
            this.lab_repeat.Location = new System.Drawing.Point(430, 726);
            this.lab_repeat.Name = "lab_repeat";
            this.lab_repeat.Size = new System.Drawing.Size(65, 12);
            this.lab_repeat.TabIndex = 10;
            this.lab_repeat.Text = "重复代理数";
            // 
            // timer_Loop
            // 
            this.timer_Loop.Interval = 1000;
            this.timer_Loop.Tick += new System.EventHandler(this.timer_Loop_Tick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.复制VToolStripMenuItem,
            this.重试RToolStripMenuItem,
            this.导出EToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(117, 70);
            // 
            // 复制VToolStripMenuItem
            // 
            this.复制VToolStripMenuItem.Name = "复制VToolStripMenuItem";
            this.复制VToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.复制VToolStripMenuItem.Text = "复制(&V)";
            this.复制VToolStripMenuItem.Click += new System.EventHandler(this.复制VToolStripMenuItem_Click);
            // 
            // 重试RToolStripMenuItem
            // 
            this.重试RToolStripMenuItem.Name = "重试RToolStripMenuItem";
            this.重试RToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.重试RToolStripMenuItem.Text = "重试(&R)";
            this.重试RToolStripMenuItem.Click += new System.EventHandler(this.重试RToolStripMenuItem_Click);
            // 
            // 导出EToolStripMenuItem1
            // 
            this.导出EToolStripMenuItem1.Name = "导出EToolStripMenuItem1";
            this.导出EToolStripMenuItem1.Size = new System.Drawing.Size(116, 22);
            this.导出EToolStripMenuItem1.Text = "导出(&E)";
            this.导出EToolStripMenuItem1.Click += new System.EventHandler(this.导出EToolStripMenuItem1_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.刷新RToolStripMenuItem,
            this.导出EToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(117, 48);
            // 
            // 刷新RToolStripMenuItem
            // 
            this.刷新RToolStripMenuItem.Name = "刷新RToolStripMenuItem";
            this.刷新RToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.刷新RToolStripMenuItem.Text = "刷新(&R)";
            this.刷新RToolStripMenuItem.Click += new System.EventHandler(this.刷新RToolStripMenuItem_Click);
            // 
            // 导出EToolStripMenuItem
            // 
            this.导出EToolStripMenuItem.Name = "导出EToolStripMenuItem";
            this.导出EToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.导出EToolStripMenuItem.Text = "导出(&E)";
            this.导出EToolStripMenuItem.Click += new System.EventHandler(this.导出EToolStripMenuItem_Click);
            // 
            // linkAd
            // 
            this.linkAd.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkAd.Location = new System.Drawing.Point(534, 725);
            this.linkAd.Name = "linkAd";
            this.linkAd.Size = new System.Drawing.Size(234, 14);
            this.linkAd.TabIndex = 13;
            this.linkAd.TabStop = true;
            this.linkAd.Text = "点击获取免费代理IP/ADSL/PPTP/L2TP/SSTP";
            this.linkAd.Click += new System.EventHandler(this.linkAd_Click);
            // 
            // Col_Order
            // 
            this.Col_Order.HeaderText = "序号";
            this.Col_Order.Name = "Col_Order";
            this.Col_Order.ReadOnly = true;
            this.Col_Order.Width = 80;
            // 
            // Col_Area
            // 
            this.Col_Area.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Col_Area.FillWeight = 50F;
            this.Col_Area.HeaderText = "所属地区";
            this.Col_Area.Name = "Col_Area";
            this.Col_Area.ReadOnly = true;
            // 
            // Col_SuccCount
            // 
            this.Col_SuccCount.HeaderText = "成功数量";
            this.Col_SuccCount.Name = "Col_SuccCount";
            this.Col_SuccCount.ReadOnly = true;
            this.Col_SuccCount.Width = 120;
            // 
            // Col_FailedCount
            // 
            this.Col_FailedCount.HeaderText = "失败数量";
            this.Col_FailedCount.Name = "Col_FailedCount";
            this.Col_FailedCount.ReadOnly = true;
            this.Col_FailedCount.Width = 120;
            // 
            // ui_Main
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.linkAd);
            this.Controls.Add(this.lab_repeat);
            this.Controls.Add(this.lab_succpercent);
            this.Controls.Add(this.lab_untest);
            this.Controls.Add(this.lab_failed);
            this.Controls.Add(this.lab_succ);
            this.Controls.Add(this.lab_total);
            this.Controls.Add(this.cmb_VerifyType);
            this.Controls.Add(this.cmb_ProtocolType);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.txt_Msg);
            this.Controls.Add(this.panel_verifyUserPass);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txt_ThreadsCount);
            this.Controls.Add(this.txt_VerifyText);
            this.Controls.Add(this.txt_ApiPickDelay);
            this.Controls.Add(this.txt_ApiTimeOutMs);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txt_ApiUrl);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txt_VerifyUrl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "ui_Main";
            this.Size = new System.Drawing.Size(800, 750);
            this.Load += new System.EventHandler(this.ui_Main_Load);
            this.panel_verifyUserPass.ResumeLayout(false);
            this.panel_verifyUserPass.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_statistics)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_results)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_results_failed)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_VerifyUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_VerifyText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_ApiUrl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txt_ApiTimeOutMs;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txt_ApiPickDelay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel_verifyUserPass;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txt_VerifyPass;
        private System.Windows.Forms.TextBox txt_VerifyUser;
        private System.Windows.Forms.TextBox txt_Msg;
        private System.Windows.Forms.DataGridView grid_statistics;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_ThreadsCount;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView grid_results;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmb_ProtocolType;
        private System.Windows.Forms.ComboBox cmb_VerifyType;
        private System.Windows.Forms.Label lab_total;
        private System.Windows.Forms.Label lab_succ;
        private System.Windows.Forms.Label lab_failed;
        private System.Windows.Forms.Label lab_untest;
        private System.Windows.Forms.Label lab_succpercent;
        private System.Windows.Forms.Label lab_repeat;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_Order;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_Proxy;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_Area;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_Succ;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_DelayMs;
        private System.Windows.Forms.Timer timer_Loop;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.DataGridView grid_results_failed;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_Failed_Order;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_Failed_Proxy;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_Failed_Area;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Result_Failed_Msg;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 复制VToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 重试RToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出EToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 刷新RToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出EToolStripMenuItem;
        private System.Windows.Forms.LinkLabel linkAd;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Order;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Area;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_SuccCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_FailedCount;

    }
}

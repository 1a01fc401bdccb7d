namespace DalmeRex
{
    partial class MainForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menu_naver = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_import = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_top = new System.Windows.Forms.Panel();
            this.lbl_naver = new System.Windows.Forms.Label();
            this.rb_min = new System.Windows.Forms.RadioButton();
            this.rb_avg = new System.Windows.Forms.RadioButton();
            this.rb_file = new System.Windows.Forms.RadioButton();
            this.cb_first = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.campaignBidListPanel1 = new DalmeRex.ui.CampaignBidListPanel();
            this.listView1 = new DalmeRex.adapter.CampaignBidListView();
            this.logintimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.panel_top.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_naver,
            this.menu_import});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // menu_naver
            // 
            this.menu_naver.Name = "menu_naver";
            this.menu_naver.Text = "네이버 광고주 로그인";
            this.menu_naver.Click += new System.EventHandler(this.menu_naver_Click);
            // 
            // menu_import
            // 
            this.menu_import.Name = "menu_import";
            this.menu_import.Text = "백업데이타 가져오기";
            this.menu_import.Click += new System.EventHandler(this.menu_import_Click);
            // 
            // panel_top
            // 
            this.panel_top.Controls.Add(this.lbl_naver);
            this.panel_top.Controls.Add(this.rb_min);
            this.panel_top.Controls.Add(this.rb_avg);
            this.panel_top.Controls.Add(this.rb_file);
            this.panel_top.Controls.Add(this.cb_first);
            this.panel_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_top.Location = new System.Drawing.Point(0, 24);
            this.panel_top.Name = "panel_top";
            this.panel_top.Size = new System.Drawing.Size(1184, 32);
            this.panel_top.TabIndex = 1;
            // 
            // lbl_naver
            // 
            this.lbl_naver.AutoSize = true;
            this.lbl_naver.Location = new System.Drawing.Point(10, 9);
            this.lbl_naver.Name = "lbl_naver";
            this.lbl_naver.Size = new System.Drawing.Size(120, 12);
            this.lbl_naver.TabIndex = 0;
            this.lbl_naver.Text = "광고주 로그인 전";
            // 
            // rb_min
            // 
            this.rb_min.AutoSize = true;
            this.rb_min.Checked = true;
            this.rb_min.Location = new System.Drawing.Point(300, 7);
            this.rb_min.Name = "rb_min";
            this.rb_min.Size = new System.Drawing.Size(110, 16);
            this.rb_min.TabIndex = 1;
            this.rb_min.TabStop = true;
            this.rb_min.Text = "최소노출입찰가";
            // 
            // rb_avg
            // 
            this.rb_avg.AutoSize = true;
            this.rb_avg.Location = new System.Drawing.Point(420, 7);
            this.rb_avg.Name = "rb_avg";
            this.rb_avg.Size = new System.Drawing.Size(90, 16);
            this.rb_avg.TabIndex = 2;
            this.rb_avg.Text = "중간입찰가";
            // 
            // rb_file
            // 
            this.rb_file.AutoSize = true;
            this.rb_file.Location = new System.Drawing.Point(520, 7);
            this.rb_file.Name = "rb_file";
            this.rb_file.Size = new System.Drawing.Size(100, 16);
            this.rb_file.TabIndex = 3;
            this.rb_file.Text = "설정값 기준";
            // 
            // cb_first
            // 
            this.cb_first.AutoSize = true;
            this.cb_first.Location = new System.Drawing.Point(640, 7);
            this.cb_first.Name = "cb_first";
            this.cb_first.Size = new System.Drawing.Size(130, 16);
            this.cb_first.TabIndex = 4;
            this.cb_first.Text = "1위 입찰가 낮추기";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 56);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1184, 455);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.campaignBidListPanel1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "키워드 입찰";
            // 
            // campaignBidListPanel1
            // 
            this.campaignBidListPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.campaignBidListPanel1.Name = "campaignBidListPanel1";
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listView1.Location = new System.Drawing.Point(0, 511);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1184, 200);
            this.listView1.TabIndex = 3;
            // 
            // logintimer
            // 
            this.logintimer.Interval = 600000;
            this.logintimer.Tick += new System.EventHandler(this.logintimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 711);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel_top);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "달메렉스 입찰도우미";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel_top.ResumeLayout(false);
            this.panel_top.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menu_naver;
        private System.Windows.Forms.ToolStripMenuItem menu_import;
        private System.Windows.Forms.Panel panel_top;
        private System.Windows.Forms.Label lbl_naver;
        private System.Windows.Forms.RadioButton rb_min;
        public System.Windows.Forms.RadioButton rb_avg;
        public System.Windows.Forms.RadioButton rb_file;
        public System.Windows.Forms.CheckBox cb_first;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private DalmeRex.ui.CampaignBidListPanel campaignBidListPanel1;
        public DalmeRex.adapter.CampaignBidListView listView1;
        public System.Windows.Forms.Timer logintimer;
    }
}

namespace DalmeRex
{
    partial class WebLoginForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebLoginForm));
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_idpw = new System.Windows.Forms.Button();
            this.btn_regis = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.label_pw = new System.Windows.Forms.Label();
            this.label_id = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtId = new System.Windows.Forms.TextBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.cb_startup = new System.Windows.Forms.CheckBox();
            this.btn_logo = new System.Windows.Forms.Button();
            this.cb_login = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btn_close
            // 
            this.btn_close.BackColor = System.Drawing.Color.Transparent;
            this.btn_close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_close.BackgroundImage")));
            this.btn_close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_close.FlatAppearance.BorderSize = 0;
            this.btn_close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_close.ForeColor = System.Drawing.Color.Transparent;
            this.btn_close.Location = new System.Drawing.Point(63, 300);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(432, 36);
            this.btn_close.TabIndex = 21;
            this.btn_close.UseVisualStyleBackColor = false;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_idpw
            // 
            this.btn_idpw.BackColor = System.Drawing.Color.Transparent;
            this.btn_idpw.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_idpw.BackgroundImage")));
            this.btn_idpw.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_idpw.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_idpw.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_idpw.ForeColor = System.Drawing.Color.Transparent;
            this.btn_idpw.Location = new System.Drawing.Point(284, 258);
            this.btn_idpw.Name = "btn_idpw";
            this.btn_idpw.Size = new System.Drawing.Size(210, 35);
            this.btn_idpw.TabIndex = 20;
            this.btn_idpw.UseVisualStyleBackColor = false;
            this.btn_idpw.Click += new System.EventHandler(this.btn_idpw_Click);
            // 
            // btn_regis
            // 
            this.btn_regis.BackColor = System.Drawing.Color.Transparent;
            this.btn_regis.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_regis.BackgroundImage")));
            this.btn_regis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_regis.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_regis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_regis.ForeColor = System.Drawing.Color.Transparent;
            this.btn_regis.Location = new System.Drawing.Point(68, 258);
            this.btn_regis.Name = "btn_regis";
            this.btn_regis.Size = new System.Drawing.Size(210, 35);
            this.btn_regis.TabIndex = 19;
            this.btn_regis.UseVisualStyleBackColor = false;
            this.btn_regis.Click += new System.EventHandler(this.btn_regis_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.Color.Transparent;
            this.btnLogin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLogin.BackgroundImage")));
            this.btnLogin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLogin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.ForeColor = System.Drawing.Color.Transparent;
            this.btnLogin.Location = new System.Drawing.Point(372, 156);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(119, 97);
            this.btnLogin.TabIndex = 18;
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // label_pw
            // 
            this.label_pw.AutoSize = true;
            this.label_pw.BackColor = System.Drawing.Color.Transparent;
            this.label_pw.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label_pw.Location = new System.Drawing.Point(73, 224);
            this.label_pw.Name = "label_pw";
            this.label_pw.Size = new System.Drawing.Size(59, 13);
            this.label_pw.TabIndex = 17;
            this.label_pw.Text = "비밀번호";
            // 
            // label_id
            // 
            this.label_id.AutoSize = true;
            this.label_id.BackColor = System.Drawing.Color.Transparent;
            this.label_id.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label_id.Location = new System.Drawing.Point(74, 174);
            this.label_id.Name = "label_id";
            this.label_id.Size = new System.Drawing.Size(46, 13);
            this.label_id.TabIndex = 16;
            this.label_id.Text = "아이디";
            // 
            // txtPwd
            // 
            this.txtPwd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPwd.Location = new System.Drawing.Point(76, 222);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(282, 14);
            this.txtPwd.TabIndex = 15;
            this.txtPwd.Enter += new System.EventHandler(this.txtPwd_Enter);
            this.txtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WebLoginForm_KeyDown);
            // 
            // txtId
            // 
            this.txtId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtId.Location = new System.Drawing.Point(76, 173);
            this.txtId.Margin = new System.Windows.Forms.Padding(30, 10, 10, 10);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(283, 14);
            this.txtId.TabIndex = 14;
            this.txtId.Enter += new System.EventHandler(this.txtId_Enter);
            this.txtId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WebLoginForm_KeyDown);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // cb_startup
            // 
            this.cb_startup.AutoSize = true;
            this.cb_startup.BackColor = System.Drawing.Color.Transparent;
            this.cb_startup.Location = new System.Drawing.Point(65, 352);
            this.cb_startup.Name = "cb_startup";
            this.cb_startup.Size = new System.Drawing.Size(136, 16);
            this.cb_startup.TabIndex = 24;
            this.cb_startup.Text = "시작프로그램에 등록";
            this.cb_startup.UseVisualStyleBackColor = false;
            this.cb_startup.Click += new System.EventHandler(this.cb_startup_Click);
            // 
            // btn_logo
            // 
            this.btn_logo.BackColor = System.Drawing.Color.Transparent;
            this.btn_logo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_logo.BackgroundImage")));
            this.btn_logo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_logo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_logo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_logo.ForeColor = System.Drawing.Color.Transparent;
            this.btn_logo.Location = new System.Drawing.Point(64, 40);
            this.btn_logo.Name = "btn_logo";
            this.btn_logo.Size = new System.Drawing.Size(158, 39);
            this.btn_logo.TabIndex = 26;
            this.btn_logo.UseVisualStyleBackColor = false;
            // 
            // cb_login
            // 
            this.cb_login.AutoSize = true;
            this.cb_login.BackColor = System.Drawing.Color.Transparent;
            this.cb_login.Location = new System.Drawing.Point(410, 352);
            this.cb_login.Name = "cb_login";
            this.cb_login.Size = new System.Drawing.Size(84, 16);
            this.cb_login.TabIndex = 27;
            this.cb_login.Text = "자동로그인";
            this.cb_login.UseVisualStyleBackColor = false;
            this.cb_login.CheckedChanged += new System.EventHandler(this.cb_login_CheckedChanged);
            // 
            // WebLoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(559, 390);
            this.Controls.Add(this.cb_login);
            this.Controls.Add(this.btn_logo);
            this.Controls.Add(this.cb_startup);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_idpw);
            this.Controls.Add(this.btn_regis);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.label_pw);
            this.Controls.Add(this.label_id);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.txtId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WebLoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WebLoginForm";
            this.Load += new System.EventHandler(this.WebLoginForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WebLoginForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }



        #endregion
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Button btn_idpw;
        private System.Windows.Forms.Button btn_regis;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label label_pw;
        private System.Windows.Forms.Label label_id;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.TextBox txtId;
        private System.Windows.Forms.WebBrowser naver;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.CheckBox cb_startup;
        private System.Windows.Forms.Button btn_logo;
        private System.Windows.Forms.CheckBox cb_login;
    }
}

using DalmeRex.common;
using System;
using System.Windows.Forms;

namespace DalmeRex
{
    public partial class MainForm : Form
    {
        public static MainForm Instance;

        public NaverWebBrowser nwb = new NaverWebBrowser();

        bool loginPassed = false;
        bool loginShowing = false;

        public MainForm()
        {
            InitializeComponent();
            Instance = this;
            campaignBidListPanel1.SetMainForm(this);
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            WebLoginForm webLoginForm = new WebLoginForm();
            // 새 버전이면 로그인 창이 업데이트 프로그램을 실행하고 이 창까지 닫는다 (Application.ExitThread)
            if (IsDisposed)
            {
                return;
            }
            webLoginForm.FormSendEvent += WebLoginForm_FormSendEvent;
            loginShowing = true;
            webLoginForm.ShowDialog(this);
            loginShowing = false;

            // 회원 로그인을 통과하지 못하고 닫히면 종료
            if (!loginPassed)
            {
                Close();
            }
            else
            {
                // Mono 는 숨겨서 끝난 모달 로그인 창의 주인 창을 비활성으로 남긴다
                Enabled = true;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 로그인 창의 종료(Application.Exit)는 로그인 창이 닫힌 뒤 위에서 이 창을 닫아 끝낸다
            if (loginShowing && e.CloseReason == CloseReason.ApplicationExitCall)
            {
                e.Cancel = true;
            }
        }

        private void WebLoginForm_FormSendEvent(object obj)
        {
            loginPassed = true;
            menu_naver_Click(this, EventArgs.Empty);
        }

        private void menu_naver_Click(object sender, EventArgs e)
        {
            NaverLoginForm naverLoginForm = new NaverLoginForm();
            naverLoginForm.Owner = this;
            naverLoginForm.Show();
        }

        private void menu_import_Click(object sender, EventArgs e)
        {
            ImportForm importForm = new ImportForm();
            importForm.getData();
            importForm.ShowDialog(this);
        }

        private void logintimer_Tick(object sender, EventArgs e)
        {
            try
            {
                CommonUtil.getKey();
            }
            catch (NotImplementedException)
            {
                // Mono 는 getKey 마지막의 GC.WaitForFullGCComplete 를 구현하지 않았다 (갱신은 끝난 뒤)
            }
        }

        public void NaverSessionUpdate()
        {
            lbl_naver.Text = Session.USER_ID + "(" + Session.CUSTOMERID + ")";
            logintimer.Start();
        }

        public static void errorReport(string str)
        {
            CommonUtil.errorReport(str);
        }
    }
}

using System.Windows.Forms;

namespace DalmeRex
{
    /// <summary>
    /// 광고관리 사이트를 띄워두는 브라우저 창 (토큰 갱신 실패 시 CommonUtil.getKey가 이동)
    /// </summary>
    public class NaverWebBrowser : Form
    {
        public WebBrowser webBrowser1;

        public NaverWebBrowser()
        {
            webBrowser1 = new WebBrowser { Dock = DockStyle.Fill };
            Controls.Add(webBrowser1);
            Text = "네이버 광고관리";
        }
    }
}

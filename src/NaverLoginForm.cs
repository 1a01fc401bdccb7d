/*
 * Hosts an embedded WebView2 browser that opens the Naver search-ad site with autoLogin and reacts
 * to each completed navigation according to its URL. The constructor adds a marquee progress bar,
 * then asynchronously creates a WebView2 environment with its own user data folder, adds the
 * browser control and subscribes the navigation handler. When the my-screen page loads, loginAfter
 * reads the user id, customer id and document cookie through scripts, stores them in Session and
 * NaverCookie, and fetches an auth key and a refundable amount. It then notifies the main form and
 * closes itself. The logout and autoLogin pages get their own scripts, and the autoLogin page
 * clears the stored key and cookie.
 */
using System;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using System.Threading.Tasks;
using DalmeRex.common;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Linq;
using System.IO;

namespace DalmeRex
{
    public class NaverLoginForm : Form
    {
        private WebView2 webView;
        private ProgressBar progressBar;
        /// <summary>
        /// Read in loginAfter: while it is greater than zero, a successful login shows an error
        /// message instead of notifying the main form and closing.
        /// </summary>
        int errorCnt = 0;

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// ShowWindow command value 11, which minimizes a window even when the thread that owns it
        /// is not responding.
        /// </summary>
        const int SW_FORCEMINIMIZE = 11;

        private System.ComponentModel.IContainer components;
        private MainForm mainForm;

        /// <summary>
        /// Receives the refundable amount in loginAfter, where -1 is treated as a failure that
        /// leads to logout.
        /// </summary>
        DataBizMoney dataBizMoney = new DataBizMoney();

        /// <summary>
        /// InitializeUI must run first because InitializeWebView shows progressBar right away.
        /// InitializeWebView is async void, so the constructor returns at its first await and the
        /// rest of the setup continues later on the UI thread.
        /// </summary>
        public NaverLoginForm()
        {
            InitializeUI();
            InitializeWebView();

            this.WindowState = FormWindowState.Maximized;

        }
        private void InitializeUI()
        {
            // Stays hidden until InitializeWebView shows it. Only the navigation handler hides it
            // again, so if initialization returns early the bar stays visible.
            progressBar = new ProgressBar
            {
                Style = ProgressBarStyle.Marquee,
                Dock = DockStyle.Top,
                Height = 5,
                Visible = false
            };
            this.Controls.Add(progressBar);

        }

        /// <summary>
        /// Each stage catches its own failure, reports it and returns, and the outer catch covers
        /// the rest, so no exception leaves this async void method.
        /// </summary>
        private async void InitializeWebView()
        {
            progressBar.Visible = true; // 로딩 바 활성화

            try
            {
                // WebView2 전용 사용자 데이터 폴더 설정
                string userDataFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "NaverWebView"
                );

                // The folder under LocalApplicationData keeps cookies and saved form data between
                // runs, separate from other WebView2 profiles.
                try
                {
                    if (!Directory.Exists(userDataFolder))
                    {
                        Directory.CreateDirectory(userDataFolder);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("⚠️ 데이터 디렉터리 생성 실패");
                    Console.WriteLine("⚠️ 데이터 디렉터리 생성 실패: " + ex.Message);
                    return;
                }

                CoreWebView2Environment env = null;

                // WebView2 초기 설정 (사용자 데이터 폴더 포함)
                try
                {
                    // A null browser folder selects the installed WebView2 runtime. The extra
                    // argument is passed on to the browser process.
                    env = await CoreWebView2Environment.CreateAsync(null, userDataFolder, new CoreWebView2EnvironmentOptions
                    {
                        AdditionalBrowserArguments = "--persist-session-cookies"
                    });

                }
                catch (Exception ex)
                {
                    MessageBox.Show("WebView2 환경 생성 실패 " + ex.Message);

                    return;
                }

                // The control is created only after the environment succeeds, so a failure at that
                // stage leaves the form with the progress bar alone.
                webView = new WebView2
                {
                    Dock = DockStyle.Fill,
                };
                this.Controls.Add(webView);

                // WebView2 초기화
                try
                {
                    // CoreWebView2 exists only after this await completes, so every Settings
                    // access below depends on it.
                    await webView.EnsureCoreWebView2Async(env);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("⚠️ WebView2 초기화 실패");
                    Console.WriteLine("⚠️ WebView2 초기화 실패: " + ex.Message);
                    return;
                }

                if (webView.CoreWebView2 != null)
                {
                    Console.WriteLine("✅ WebView2(Edge 엔진)가 정상적으로 로드되었습니다.");
                }
                else
                {
                    MessageBox.Show("⚠️ WebView2(Edge 엔진) 로드 실패");
                    Console.WriteLine("❌ WebView2(Edge 엔진) 로드 실패!");
                    return;
                }

                //설정 변경
                webView.CoreWebView2.Settings.IsGeneralAutofillEnabled = true;
                // Autofill and password autosave let the browser offer saved credentials on the
                // login page, and scripts must stay enabled for the ExecuteScriptAsync calls in
                // the handler.
                webView.CoreWebView2.Settings.IsPasswordAutosaveEnabled = true;
                webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = true;
                webView.CoreWebView2.Settings.IsScriptEnabled = true;
                webView.CoreWebView2.Settings.AreHostObjectsAllowed = true;

                // 네이버 로그인 페이지 로드
                webView.Source = new Uri("https://searchad.naver.com/?autoLogin=true");
                // Removing the handler before adding it keeps a single subscription, so each
                // navigation runs the handler once; loginAfter repeats this pattern. Navigation
                // completes later through the message loop, so subscribing after Source is set
                // still catches the first page.
                webView.NavigationCompleted -= WebView_NavigationCompleted;
                webView.NavigationCompleted += WebView_NavigationCompleted;

            }
            catch (Exception ex)
            {
                MessageBox.Show($"⚠️ WebView2 초기화 중 예외 발생");
                Console.WriteLine($"⚠️ WebView2 초기화 중 예외 발생: {ex.Message}");

            }
        }

        /// <summary>
        /// True when any process named msedge exists.
        /// </summary>
        private bool IsEdgeRunning()
        {
            return Process.GetProcessesByName("msedge").Any(); // Edge가 실행 중인지 확인
        }

        /// <summary>
        /// Launches msedge.exe with remote debugging on port 9222, then force-minimizes Edge
        /// windows. Errors are shown in a message box that closes after 1000 ms.
        /// </summary>
        private void StartEdge()
        {
            try
            {
                // Edge 실행 (최소화 옵션 포함)
                Process edgeProcess = new Process()
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = "msedge.exe",
                        Arguments = "--remote-debugging-port=9222", // 원격 디버깅 포트 설정
                        WindowStyle = ProcessWindowStyle.Minimized // 처음부터 최소화 상태로 시작
                    }
                };
                edgeProcess.Start();

                // 최소화 강제 적용 (Win32 API 활용)
                Task.Delay(1000).ContinueWith(_ =>
                {
                    foreach (var proc in Process.GetProcessesByName("msedge"))
                    {
                        ShowWindow(proc.MainWindowHandle, SW_FORCEMINIMIZE);
                    }
                });



                AutoClosingMessageBox.Show("Edge 실행 완료", "caption", 1000);
            }
            catch (Exception ex)
            {
                AutoClosingMessageBox.Show($"Edge 실행 중 오류 발생: {ex.Message}", "caption", 1000);
                Console.WriteLine($"Edge 실행 중 오류 발생: {ex.Message}");
            }
        }

        /// <summary>
        /// Starts Edge only when no msedge process is found, otherwise it just logs.
        /// </summary>
        private void EnsureEdgeIsRunning()
        {
            if (!IsEdgeRunning())
            {
                StartEdge();
            }
            else
            {
                Console.WriteLine("Edge가 이미 실행 중입니다.");
            }
        }

        /// <summary>
        /// Runs after every navigation, including reloads and redirects caused by the scripts
        /// below. It waits 1000 ms, hides the progress bar, then chooses the first branch whose URL
        /// fragment appears in the current address.
        /// </summary>
        private async void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            Console.WriteLine(webView.Source.AbsoluteUri);
            AutoClosingMessageBox.Show("페이지 이동중입니다.", "caption", 1000);

            await Task.Delay(1000);
            progressBar.Visible = false;

            // The my-screen address is where the site lands after a successful login, so this is
            // where session data is collected.
            if (webView.Source.AbsoluteUri.Contains("searchad.naver.com/my-screen"))
            {
                loginAfter();
            }
            else if (webView.Source.AbsoluteUri.Contains("searchad.naver.com/logout"))
            {
                AutoClosingMessageBox.Show("로그아웃 중입니다.", "caption", 1000);

                try
                {
                    // Clicks the first element with class mat-gray if one exists; if there is
                    // none, nothing happens.
                    await webView.ExecuteScriptAsync(@"
                (function() {
                    let button = document.querySelector('.mat-gray');
                    if (button) {
                        button.click();
                    }
                })();
            ");
                }
                catch (Exception ex)
                {
                    AutoClosingMessageBox.Show($"JavaScript 실행 중 오류 발생: {ex.Message}", "caption", 1000);
                    Console.WriteLine("JavaScript 실행 중 오류 발생: " + ex.Message);
                }
            }
            else if (webView.Source.AbsoluteUri.Contains("searchad.naver.com/?autoLogin"))
            {
                // Polls every 500 ms for the login button. On the fifth miss (retryCount 5, about
                // 2500 ms after injection) it reloads the page, which fires NavigationCompleted
                // again and injects the script anew, so polling repeats until the button appears.
                // Finding the button only logs to the browser console.
                string script = @"
                        (function() {
                            let retryCount = 0;
                            let checkInterval = setInterval(function() {
                                let button = document.querySelector('.naver_login_btn');

                                //alert(retryCount);
                                
                                if (button) {
                                    clearInterval(checkInterval);
                                    console.log(""버튼 찾음!"");
                                } else {
                                    retryCount++;
                                    if (retryCount > 4) { // 5초 후에도 못 찾으면 새로고침
                                        clearInterval(checkInterval);
                                        window.location.reload();
                                    }
                                }
                            }, 500);
                        })();
                    ";

                try
                {
                    await webView.ExecuteScriptAsync(script);
                }
                catch (Exception ex)
                {
                    AutoClosingMessageBox.Show($"JavaScript 실행 중 오류 발생: {ex.Message}", "caption", 1000);
                    Console.WriteLine("JavaScript 실행 중 오류 발생: " + ex.Message);
                }

                // Each load of the autoLogin page clears the stored auth key and cookie, so values
                // from an earlier login are not kept.
                Session.KEYWORD_NAVER_AUTH_KEY = "";
                NaverCookie.SetCookieContainer("");
                NaverCookie.cookie = "";
            }
            else if (webView.Source.AbsoluteUri.Contains("searchad.naver.com/membership"))
            {

            }
        }

        /// <summary>
        /// Called without await from the navigation handler, so its failures do not reach that
        /// handler. The three scripts run in sequence on the current page, and each result arrives
        /// JSON-encoded, so strings come back wrapped in quotes.
        /// </summary>
        private async void loginAfter()
        {
            // ✅ JavaScript 실행으로 텍스트 값 가져오기 (userId 구하기)
            string result = await webView.ExecuteScriptAsync(@"
                        (function() {
                            let id_txt = document.querySelector('.board_tit a');
                            if (id_txt) {
                                let uid = id_txt.textContent.trim(); // 텍스트 내용을 가져옴
                                let match = uid.replace(/\(\d+\)/, '').trim(); // 괄호 안 숫자 부분 제거
                                return match; // match 값을 반환
                            } else {
                                return ''; // 만약 요소를 찾을 수 없으면 빈 문자열 반환
                            }
                        })();
                    ");

            // ✅ JavaScript 실행으로 텍스트 값 가져오기 (customerId 구하기)
            string idresult = await webView.ExecuteScriptAsync(@"
                        (function() {
                            let id_txt = document.querySelector('.board_tit a');
                            if (id_txt) {
                                let match = id_txt.textContent.match(/\((\d+)\)/); // 괄호 안 숫자 추출
                                return match ? match[1] : ''; // 숫자 부분만 반환 (없으면 빈 문자열)
                            } else {
                                return ''; // 요소를 찾을 수 없으면 빈 문자열 반환
                            }
                        })();
                    ");

            //키워드 광고 쿠키
            string cookie = await webView.ExecuteScriptAsync(@"
                                (function() {
                                    let cookie = document.cookie; // document.cookie로 쿠키 정보 가져오기
                                    return cookie; // 쿠키 반환
                                })();
                            ");
            // An empty document.cookie comes back as the two-character JSON string "" rather than
            // an empty string, which the second test catches.
            if (string.IsNullOrWhiteSpace(cookie) || cookie == "\"\"")
            {
                Console.WriteLine("❌ 쿠키 값이 비어 있습니다.");
                MessageBox.Show("쿠키를 가져오는 데 실패했습니다. 다시 로그인해 주세요.");
                return; // 비어 있으면 진행 중단
            }


            try
            {
                // Trim('"') removes the JSON quotes, and the same text goes into both the
                // container and the raw field. If storing it throws, the form closes without
                // setting Session.
                NaverCookie.SetCookieContainer(cookie.Trim('"'));
                NaverCookie.cookie = cookie.Trim('"');

                Console.WriteLine("✅ 쿠키 저장 성공");
            }
            catch (Exception ex)
            {
                Console.WriteLine("❌ 쿠키 저장 실패: " + ex.Message);
                MessageBox.Show("쿠키 저장에 실패했습니다: " + ex.Message);
                this.Close();
                return;
            }

            // Example: link text "myid (1234567)" makes the first script return "myid" and the
            // second "1234567"; trimming the quotes stores myid and 1234567.
            Session.USER_ID = result.Trim('"'); // 따옴표 제거하여 저장
            Session.CUSTOMERID = idresult.Trim('"'); // 따옴표 제거하여 저장
            Session.LOGIN_FLAG = true;

            // If the key is empty, the method stops after the message below, but the cookie, ids
            // and LOGIN_FLAG set above stay in place.
            Session.KEYWORD_NAVER_AUTH_KEY = await CommonData.Instance.GetNavberKey();
            AutoClosingMessageBox.Show("로그인중입니다. 잠시만 기다려 주세요.", "caption", 1000);

            if (Session.KEYWORD_NAVER_AUTH_KEY == "")
            {
                MessageBox.Show("네이버 키워드 광고 인증키를 가져오는 데 실패했습니다. 다시 로그인해 주세요.");
                return;
            }


            await Task.Delay(500);

            dataBizMoney.RefundableAmt = await CommonData.Instance.getNonRefundableAmt();

            // On -1 the key is cleared and the browser goes to the logout page, where the
            // handler's logout branch runs. The handler is re-subscribed with the same
            // remove-then-add pattern.
            if (dataBizMoney.RefundableAmt == -1)
            {
                Session.KEYWORD_NAVER_AUTH_KEY = "";

                webView.Source = new Uri("https://searchad.naver.com/logout");
                webView.NavigationCompleted -= WebView_NavigationCompleted;
                webView.NavigationCompleted += WebView_NavigationCompleted;

                return;
            }


            // While errorCnt is nonzero, the form stays open and only shows this message.
            if (errorCnt > 0)
            {
                MessageBox.Show("프로그램이 문제가 발생했습니다. 종료 한 후 재로그인을 해주세요");
            }
            else if (dataBizMoney.RefundableAmt == -1)
            {
                webView.NavigationCompleted -= WebView_NavigationCompleted;
                webView.NavigationCompleted += WebView_NavigationCompleted;

                errorCnt = errorCnt + 1;
                this.webView.CoreWebView2.Reload();

            }
            else
            {

                // The owner is replaced by the open form named "MainForm", and NaverSessionUpdate
                // is called only if that form casts to MainForm. In every case the form closes
                // 3000 ms later.
                if (this.Owner is Form)
                {
                    this.Owner = Application.OpenForms["MainForm"];
                    var pf = this.Owner as MainForm;
                    if (pf != null)
                    {
                        pf.NaverSessionUpdate();
                    }
                    else
                    {
                        MessageBox.Show("33333");
                    }
                }
                else
                {
                    MessageBox.Show("sdsssssss");
                }
                await Task.Delay(3000);
                Close();
            }
        }

        /// <summary>
        /// Maximizes the window when the form loads, as the constructor also does.
        /// </summary>
        private void NaverLoginForm_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Sets a 984 by 637 client area, the form name and the window title while layout is
        /// suspended.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(984, 637);
            this.Name = "NaverLoginForm";
            this.Text = "네이버 광고주 로그인";
            this.ResumeLayout(false);
        }


    }




}

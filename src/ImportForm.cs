/*
 * Lets the user pick one server-side backup of log data and then either restore its files into the
 * local log folder or delete the backup on the server. getData fills a checkbox list from a JSON
 * reply, and the ItemCheck handler keeps at most one row checked. Each button stores the checked
 * row's index in selected before starting one of two BackgroundWorkers. worker downloads each
 * listed file and reports percentage progress, while worker2 asks the server to delete the backup
 * and reloads the list. Both completion handlers reset selected to -1, show a short auto-closing
 * message and restore the buttons.
 */
using DalmeRex.common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace DalmeRex
{
    /// <summary>
    /// The list stays empty until getData is called, because the constructor only builds the
    /// controls and wires the two workers.
    /// </summary>
    public class ImportForm : Form
    {

        private string _siteId;
        private string _groupId;
        private string _page;
        public event FormSendDataHandler FormSendEvent;

        /// <summary>
        /// Sends the HTTP GET requests, and each reply string is parsed straight into a JObject.
        /// </summary>
        private WebSendData websendData = new WebSendData();
        /// <summary>
        /// Supplies the local folder that restored files are written to (getPath) and deletes files
        /// in it (logDel).
        /// </summary>
        private LogData logdata = new LogData();
        public delegate void FormSendDataHandler(object obj);

        public string siteId
        {
            get { return _siteId; }
            set { _siteId = value; }
        }

        public string groupId {
            get { return _groupId; }
            set { _groupId = value; }
        }

        public string Page
        {
            get { return _page; }
            set { _page = value; }
        }
        /// <summary>
        /// Holds the row last passed to the ItemCheck handler, so that the previous row can be
        /// unchecked.
        /// </summary>
        ListViewItem lastItemChecked;

        /// <summary>
        /// Index into listView1.Items of the row being restored or deleted. The button handlers set
        /// it just before a worker starts, the DoWork methods read it, and the completion handlers
        /// set it back to -1.
        /// </summary>
        int selected =-1;

        /// <summary>
        /// Restores the selected backup and reports progress through worker_ProgressChanged.
        /// </summary>
        BackgroundWorker worker;
        /// <summary>
        /// Deletes the selected backup. It shares the progress handler, though its DoWork never
        /// reports progress.
        /// </summary>
        BackgroundWorker worker2;
        public ImportForm()
        {
            InitializeComponent();

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            worker2 = new BackgroundWorker();
            worker2.WorkerReportsProgress = true;
            worker2.WorkerSupportsCancellation = true;
            worker2.DoWork += new DoWorkEventHandler(worker2_DoWork);
            worker2.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker2_RunWorkerCompleted);
        }

        public void getData()
        {
            // JObject.Parse throws on a reply that is not a JSON object. A reply whose result is
            // not "02" leaves the list unchanged.
            string r = websendData.httpGet(Session.KEYWORD_URL + "/cs/import.php?mb_id=" + Session.KU_ID + "&type=naver");
            JObject jo = JObject.Parse(r);
            if (jo != null)
            {
                if (jo["result"] != null)
                {
                    if (jo["result"].ToString().Equals("02"))
                    {
                        // The reply is a flat object in which cnt gives the count and keys file0,
                        // date0, file1, date1 and so on hold the entries, so cnt 2 reads
                        // file0/date0 and then file1/date1.
                        int cnt = int.Parse(jo["cnt"].ToString());
                        for(int i=0; i < cnt; i++)
                        {
                            ListViewItem listitem = new ListViewItem();
                            // The item's own text is the empty first subitem under the narrow
                            // checkbox column. This puts the file name at SubItems[1] and the date
                            // value at SubItems[2], and the workers send that value as the dir
                            // parameter.
                            listitem.SubItems.Add(jo["file" + i.ToString()].ToString());
                            listitem.SubItems.Add(jo["date" + i.ToString()].ToString());
                            listView1.Items.Add(listitem);
                        }
                    }
                }
            }
        }
        // On worker thread so do our thing!
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // i counts the log entries seen and p is the whole-number percentage, so with cnt 3, p
            // goes 33, 66, 100.
            int i = 0;
            int p = 0;
            // This is the row chosen by btn_ok_Click, and its third subitem names the backup
            // folder on the server.
            ListViewItem data = listView1.Items[selected];

            // A result of "02" means the reply lists the backup's files as cnt plus keys log0,
            // log1 and so on.
            string p_place = this.websendData.httpGet(Session.KEYWORD_URL + "/cs/import_log.php?mb_id=" + Session.KU_ID + "&type=naver&dir=" + data.SubItems[2].Text);
            Console.WriteLine(Session.KEYWORD_URL + "/cs/import_log.php?mb_id=" + Session.KU_ID + "&type=naver&dir=" + data.SubItems[2].Text);
            JObject jo = JObject.Parse(p_place);
            // DoWork runs on a thread-pool thread, so text box and button updates go through
            // Invoke.
            Invoke(new MethodInvoker(() => tb_debug.Text = "데이타 복원중입니다." + Environment.NewLine));
            if (jo != null)
            {
                if (jo["result"] != null)
                {
                    if (jo["result"].ToString().Equals("02"))
                    {
                        int cnt = int.Parse(jo["cnt"].ToString());
                        for(int j = 0; j < cnt; j++)
                        {
                           
                            i = (i + 1);
                            p = i * 100 / cnt;
                            if (jo["log" + j.ToString()] != null)
                            {
                                using (WebClient client = new WebClient())
                                {
                                    Console.WriteLine(jo["log" + j.ToString()]);
                                    // info.txt is not downloaded, and after the loop any local
                                    // info.txt is deleted instead.
                                    if (!jo["log" + j.ToString()].ToString().Equals("info.txt"))
                                    {
                                        // Only NotSupportedException is caught and logged here.
                                        // Any other exception from the download or the write ends
                                        // DoWork and reaches worker_RunWorkerCompleted as e.Error.
                                        try
                                        {
                                            // 받은 뒤에만 기존 파일을 바꾼다
                                            byte[] file = client.DownloadData(new Uri(Session.KEYWORD_URL + "/data/backup/" + Session.KU_ID + "/naver/" + data.SubItems[2].Text + "/" + jo["log" + j.ToString()].ToString()));
                                            logdata.logDel(logdata.getPath() + "/" + jo["log" + j.ToString()].ToString());
                                            File.WriteAllBytes(logdata.getPath() + "/" + jo["log" + j.ToString()].ToString(), file);
                                            Invoke(new MethodInvoker(() => tb_debug.AppendText("복원완료 :  : " + jo["log" + j.ToString()].ToString() + Environment.NewLine)));
                                            // Each restored file adds a one-second pause, so ten
                                            // files take at least ten seconds. Progress is
                                            // reported only after a successful write, so a skipped
                                            // last entry such as info.txt leaves the bar short of
                                            // 100.
                                            Thread.Sleep(1000);
                                            worker.ReportProgress(p);
                                            Console.WriteLine(p.ToString() + " :" +cnt.ToString());
                                        }
                                        catch (NotSupportedException e1)
                                        {
                                            Console.WriteLine(e1.ToString());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }//json객채
            // Runs whether or not the reply listed anything, so the local info.txt is removed even
            // when no file was restored.
            logdata.logDel(logdata.getPath() + "/info.txt");
            Invoke(new MethodInvoker(() =>
            {
                tb_debug.AppendText("가져오기 완료 아래주소에 저장됩니다." + Environment.NewLine);
                tb_debug.AppendText(logdata.getPath() + Environment.NewLine);
                btn_ok.Enabled = true;
            }));
        }

        // Back on the 'UI' thread so we can update the progress bar
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The progress percentage is a property of e
            progressBar1.Value = e.ProgressPercentage;
        }

        // Worker finished, take some appropriate action
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Setting selected back to -1 marks that no operation is running. The message shows
            // the error text when DoWork threw and the restart prompt otherwise, with 1000 passed
            // as the auto-close timeout.
            selected = -1;
            AutoClosingMessageBox.Show(e.Error != null ? "복원에 실패했습니다 : " + e.Error.Message : "프로그램 종료 후 재실행해주세요", "caption", 1000);
            btn_ok.Text = "복원하기";
            btn_ok.Enabled = true;
            btn_close.Enabled = true;
            btn_close.Text = "닫기";
        }

        /// <summary>
        /// Computes a recursive sum with f(0)=f(1)=1, so n=4 gives 5. When cancellation is pending,
        /// that call sets e.Cancel and returns 0 instead of recursing.
        /// </summary>
        long PerformComplexComputations(int n, BackgroundWorker worker, DoWorkEventArgs e)
        {
            long result = 0;

            if (worker.CancellationPending)
            {
                // Set the e.Cancel flag so that the WorkerCompleted event
                // knows that the process was cancelled.
                e.Cancel = true;
            }
            else
            {
                if (n < 2)
                    return 1;
                result = PerformComplexComputations(n - 1, worker, e) + PerformComplexComputations(n - 2, worker, e);
            }

            return result;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
          
            // The loop stops at the first checked row, so btncnt is 0 or 1, and with nothing
            // checked no worker starts.
            int btncnt = 0;
            for (int i = 0; i < listView1.Items.Count; i ++)
            {
                if (listView1.Items[i].Checked == true)
                {
                    selected = i;
                    btncnt++;
                    break;
                }             
            }
            if (btncnt > 0)
            {
                btn_ok.Text = "복원중";
                // Disabling btn_ok and btn_close stops the restore from being started again while
                // worker is busy, since RunWorkerAsync would then throw InvalidOperationException.
                btn_ok.Enabled = false;
                btn_close.Enabled = false;
                worker.RunWorkerAsync();
            }
        }

        // Worker finished, take some appropriate action
        void worker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Performs the same reset as the restore handler, with a delete-failure message
            // prefix, and gives btn_ok back the restore label that btn_del_Click replaced.
            selected = -1;
            AutoClosingMessageBox.Show(e.Error != null ? "삭제에 실패했습니다 : " + e.Error.Message : "프로그램 종료 후 재실행해주세요", "caption", 1000);
            btn_ok.Text = "복원하기";
            btn_ok.Enabled = true;
            btn_close.Enabled = true;
            btn_close.Text = "닫기";
        }


        void worker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reads the row chosen by btn_del_Click, whose third subitem names the server folder
            // to delete.
            ListViewItem data = listView1.Items[selected];

            string p_place = this.websendData.httpGet(Session.KEYWORD_URL + "/cs/delete_log.php?mb_id=" + Session.KU_ID + "&type=naver&dir=" + data.SubItems[2].Text);
            Console.WriteLine(Session.KEYWORD_URL + "/cs/delete_log.php?mb_id=" + Session.KU_ID + "&type=naver&dir=" + data.SubItems[2].Text);
            JObject jo = JObject.Parse(p_place);
            if (jo != null)
            {
                if (jo["result"] != null)
                {
                    // Here "01" is the success code. The list is then cleared and rebuilt by
                    // getData on the UI thread, which waits there for its own HTTP request.
                    if (jo["result"].ToString().Equals("01"))
                    {
                        Invoke(new MethodInvoker(() =>
                        {
                            listView1.Items.Clear();
                            listView1.Invalidate();
                            getData();
                        }));
                    }
                } 
            }
            // Runs whatever the reply was, re-enabling btn_ok before the completion handler does
            // the same.
            Invoke(new MethodInvoker(() =>
            {
                listView1.Invalidate();
                btn_ok.Enabled = true;
            }));
        }


        private void btn_del_Click(object sender, EventArgs e)
        {

            int btncnt = 0;
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (listView1.Items[i].Checked == true)
                {
                    selected = i;
                    btncnt++;
                    break;
                }
            }

            if (btncnt > 0)
            {

                // The busy text goes on btn_ok, and btn_ok and btn_close stay disabled until
                // worker2_RunWorkerCompleted restores them.
                btn_ok.Text = "삭제중";
                btn_ok.Enabled = false;
                btn_close.Enabled = false;
                worker2.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Empty handler with the signature of WebClient's download-progress event.
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {

        }

        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
        
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// ItemCheck fires before the row's state changes, so lastItemChecked still holds the
        /// previous row. Unchecking it raises ItemCheck again for that row, where the
        /// ReferenceEquals test stops any further unchecking. Clicking the already checked row
        /// changes nothing here, so clicks leave at most one row checked.
        /// </summary>
        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (lastItemChecked != null && lastItemChecked.Checked && !ReferenceEquals(lastItemChecked, listView1.Items[e.Index]))
                lastItemChecked.Checked = false; 
            lastItemChecked = listView1.Items[e.Index]; 
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        /// <summary>
        /// components stays null in this designer code, so only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. The column order (an empty 20-pixel checkbox column,
        /// then file name, then save date) matches the subitem indexes that getData fills.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportForm));
            this.label2 = new Label();
            this.label1 = new Label();
            this.listView1 = new ListView();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.btn_close = new Button();
            this.btn_ok = new Button();
            this.progressBar1 = new ProgressBar();
            this.btn_del = new Button();
            this.tb_debug = new TextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.DarkRed;
            this.label2.Location = new Point(13, 28);
            this.label2.Name = "label2";
            this.label2.Size = new Size(413, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "입찰정지상태에서 해주세요.  현재 있는 파일을 덮어쓰므로 신중히 해주세요";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(387, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "서버에서 가져올 데이타를 선택해주세요(최대 10개까지만 가능합니다.)";
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader2,
            this.columnHeader1});
            this.listView1.Location = new Point(14, 52);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(585, 191);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.ItemCheck += new ItemCheckEventHandler(this.listView1_ItemCheck);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "";
            this.columnHeader3.TextAlign = HorizontalAlignment.Center;
            this.columnHeader3.Width = 20;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "파일명";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "저장일자";
            this.columnHeader1.Width = 200;
            // 
            // btn_close
            // 
            this.btn_close.Location = new Point(315, 246);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new Size(60, 35);
            this.btn_close.TabIndex = 11;
            this.btn_close.Text = "닫 기";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new EventHandler(this.btn_close_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new Point(231, 246);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new Size(64, 35);
            this.btn_ok.TabIndex = 10;
            this.btn_ok.Text = "복원하기";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(-2, 287);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(614, 23);
            this.progressBar1.TabIndex = 12;
            // 
            // btn_del
            // 
            this.btn_del.Location = new Point(15, 247);
            this.btn_del.Name = "btn_del";
            this.btn_del.Size = new Size(64, 35);
            this.btn_del.TabIndex = 13;
            this.btn_del.Text = "선택삭제";
            this.btn_del.UseVisualStyleBackColor = true;
            this.btn_del.Click += new EventHandler(this.btn_del_Click);
            // 
            // tb_debug
            // 
            this.tb_debug.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.tb_debug.Location = new Point(-1, 312);
            this.tb_debug.Multiline = true;
            this.tb_debug.Name = "tb_debug";
            this.tb_debug.ScrollBars = ScrollBars.Vertical;
            this.tb_debug.Size = new Size(613, 82);
            this.tb_debug.TabIndex = 16;
            // 
            // ImportForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(611, 396);
            this.Controls.Add(this.tb_debug);
            this.Controls.Add(this.btn_del);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "백업데이타 가져오기";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label2;
        private Label label1;
        /// <summary>
        /// Checkboxes are enabled, and rows are added only by getData.
        /// </summary>
        private ListView listView1;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader2;
        private Button btn_close;
        private Button btn_ok;
        private ColumnHeader columnHeader1;
        private ProgressBar progressBar1;
        private Button btn_del;
        private TextBox tb_debug;
    }
}

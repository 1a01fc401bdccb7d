using System.Windows.Forms;
using System;
using DalmeRex.adapter;
using DalmeRex.common;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using System.Security.Policy;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using DalmeRex;
using System.Threading;

namespace DalmeRex.ui
{
    /// <summary>
    /// The top row holds the search and rank controls; the keyword list sits below. Search and rank
    /// change both work on bidLv.dataBid.
    /// </summary>
    public class CampaignBidListPanel: UserControl
    {
        private MainForm mainForm; // MainForm 참조 저장용 변수

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ProgressBar ProgressBar { get; private set; }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public CampaignBidListView bidLv { get; private set; }
        [Browsable(true)] public Label lblCurrentGroup { get; private set; }
        [Browsable(true)] public Label lblKeyword { get; private set; }
        [Browsable(true)] public Label lblCurrentRank { get; private set; }
        [Browsable(true)] public Label lblTo { get; private set; }
        [Browsable(true)] public Label lblTargetRank { get; private set; }
        [Browsable(true)] public TextBox tbKeyword { get; private set; }
        [Browsable(true)] public TextBox tbCurrentRank { get; private set; }
        [Browsable(true)] public TextBox tbTargetRank { get; private set; }
        [Browsable(true)] public Button btnSearch { get; private set; }
        [Browsable(true)] public Button btnChange { get; private set; }
        [Browsable(true)] public Button btnSave { get; private set; }


        WebSendData websendData = new WebSendData();
        /// <summary>
        /// BtnSearch_Click and BtnChange_Click read bidLv.dataBid, not this field.
        /// </summary>
        public DataBid[] dataBid;
        string campaignTp = "WEB_SITE";
        LogData logdata = new LogData();

        public CampaignBidListPanel()
        {
            Dock = DockStyle.Fill; // 탭 안에서 꽉 채우도록
            Padding = new Padding(5); // 전체 테두리 여백

            var mainTable = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                RowCount = 2,
                ColumnCount = 1
            };
            // Row 0 is fixed at 40 px for topPanel. Row 1 gives the keyword list all the remaining
            // height.
            mainTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f)); // 첫 줄 40px 고정
            mainTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100f)); // 두 번째 줄 나머지 모두
            Controls.Add(mainTable);

            var topPanel = new Panel { Dock = DockStyle.Fill, Height = 40 }; // LabelZone

            lblCurrentGroup = new Label { Text = "현재진행그룹", AutoSize = true, Margin = new Padding(5, 10, 5, 0) };
            lblKeyword = new Label { Text = "키워드", AutoSize = true, Margin = new Padding(5, 10, 5, 0) };
            tbKeyword = new TextBox { Name = "tbKeyword", Width = 100, Margin = new Padding(5,5,5,0) };
            btnSearch = new Button { Name = "btnSearch", Text = "검색", Height = 25, Margin = new Padding(5, 5, 5, 0) };
            lblCurrentRank = new Label { Name = "lblCurrentRank", Text = "현재목표순위", AutoSize = true, Margin = new Padding(5, 10, 5, 0) };
            // Both rank boxes start at 5, so pressing Change with the defaults maps rank 5 to 5.
            tbCurrentRank = new TextBox { Name = "tbCurrentRank", Width = 30, Margin = new Padding(5, 5, 5, 0), Text="5" };
            lblTo = new Label { Text = "위를", AutoSize = true, Margin = new Padding(5, 10, 5, 0) };
            tbTargetRank = new TextBox {  Width = 30, Margin = new Padding(5, 5, 5, 0), Text="5" };
            lblTargetRank = new Label { Name = "lblTargetRank", Text = "로", AutoSize = true, Margin = new Padding(5, 10, 5, 0) };

            btnChange = new Button { Name="btnChange", Text = "변경", Height = 25, Margin = new Padding(5, 5, 5, 0) };
            btnSave = new Button { Name="btnSave", Text = "설정저장 Ctrl + S", Height = 25, Margin = new Padding(5, 5, 5, 0) };
            ProgressBar = new ProgressBar
            {
                Dock = DockStyle.Right,
                Width = 250,
                Height = 15,
                Style = ProgressBarStyle.Continuous, // Continuous(디폴트) / Marquee(움직이는 바)
                ForeColor = System.Drawing.Color.Green,
                Margin = new Padding(5, 5, 5, 0)
            };

            var flowLayout = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false,
                AutoSize = true
            };

            flowLayout.Controls.Add(lblCurrentGroup);
            flowLayout.Controls.Add(lblKeyword);
            flowLayout.Controls.Add(tbKeyword);
            flowLayout.Controls.Add(btnSearch);
            flowLayout.Controls.Add(lblCurrentRank);
            flowLayout.Controls.Add(tbCurrentRank);
            flowLayout.Controls.Add(lblTo);
            flowLayout.Controls.Add(tbTargetRank);
            flowLayout.Controls.Add(lblTargetRank);
            flowLayout.Controls.Add(btnChange);
            flowLayout.Controls.Add(btnSave);
            flowLayout.Controls.Add(ProgressBar);

            topPanel.Controls.Add(flowLayout);
            mainTable.Controls.Add(topPanel, 0, 0);

            // --- 키워드 리스트 ---
            bidLv = new CampaignBidListView
            {
                Name = "campaignBidListView",
                Dock = DockStyle.Fill
            };
            mainTable.Controls.Add(bidLv, 0, 1);

            // ProgressBar 전달
            bidLv.AttachProgressBar(this.ProgressBar);


            // --- 이벤트 연결 ---
            btnSearch.Click += BtnSearch_Click;
            // Enter runs the search again when focus reaches the button, for example by Tab. The
            // search only selects and scrolls, so repeating it gives the same result.
            btnSearch.Enter += BtnSearch_Click;

            btnSave.Click += BtnSave_Click;
            btnChange.Click += BtnChange_Click;

        }


        public void SetMainForm(MainForm form)
        {
            this.mainForm = form;
        }

        // 검색 이벤트 핸들러
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            // 비지니스 로직 
            if (tbKeyword.Text.Equals("") == false)
            {
                // Items[i] matches dataBid[i] because the list setter adds rows in array order.
                // The first exact, case-sensitive keyword match wins.
                if (bidLv.dataBid != null)
                {
                    for (var i = 0; i < bidLv.dataBid.Length; i++)
                    {
                        if (bidLv.dataBid[i].Keyword.Equals(tbKeyword.Text))
                        {
                            bidLv.Items[i].Focused = true;
                            bidLv.Items[i].Selected = true;
                            // Setting TopItem scrolls the found row to the top of the list.
                            bidLv.TopItem = bidLv.Items[i];

                            // 검색으로 바뀐 목록이 하단의 리스트에 있을 경우 포커스 옮기기                            
                            if (mainForm != null)
                                mainForm.listView1.EnsureVisible(i);

                            break;
                        }
                    }
                }
            }
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {

            MessageBox.Show(
                '설'.ToString() + '정'.ToString() + '이'.ToString() + // 글자사이 스페이스 오류로 인한 각한글 코딩
                ' '.ToString() + // 스페이스
                '저'.ToString() + '장'.ToString() + '되'.ToString() + '었'.ToString() + '습'.ToString() + '니'.ToString() + '다'.ToString() + // 글자사이 스페이스 오류로 인한 각한글 코딩
                '.'.ToString(),
                '알'.ToString() + // 글자사이 스페이스 오류로 인한 각한글 코딩
                '림'.ToString(), 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Asterisk
            );
        }

        private void BtnChange_Click(object sender, EventArgs e)
        {
            string csr = tbCurrentRank.Text;
            string tsr = tbTargetRank.Text;

            if (bidLv.dataBid != null)
            {
                int iCsr, iTsr;
                // Both boxes must parse as Int32. Any integer passes, including 0 or a negative
                // number.
                if (!Int32.TryParse(csr, out iCsr) || !Int32.TryParse(tsr, out iTsr))
                {
                    MessageBox.Show("순위는 숫자로 입력하세요!");
                    return;
                }

                // Every row whose Order equals the current rank is changed. For example, Orders 3,
                // 5, 5 with 5 changed to 2 become 3, 2, 2.
                for (int i = 0; i < bidLv.dataBid.Length; i++)
                {
                    if (bidLv.dataBid[i].Order == iCsr)
                    {
                    bidLv.dataBid[i].Order = iTsr;
                    }
                }
   
            }

            // This message shows even when no data is loaded. It repeats both box texts as typed.
            MessageBox.Show(
                '현'.ToString() + '재'.ToString() + // 글자사이 스페이스 오류로 인한 각한글 코딩
                ' '.ToString() + '목'.ToString() + '표'.ToString() +
                ' '.ToString() + '순'.ToString() + '위'.ToString() + ' '.ToString() + csr +
                '위'.ToString() + '를'.ToString() + // 글자사이 스페이스 오류로 인한 각한글 코딩
                ' '.ToString() + tsr +
                '위'.ToString() + '로'.ToString() + // 글자사이 스페이스 오류로 인한 각한글 코딩
                ' '.ToString() + // 스페이스
                '변'.ToString() + '경'.ToString() + '합'.ToString() + '니'.ToString() + '다'.ToString() + // 글자사이 스페이스 오류로 인한 각한글 코딩
                '.'.ToString(),

                '변'.ToString() + '경'.ToString(), 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Asterisk
            );
        }

        /// <summary>
        /// Fills dataBid from the saved log, matching lines by NccKeywordId, and returns the same
        /// array changed in place. A null array gives an empty array. A missing or empty log
        /// returns the input unchanged.
        /// </summary>
        public DataBid[] setLogData(string logName, DataBid[] dataBid)
        {
            int i, j, idx;

            string[] result = null;

            if (dataBid == null)
            {
                return new DataBid[]{};
            }

            result = logdata.readFlie(logName, "");
            if (result == null || result.Length == 0)
            {
                return dataBid;
            }


            result = logdata.readFlie(logName, "");

            if (result == null)
            {
                logdata.logCreate(logName);

                AutoClosingMessageBox.Show(
                    '입'.ToString() + '찰'.ToString() + '관'.ToString() + '리'.ToString() +
                    '에'.ToString() + '서'.ToString() + ' '.ToString() +
                    '목'.ToString() + '표'.ToString() + // 글자사이 스페이스 오류로 인한 각한글 코딩
                    '순'.ToString() + '위'.ToString() + ' '.ToString() + '및'.ToString() + ' '.ToString() +
                    '최'.ToString() + '대'.ToString() + '입'.ToString() + '찰'.ToString() + '가'.ToString() +
                    '를'.ToString() + ' '.ToString() + '설'.ToString() + '정'.ToString() + '해'.ToString() + '주'.ToString() + '세'.ToString() + '요'.ToString() + '.'.ToString(),
                    "caption", 
                    1000
                );
                Thread.Sleep(1000);
            } else
            {
                if (result.Length != 0)
                {
                    for (i = 0; i < dataBid.Length; i++)
                    {
                        idx = -1;

                        for (j = 0; j < result.Length; j++)
                        {
                            // Field 3 of each comma-separated line is the keyword id, and the
                            // first matching line wins. A line with fewer than 4 fields makes the
                            // indexing throw.
                            if (result[j].Split(',').ToList()[3].Equals(dataBid[i].NccKeywordId))
                            {
                                idx = j;
                                break;
                            }
                        }

                        if (idx > -1)
                        {
                            // Field layout: 0 Chk, 1 Type, 7 BidAmtTemp, 9 MaxPrice, 10 MinPrice,
                            // 11 GapValue, 12 Range, 13 Order, 14 CurrentOrder, 31 RegCode. A
                            // matched line needs at least 15 fields. int.Parse throws on an empty
                            // or non-numeric field.
                            List<string> logValueItems = result[idx].Split(',').ToList();

                            if (logValueItems[0] != null)
                            {
                                // Only the exact text "True" checks the row; "true" or anything
                                // else unchecks it.
                                dataBid[i].Chk = logValueItems[0].Equals("True") ? true : false;
                            }

                            if (logValueItems[1] != null)
                            {
                                dataBid[i].Type = logValueItems[1];
                            }

                            if (logValueItems[7] != null)
                            {
                                dataBid[i].BidAmtTemp = int.Parse(logValueItems[7]);
                            }

                            if (logValueItems[9] != null)
                            {
                                dataBid[i].MaxPrice = int.Parse(logValueItems[9]);
                            }

                            if (logValueItems[10] != null)
                            {
                                dataBid[i].MinPrice = int.Parse(logValueItems[10]);
                            }

                            if (logValueItems[11] != null)
                            {
                                dataBid[i].GapValue = int.Parse(logValueItems[11]);
                            }

                            if (logValueItems[12] != null)
                            {
                                dataBid[i].Range = int.Parse(logValueItems[12]);
                            }

                            if (logValueItems[13] != null)
                            {
                                dataBid[i].Order = int.Parse(logValueItems[13]);
                            }


                            if (logValueItems[14] != null)
                            {
                                dataBid[i].CurrentOrder = int.Parse(logValueItems[14]);
                            }

                            // 등록코드
                            dataBid[i].RegCode = "09";
                            // RegCode is read only when there are more than 30 fields. With
                            // exactly 31 fields, index 31 throws, the catch applies, and RegCode
                            // stays "09". With 32 or more fields, field 31 is used.
                            if (logValueItems.Count() > 30)
                            {
                                try
                                {
                                    if (logValueItems[31] != null)
                                    {
                                        dataBid[i].RegCode = logValueItems[31];
                                    }
                                } catch (ArgumentOutOfRangeException)
                                {
                                    dataBid[i].RegCode = "09";
                                }
                                catch (Exception)
                                {
                                    dataBid[i].RegCode = "09";
                                }
                                


                                // A field that reads "0" or is empty also falls back to "09".
                                if (dataBid[i].RegCode.Equals("0") || dataBid[i].RegCode.Equals(""))
                                {
                                    dataBid[i].RegCode = "09";
                                }
                            }
                        }
                    }
                }
            }

            

            // Rows with no matching log line keep the values they came in with.
            return dataBid;
        }
    }

}

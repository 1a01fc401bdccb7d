/*
 * A details-view ListView with checkboxes that rebuilds all its rows whenever dataBid is assigned.
 * Each row's text comes from UIHelper.UpdateItem, and its checkbox comes from the row's Chk.
 * Assigning null just empties the list. A progress bar passed to AttachProgressBar before the
 * assignment is moved forward in five steps as rows are added.
 */
using DalmeRex.common;
using System.Windows.Forms;

namespace DalmeRex.adapter
{
    /// <summary>
    /// Keyword rows, one column per value UIHelper.UpdateItem appends, so Items[i] is dataBid[i].
    /// </summary>
    public class CampaignBidListView : ListView
    {
        private static readonly string[] columnNames = {
            "", "매칭타입", "NccAdgroupId", "NccKeywordId", "승인상태", "검수의견", "키워드", "쇼핑 View",
            "입찰", "광고비", "상한금액", "하한금액", "간격", "등락폭", "순위", "현재 순위",
            "1페이지", "2페이지", "3페이지", "4페이지", "5페이지", "6페이지", "7페이지", "8페이지",
            "9페이지", "10페이지", "11페이지", "12페이지", "13페이지", "14페이지", "15페이지",
            "모바일 순위", "상태코드"
        };

        private DataBid[] _dataBid;
        private ProgressBar progressBar;

        public CampaignBidListView()
        {
            View = View.Details;
            CheckBoxes = true;
            FullRowSelect = true;
            HideSelection = false;
            foreach (string name in columnNames)
            {
                // The blank first column holds the checkbox and is 20 pixels wide; every named
                // column is 70.
                Columns.Add(name, name.Equals("") ? 20 : 70);
            }
        }

        public DataBid[] dataBid
        {
            get { return _dataBid; }
            set
            {
                _dataBid = value;
                // BeginUpdate and EndUpdate stop repainting while the whole list is cleared and
                // refilled.
                BeginUpdate();
                Items.Clear();
                int done = 0;
                for (int i = 0; _dataBid != null && i < _dataBid.Length; i++)
                {
                    ListViewItem item = UIHelper.UpdateItem(new ListViewItem(), _dataBid[i]);
                    item.Checked = _dataBid[i].Chk;
                    Items.Add(item);

                    // 진행률은 5단계로 표시
                    int step = (i + 1) * 5 / _dataBid.Length;
                    // step runs from 0 to 5. For 12 rows it first becomes 1 at the third row
                    // (3*5/12 = 1) and reaches 5 at the last. progressUpdate runs only when step
                    // rises, so it is called at most five times, and once with 5 for a single row.
                    if (progressBar != null && step > done)
                    {
                        CommonUtil.progressUpdate(step, progressBar);
                        done = step;
                    }
                }
                EndUpdate();
            }
        }

        /// <summary>
        /// This only stores the bar, so it must be called before dataBid is set for that load to
        /// show progress.
        /// </summary>
        public void AttachProgressBar(ProgressBar progressBar)
        {
            this.progressBar = progressBar;
        }
    }
}

/*
 * xUnit checks of the bid logic. They cover the price ladders from Api.get_price and
 * Api.GetShopOrder under each MainForm option, and the keyword panel's listing, search, rank
 * change and save. They also cover merging a saved log into DataBid rows, and the DataBid,
 * DataGroup and DataGroupSchedule comparers. Most tests build a MainForm inside Ui.Run, and its
 * constructor makes the newest form MainForm.Instance. Expected ladders are compared from their
 * first entry, and Take limits how many entries are checked.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalmeRex.common;
using DalmeRex.ui;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DalmeRex.Tests
{
    public class BidTests
    {
        /// <summary>
        /// Rows default to target rank 5, unranked (CurrentOrder 0), bid 100, RegCode "09" and
        /// MOrder "0". NccKeywordId is "nkw-" plus the keyword, which the log-merge test matches
        /// on.
        /// </summary>
        static DataBid Row(string keyword, int order = 5, int currentOrder = 0, int bidAmt = 100) =>
            new DataBid { Keyword = keyword, NccKeywordId = "nkw-" + keyword, Order = order, CurrentOrder = currentOrder, BidAmt = bidAmt, RegCode = "09", MOrder = "0" };

        /// <summary>
        /// Calls get_price for one keyword id on PC with rank o, bid b, interval k and length,
        /// after options has set controls on a fresh MainForm. The designer defaults are rb_min
        /// checked and cb_first clear.
        /// </summary>
        static int[] Price(Action<MainForm> options, int o, int b, int k, int length)
        {
            int[] result = null;
            Ui.Run(() =>
            {
                options(new MainForm());
                result = Api.get_price(o, b, k, "nkw-a001-01", "PC", "1234567", "grp-a001-01", length, 1).ToArray();
            });
            return result;
        }

        [Fact]
        public void FileModePricesUnrankedAndRankedRows()
        {
            // In file mode an unranked row starts at 130, which is 100 plus three intervals of 10,
            // and falls by 10. Ranked 3 with length 5, it starts at 120 (100 plus two intervals),
            // falls to 80, and the sixth entry is 0.
            Assert.Equal(new[] { 130, 120, 110 }, Price(m => m.rb_file.Checked = true, 0, 100, 10, 3).Take(3));
            Assert.Equal(new[] { 120, 110, 100, 90, 80, 0 }, Price(m => m.rb_file.Checked = true, 3, 100, 10, 5).Take(6));
            // At rank 1 the ladder starts at the bid itself, 90, and the fourth entry repeats 70.
            Assert.Equal(new[] { 90, 80, 70, 70 }, Price(m => m.rb_file.Checked = true, 1, 90, 10, 4).Take(4));
        }

        [Fact]
        public void FirstPlaceOptionUndercutsOnlyAtRankOne()
        {
            // With cb_first at rank 1 the ladder starts one interval under the bid, at 90.
            // Unchecked, it starts at the bid, 100. At rank 2 the option still gives 110, one
            // interval above the bid.
            Assert.Equal(new[] { 90, 80, 70, 70, 0 }, Price(m => m.cb_first.Checked = true, 1, 100, 10, 4).Take(5));
            Assert.Equal(new[] { 100, 90, 80 }, Price(m => m.cb_first.Checked = false, 1, 100, 10, 3).Take(3));
            Assert.Equal(new[] { 110, 100, 90 }, Price(m => m.cb_first.Checked = true, 2, 100, 10, 3).Take(3));
        }

        [Fact]
        public void UnrankedRowsStartFromTheMinimumOrMedianEstimate()
        {
            // Here rb_file unchecked leaves rb_min, the designer default, checked.
            SessionTests.SignIn();
            // nkw-a001-01 on PC: bids 70, 90, 150, 400; the lowest is 70, the median 120
            Assert.Equal(new[] { 220, 210, 200, 0 }, Price(m => m.rb_file.Checked = false, 0, 50, 10, 3).Take(4));
            // The median mode starts 150 above the median 120, just as the minimum mode starts 150
            // above 70. With bid 500, above the median, the next assertion starts 150 above the
            // bid, at 650.
            Assert.Equal(new[] { 270, 260, 0 }, Price(m => m.rb_avg.Checked = true, 0, 50, 10, 2).Take(3));
            Assert.Equal(new[] { 650, 640 }, Price(m => m.rb_avg.Checked = true, 0, 500, 10, 2).Take(2));
        }

        /// <summary>
        /// A checked, ELIGIBLE shopping row with target rank 3, bid 300, range 10, bounded 100 to
        /// 1000; only ReferenceKey varies.
        /// </summary>
        static DataBid ShopRow(string referenceKey) => new DataBid
        {
            KeywordSearch = "사과", ReferenceKey = referenceKey, Chk = true, Order = 3, BidAmt = 300, Range = 10,
            MinPrice = 100, MaxPrice = 1000, StatusReason = "ELIGIBLE"
        };

        [Fact]
        public void ShoppingRankFromPcAndMobilePages()
        {
            // "사과" lists the ads 81001..81010: PC shows 4 a page, mobile 8
            Ui.Run(() => new MainForm());
            // 81004 is 4th on PC's first page of four. P1 to P5 fall by 10 from 330, and BidAmt
            // 310 is P3, the price for target rank 3.
            var pc = Api.GetShopOrder("PC", ShopRow("81004"));
            Assert.Equal(4, pc.CurrentOrder);
            Assert.Equal(new[] { 330, 320, 310, 300, 290 }, new[] { pc.P1, pc.P2, pc.P3, pc.P4, pc.P5 });
            Assert.Equal(310, pc.BidAmt);
            Assert.True(pc.Bold);

            // 81006 is 2nd on PC page 2, so its rank is 4 + 2 = 6.
            Assert.Equal(6, Api.GetShopOrder("PC", ShopRow("81006")).CurrentOrder);
            // the total counted on the last page stays: 81010 is 2nd of the 2 ads on page 3
            Assert.Equal(10, Api.GetShopOrder("PC", ShopRow("81010")).OrderLength);
            // a last page with no ads: the total is the ads on the pages before it
            Stub.Data(d => d["shopping"]["배"] = new JArray(Enumerable.Range(82001, 8).Select(i => i.ToString())));
            // 배 gets eight ads, 82001 to 82008, which fill PC pages 1 and 2 exactly. Page 3 is
            // empty, so the total of 8 comes from the earlier pages.
            var eight = ShopRow("99999");
            eight.KeywordSearch = "배";
            Assert.Equal(8, Api.GetShopOrder("PC", eight).OrderLength);
            // On mobile, at eight a page, 81003 is 3rd, and 81010 is 2nd on page 2, rank 10.
            Assert.Equal(3, Api.GetShopOrder("MOBILE", ShopRow("81003")).CurrentOrder);
            Assert.Equal(10, Api.GetShopOrder("MOBILE", ShopRow("81010")).CurrentOrder);

            foreach (var device in new[] { "PC", "MOBILE" })
            {
                // An ad found on no page gives rank 0 and a bid above the row's 300. MaxPrice 350
                // caps that bid on both devices.
                var missing = Api.GetShopOrder(device, ShopRow("99999"));
                Assert.Equal(0, missing.CurrentOrder);
                Assert.True(missing.P1 > missing.P2 && missing.BidAmt > 300 && missing.Bold);
                var capped = ShopRow("99999");
                capped.MaxPrice = 350;
                Assert.Equal(350, Api.GetShopOrder(device, capped).BidAmt);
            }
        }

        [Fact]
        public void KeywordPanelListsRowsSearchesAndChangesTargetRank()
        {
            // 배 starts at target rank 3; the others keep Row's default of 5.
            var rows = new[] { Row("사과"), Row("배", 3), Row("포도") };
            var seen = Ui.Run(() =>
            {
                var main = new MainForm();
                var panel = Ui.Field<CampaignBidListPanel>(main, "campaignBidListPanel1");
                // Both list views get the same array. SubItems[6] is the 키워드 column.
                panel.bidLv.dataBid = rows;
                main.listView1.dataBid = rows;
                Assert.Equal(3, main.listView1.Items.Count);
                Assert.Equal("포도", panel.bidLv.Items[2].SubItems[6].Text);
                Assert.Equal(100, panel.ProgressBar.Value);

                panel.tbKeyword.Text = "포도";
                Ui.Call(panel, "BtnSearch_Click", panel, EventArgs.Empty);
                Assert.True(panel.bidLv.Items[2].Selected);
                Assert.False(panel.bidLv.Items[0].Selected);

                // An empty current rank is refused first. Changing 5 to 2 then moves each row
                // whose target rank is 5, leaving 배 at 3, which gives the later Order check of 2,
                // 3, 2.
                panel.tbCurrentRank.Text = "";
                Ui.Call(panel, "BtnChange_Click", panel, EventArgs.Empty);
                panel.tbCurrentRank.Text = "5";
                panel.tbTargetRank.Text = "2";
                Ui.Call(panel, "BtnChange_Click", panel, EventArgs.Empty);
                Ui.Call(panel, "BtnSave_Click", panel, EventArgs.Empty);
            });
            Assert.Equal(new[] { 2, 3, 2 }, rows.Select(r => r.Order));
            Assert.Equal(new[] { "순위는 숫자로 입력하세요!", "현재 목표 순위 5위를 2위로 변경합니다.", "설정이 저장되었습니다." }, seen);
        }

        [Fact]
        public void SetLogDataMergesSavedSettingsByKeywordId()
        {
            var log = new LogData();
            // One saved row of 32 comma-separated values. The set indexes map to 0 Chk, 1 Type, 3
            // NccKeywordId, 7 BidAmtTemp, 9 MaxPrice, 10 MinPrice, 11 GapValue, 12 Range, 13
            // Order, 14 CurrentOrder and 31 RegCode.
            var fields = Enumerable.Repeat("0", 32).ToArray();
            fields[0] = "True"; fields[1] = "EXACT"; fields[3] = "nkw-배"; fields[7] = "150"; fields[9] = "900";
            fields[10] = "80"; fields[11] = "20"; fields[12] = "3"; fields[13] = "4"; fields[14] = "6"; fields[31] = "02";
            log.logSave("test_bid.log", "a,b,c,nkw-other\n" + string.Join(",", fields));
            log.logSave("test_empty.log", "");
            log.logDel("test_missing.log");

            Ui.Run(() =>
            {
                var panel = new CampaignBidListPanel();
                // With no rows passed, a log file gives an empty result. A missing or empty file
                // returns the passed array itself.
                Assert.Empty(panel.setLogData("test_bid.log", null));
                var rows = new[] { Row("사과"), Row("배") };
                Assert.Same(rows, panel.setLogData("test_missing.log", rows));
                Assert.Same(rows, panel.setLogData("test_empty.log", rows));
                // Only 배, whose id nkw-배 is in the file, takes the saved values; 사과 keeps Chk
                // false and Order 5.
                panel.setLogData("test_bid.log", rows);
                var merged = rows[1];
                Assert.True(merged.Chk);
                Assert.Equal(("EXACT", 150, 900, 80, 20, 3, 4, 6, "02"),
                    (merged.Type, merged.BidAmtTemp, merged.MaxPrice, merged.MinPrice, merged.GapValue, merged.Range, merged.Order, merged.CurrentOrder, merged.RegCode));
                Assert.False(rows[0].Chk);
                Assert.Equal(5, rows[0].Order);
            });
        }

        [Fact]
        public void ComparersSortRowsGroupsAndSchedules()
        {
            // Default order is by Keyword. The named comparers sort by Keyword descending, BidAmt
            // descending and CurrentOrder ascending, which puts unranked 0 first.
            var rows = new[] { Row("b", currentOrder: 3, bidAmt: 200), Row("c", currentOrder: 0, bidAmt: 50), Row("a", currentOrder: 1, bidAmt: 100) };
            Array.Sort(rows);
            Assert.Equal("abc", string.Concat(rows.Select(r => r.Keyword)));
            Array.Sort(rows, DataBid.sortKeywordDescending());
            Assert.Equal("cba", string.Concat(rows.Select(r => r.Keyword)));
            Array.Sort(rows, DataBid.sortBidAmtDescending());
            Assert.Equal(new[] { 200, 100, 50 }, rows.Select(r => r.BidAmt));
            Array.Sort(rows, DataBid.sortOrderAscending());
            Assert.Equal(new[] { 0, 1, 3 }, rows.Select(r => r.CurrentOrder));
            // Comparing a DataBid with a non-DataBid throws ArgumentException.
            Assert.Throws<ArgumentException>(() => ((IComparable)rows[0]).CompareTo("x"));

            // A null group name sorts before every name ascending and after every name descending.
            var groups = new[] { new DataGroup { Name = "y" }, new DataGroup { Name = null }, new DataGroup { Name = "x" } };
            Array.Sort(groups, DataGroup.sortKeywordAscending());
            Assert.Equal(new[] { null, "x", "y" }, groups.Select(g => g.Name));
            Array.Sort(groups, DataGroup.sortKeywordDescending());
            Assert.Equal(new[] { "y", "x", null }, groups.Select(g => g.Name));

            // DataGroupSchedule's default order is by Name ascending.
            var schedules = new[] { new DataGroupSchedule { Name = "2" }, new DataGroupSchedule { Name = "1" } };
            Array.Sort(schedules);
            Assert.Equal("1", schedules[0].Name);
            Array.Sort(schedules, DataGroupSchedule.sortKeywordDescending());
            Assert.Equal("2", schedules[0].Name);
        }
    }
}

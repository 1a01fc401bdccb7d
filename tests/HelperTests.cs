/*
 * Exercises the program's static helpers, one area per test: file logging in the data folder, CSV
 * tables, value and key rules, group limits and progress, Base64 and HTML entity text, list, combo
 * and menu builders, the self-closing message box, the daily timer and the shared cookie
 * container. Tests that touch controls or show messages run their body through Ui.Run, which
 * returns the texts of the messages shown so the test can compare them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DalmeRex.common;
using DalmeRex.ui;
using Xunit;

namespace DalmeRex.Tests
{
    public class HelperTests
    {
        [Fact]
        public void LogDataFilesInTheDataFolder()
        {
            // Both names are deleted first so files left by an earlier run cannot change what is
            // read back; a freshly created file then reads as no lines.
            var log = new LogData();
            log.logDel("test_a.txt");
            log.logDel("test_b.txt");
            log.logCreate("test_a.txt");
            Assert.Empty(log.readFlie("test_a.txt"));
            log.logSave("test_a.txt", "one\ntwo\nthree");
            // Saving stamps the file's time, so getLast must fall within a minute of now.
            Assert.True((DateTime.Now - log.getLast("test_a.txt")).TotalMinutes < 1);
            // Line indexes are zero-based: index 1 of "one\ntwo\nthree" is the second line.
            Assert.Equal("two", log.getFileLine("test_a.txt", 1));
            log.setFileLine("test_a.txt", 1, "TWO");
            Assert.Equal(new[] { "one", "TWO", "three" }, log.readFlie("test_a.txt"));
            // After a rename the old name reads as empty rather than throwing.
            log.logRename("test_a.txt", "test_b.txt");
            Assert.Empty(log.readFlie("test_a.txt"));
            log.clear("test_b.txt");
            // clear keeps the three lines but blanks each of them.
            Assert.Equal(new[] { "", "", "" }, log.readFlie("test_b.txt"));
            log.logDel("test_b.txt");
            // Reading a line of a deleted file gives an empty string instead of an exception.
            Assert.Equal("", log.getFileLine("test_b.txt", 0));
            Assert.Empty(log.readFlie("test_b.txt"));
        }

        [Fact]
        public void LogDataCsvTableRoundTrip()
        {
            var log = new LogData();
            var table = new DataTable();
            for (int i = 1; i <= 3; i++) table.Columns.Add("Column" + i);
            table.Rows.Add("a", "b", "c");
            table.Rows.Add("1", "2", "3");
            log.saveDataTableToFile("test_table.csv", table);
            // The second row read back equals the second row written, so the column names are not
            // read back as a data row.
            var read = log.ConvertToDataTable("test_table.csv", 3);
            Assert.Equal(new object[] { "1", "2", "3" }, read.Rows[1].ItemArray);
        }

        [Fact]
        public void CommonUtilRules()
        {
            Assert.StartsWith("OS : ", CommonUtil.GetWindowsVersionString());
            // Null counts as zero, a number string is parsed, and other text lets the
            // FormatException through.
            Assert.Equal(0, CommonUtil.intEmptyCheck(null));
            Assert.Equal(12, CommonUtil.intEmptyCheck("12"));
            Assert.Throws<FormatException>(() => CommonUtil.intEmptyCheck("x"));
            Assert.Equal("02135101", CommonUtil.getRegionalCode("02"));
            Assert.Equal("09110180", CommonUtil.getRegionalCode("99"));
            // The test pins 1 to become 70, zero to stay zero and 120 to be kept as given.
            Assert.Equal(70, CommonUtil.CheckBidAmt(1));
            Assert.Equal(0, CommonUtil.CheckBidAmt(0));
            Assert.Equal(120, CommonUtil.CheckBidAmt(120));
            // Twenty draws make a result outside 1000 and 2000 very likely to show up.
            for (int i = 0; i < 20; i++)
                Assert.Contains(CommonUtil.getRandom(1, 3), new[] { 1000, 2000 });

            // CheckKeys accepts a null sender; a key counts as blocked when the handler sets
            // Handled, which stops it reaching the control.
            Func<char, bool> blocked = c => { var e = new KeyPressEventArgs(c); CommonUtil.CheckKeys(null, e); return e.Handled; };
            Assert.False(blocked('7'));
            Assert.False(blocked('\b'));
            Assert.True(blocked('a'));

            var csv = new StringBuilder();
            // The predicate skips column 1 of the four, so c0, c2 and c3 are joined with commas
            // and the row ends with Environment.NewLine.
            CommonUtil.WriteCSVRow(csv, 4, i => i != 1, i => "c" + i);
            Assert.Equal("c0,c2,c3" + Environment.NewLine, csv.ToString());
        }

        [Fact]
        public void GroupLimitAndProgress()
        {
            var seen = Ui.Run(() =>
            {
                var lv = new CampaignViewListView();
                lv.Items.Add("1");
                lv.Items.Add("2");
                Session.GROUP_MAX = 2;
                // Two items with GROUP_MAX 2 are within the limit; only a third exceeds it.
                Assert.False(CommonUtil.IsGroupLimitExceeded(lv));
                lv.Items.Add("3");
                Assert.True(CommonUtil.IsGroupLimitExceeded(lv));
                // The message text depends on GROUP_MAX, so it is shown once with 2 and once with
                // 10, and both texts are compared after Ui.Run returns.
                CommonUtil.DisplayGroupLimitMessage();
                Session.GROUP_MAX = 10;
                CommonUtil.DisplayGroupLimitMessage();

                var bar = new ProgressBar();
                // With the bar's default range of 0 to 100, a count of 2 gives 50 and 6 gives 100
                // rather than a value past the maximum.
                CommonUtil.progressUpdate(2, bar);
                Assert.Equal(50, bar.Value);
                CommonUtil.progressUpdate(6, bar);
                Assert.Equal(100, bar.Value);
            });
            Assert.Equal(new[] { "기본형은 그룹5개까지만 가능합니다.", "일반형은 그룹10개까지만 가능합니다." }, seen);
        }

        [Fact]
        public void EncodingHelpers()
        {
            // Mixed Korean and ASCII text must round-trip, and the fixed "7JWI" pins the exact
            // bytes encoded.
            Assert.Equal("가나a", EncodingHeler.Base64Decoding(EncodingHeler.Base64Encoding("가나a")));
            Assert.Equal("7JWI", EncodingHeler.Base64Encoding("안"));
            // Only non-ASCII characters become decimal numeric entities; digits, letters and
            // punctuation stay as they are.
            Assert.Equal("&#44032;1a(", EncodingHeler.getStringToUnicodeHTML("가1a("));
            // Only entities closed by a semicolon are turned back into characters, so the final
            // "&#41" stays as text.
            Assert.Equal("(x)&#41", EncodingHeler.getReplace("&#40;x&#41;&#41"));
            Assert.Throws<FormatException>(() => EncodingHeler.Base64Decoding("%%"));
        }

        [Fact]
        public void UiHelpers()
        {
            Ui.Run(() =>
            {
                // Arguments are read as key and value pairs; the odd last one has no value and is
                // dropped.
                var dict = UIHelper.CreateDictionary("1", "A", "2", "B", "3");
                Assert.Equal(new[] { "1", "2" }, dict.Keys);
                // A combo box outside a form has no BindingContext, and SelectedValue would not
                // follow the data source without one.
                var combo = new ComboBox { BindingContext = new BindingContext() };
                UIHelper.BindComboBox(combo, dict);
                combo.SelectedIndex = 1;
                Assert.Equal("2", combo.SelectedValue);
                UIHelper.BindComboBox(combo, new List<ComboBoxData> { new ComboBoxData("보기", "v1") });
                Assert.Equal("v1", combo.SelectedValue);

                // Each tuple gives a menu item's text, click handler and tag, and the tag comes
                // back unchanged.
                var menu = UIHelper.Build(("열기", (s, e) => { }, 7));
                Assert.Equal(7, menu.Items[0].Tag);
                Assert.Equal(new[] { "가", "나" }, ContextMenuBuilder.Build(("가", null), ("나", null)).Items.Cast<ToolStripItem>().Select(i => i.Text));

                // A bid fills 33 sub-items with the amount at index 8; its bold and background
                // flags set the font and a Bisque back color.
                var item = UIHelper.UpdateItem(new ListViewItem(), new DataBid { Keyword = "k", BidAmt = 300, RegCode = "09", MOrder = "0", Bold = true, Red = true, BgColor = true });
                Assert.Equal(33, item.SubItems.Count);
                Assert.Equal("300", item.SubItems[8].Text);
                Assert.True(item.Font.Bold);
                Assert.Equal(System.Drawing.Color.Bisque, item.BackColor);
                // A null bid still gets all 33 sub-items.
                Assert.Equal(33, UIHelper.UpdateItem(new ListViewItem(), null).SubItems.Count);

                var panel = new Panel();
                panel.DoubleBuffering(true);
                // DoubleBuffered is protected, so the extension's effect is read through
                // reflection.
                Assert.True((bool)typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel));
                var cp = (CreateParams)typeof(TransparentPanel).GetProperty("CreateParams", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(new TransparentPanel());
                // CreateParams is protected as well; the panel must set bit 0x20 of its extended
                // window style.
                Assert.Equal(0x20, cp.ExStyle & 0x20);
            });
        }

        [Fact]
        public void AutoClosingMessageBoxClosesItself()
        {
            var watch = Stopwatch.StartNew();
            // With closeBoxes false nothing else closes the box, so it has to close itself after
            // 500 ms, and the elapsed time bounds that on both sides.
            Ui.Run(() => AutoClosingMessageBox.Show("잠시만요", "test-autoclose", 500), closeBoxes: false, timeoutMs: 10000);
            Assert.InRange(watch.ElapsedMilliseconds, 400, 5000);
        }

        [Fact]
        public void ScheduledTimerDueTimeAndDailyCallback()
        {
            // The due time is the wait from now to the next occurrence of the target time: 23:00
            // to 01:00 wraps past midnight to 2 hours, 01:00 to 04:00 is 3 hours, and an equal
            // time gives a full day, not zero.
            Assert.Equal(TimeSpan.FromHours(2), ScheduledTimer.GetDueTime(TimeSpan.FromHours(23), TimeSpan.FromHours(1)));
            Assert.Equal(TimeSpan.FromHours(3), ScheduledTimer.GetDueTime(TimeSpan.FromHours(1), TimeSpan.FromHours(4)));
            Assert.Equal(TimeSpan.FromHours(24), ScheduledTimer.GetDueTime(TimeSpan.FromHours(5), TimeSpan.FromHours(5)));

            var fired = new ManualResetEventSlim();
            new ScheduledTimer().SetTime(DateTime.Now.AddSeconds(1).TimeOfDay, () => fired.Set());
            Assert.True(fired.Wait(5000));
        }

        [Fact]
        public void CookiesAreSharedByBothHostsAndMemoryIsReleased()
        {
            NaverCookie.SetCookieContainer("NID=abc; SES=xyz");
            // One cookie string fills a single container that serves both hosts.
            Assert.Same(NaverCookie.cookieContainerM, NaverCookie.cookieContainerA);
            var cookies = NaverCookie.cookieContainerA.GetCookies(new Uri("https://atower.searchad.naver.com/auth"));
            Assert.Equal("abc", cookies["NID"].Value);
            Assert.Equal("xyz", cookies["SES"].Value);
            Assert.Equal(2, NaverCookie.cookieContainerM.GetCookies(new Uri("https://manage.searchad.naver.com/")).Count);
            // MinimizeRelease has nothing to assert; it only has to return without throwing.
            Win32.MinimizeRelease();
        }
    }
}

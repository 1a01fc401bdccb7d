using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalmeRex.common;
using Xunit;

namespace DalmeRex.Tests
{
    public class ImportTests
    {
        [Fact]
        public void BackupsAreListedRestoredAndDeletedOneCheckAtATime()
        {
            Session.KU_ID = "member1";
            var second = Path.Combine(Stub.State, "backup", "member1", "naver", "20261210");
            Directory.CreateDirectory(second);
            File.WriteAllText(Path.Combine(second, "info.txt"), "2026-12-10 백업\n");
            var restored = Path.Combine(Ui.DataPath, "bid_naver.log");
            var backedUp = File.ReadAllText(Path.Combine(Stub.State, "backup", "member1", "naver", "20261201", "bid_naver.log"));
            File.Delete(restored);

            string[] listed = null, afterDelete = null;
            int checkedCount = -1;
            int step = 0;
            Ui.Run(() => Ui.Call(new MainForm(), "menu_import_Click", null, EventArgs.Empty), onForm: f =>
            {
                if (!(f is ImportForm import) || !import.Visible) return;
                var list = Ui.Field<ListView>(import, "listView1");
                var ok = Ui.Field<Button>(import, "btn_ok");
                if (step == 0)
                {
                    listed = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "/" + i.SubItems[2].Text).ToArray();
                    list.Items[1].Checked = true;
                    list.Items[0].Checked = true;
                    checkedCount = list.CheckedItems.Count;
                    Ui.Call(import, "btn_ok_Click", ok, EventArgs.Empty);
                    step = 1;
                }
                else if (step == 1 && ok.Enabled && ok.Text == "복원하기" && File.Exists(restored))
                {
                    Ui.Call(import, "btn_del_Click", ok, EventArgs.Empty);
                    step = 2;
                }
                else if (step == 2 && ok.Enabled && ok.Text == "복원하기")
                {
                    afterDelete = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray();
                    import.Close();
                }
            }, timeoutMs: 60000);

            Assert.Equal(new[] { "2026-12-01 백업/20261201", "2026-12-10 백업/20261210" }, listed);
            Assert.Equal(1, checkedCount);
            Assert.Equal(backedUp, File.ReadAllText(restored));
            Assert.Equal(new[] { "20261210" }, afterDelete);
            Assert.False(Directory.Exists(Path.Combine(Stub.State, "backup", "member1", "naver", "20261201")));
        }
    }
}

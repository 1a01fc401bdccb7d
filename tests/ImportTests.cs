/*
 * Runs the backup import dialog from the main window's menu against two backups of one member,
 * with cross-thread control access set to throw. The onForm callback is called as forms change and
 * steps through listing and checking, restoring the first backup, deleting it and restoring the
 * second, whose listed file cannot be delivered. The asserts then check the listing, that only one
 * item stayed checked, that the restored file still holds the first backup and that the deleted
 * backup's folder is gone.
 */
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
            // The second backup's info file gives the name the dialog lists for it.
            var second = Path.Combine(Stub.State, "backup", "member1", "naver", "20261210");
            Directory.CreateDirectory(second);
            File.WriteAllText(Path.Combine(second, "info.txt"), "2026-12-10 백업\n");
            // a file it lists that the server can't deliver (404)
            Directory.CreateDirectory(Path.Combine(second, "bid_naver.log"));
            var restored = Path.Combine(Ui.DataPath, "bid_naver.log");
            var backedUp = File.ReadAllText(Path.Combine(Stub.State, "backup", "member1", "naver", "20261201", "bid_naver.log"));
            // The restored file is removed first, so its existence later proves the restore wrote
            // it.
            File.Delete(restored);

            string[] listed = null, afterDelete = null;
            int checkedCount = -1;
            int step = 0;
            // as under a debugger on Windows: a control touched off its own thread throws (first
            // finalize the forms earlier tests left, which the finalizer thread would touch)
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Control.CheckForIllegalCrossThreadCalls = true;
            var seen = Ui.Run(() => Ui.Call(new MainForm(), "menu_import_Click", null, EventArgs.Empty), onForm: f =>
            {
                if (!(f is ImportForm import) || !import.Visible) return;
                var list = Ui.Field<ListView>(import, "listView1");
                var ok = Ui.Field<Button>(import, "btn_ok");
                if (step == 0)
                {
                    listed = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "/" + i.SubItems[2].Text).ToArray();
                    // Checking the second item and then the first leaves only one checked, since
                    // the dialog keeps a single check at a time.
                    list.Items[1].Checked = true;
                    list.Items[0].Checked = true;
                    checkedCount = list.CheckedItems.Count;
                    Ui.Call(import, "btn_ok_Click", ok, EventArgs.Empty);
                    step = 1;
                }
                else if (step == 1 && ok.Enabled && ok.Text == "복원하기" && File.Exists(restored))
                {
                    // Once the button is enabled again with its label back and the file exists,
                    // the first restore is over, and the delete removes the still-checked first
                    // backup.
                    Ui.Call(import, "btn_del_Click", ok, EventArgs.Empty);
                    step = 2;
                }
                else if (step == 2 && ok.Enabled && ok.Text == "복원하기")
                {
                    afterDelete = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray();
                    // After the delete the second backup is item 0, so its restore is what fails.
                    list.Items[0].Checked = true;
                    Ui.Call(import, "btn_ok_Click", ok, EventArgs.Empty);
                    step = 3;
                }
                else if (step == 3 && ok.Enabled && ok.Text == "복원하기")
                {
                    import.Close();
                }
            }, timeoutMs: 60000);
            // Cross-thread checking is turned off again so later tests run as before.
            Control.CheckForIllegalCrossThreadCalls = false;

            Assert.Equal(new[] { "2026-12-01 백업/20261201", "2026-12-10 백업/20261210" }, listed);
            Assert.Equal(1, checkedCount);
            // restored, and kept by the failed restore of the second backup, which says so
            Assert.Equal(backedUp, File.ReadAllText(restored));
            Assert.StartsWith("복원에 실패했습니다", seen.Last());
            Assert.Equal(new[] { "20261210" }, afterDelete);
            Assert.False(Directory.Exists(Path.Combine(Stub.State, "backup", "member1", "naver", "20261201")));
        }
    }
}

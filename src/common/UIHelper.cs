/*
 * Static WinForms helpers: build a string dictionary from alternating key and value arguments,
 * bind such a dictionary or a ComboBoxData list to a combo box, build a context menu from label,
 * handler and tag tuples, and fill a list view row's sub-items from a DataBid. CreateDictionary's
 * result can feed the dictionary BindComboBox overload, whose Key and Value member names match the
 * dictionary's KeyValuePair entries. UpdateItem adds 32 sub-items whether or not the DataBid is
 * null, so rows keep the same column count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DalmeRex.common
{
    internal class UIHelper
    {
        /// <summary>
        /// Reads values as key, value, key, value: ("1", "One", "2", "Two") gives 1 to One and 2 to
        /// Two. With an odd count the last value is dropped, since the loop stops at Length−1; a
        /// repeated key makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> CreateDictionary(params string[] values)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            for (int i = 0; i < values.Length - 1; i += 2)
                dict.Add(values[i], values[i + 1]);
            return dict;
        }

        public static void BindComboBox(ComboBox comboBox, Dictionary<string, string> dict)
        {
            // BindingSource lists the dictionary's KeyValuePair entries, so the combo box shows
            // each Value and SelectedValue returns the matching Key.
            comboBox.DataSource = new BindingSource(dict, null);
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
        }

        public static void BindComboBox(ComboBox comboBox, List<ComboBoxData> dataList)
        {
            // DisplayMember and ValueMember name properties that binding reads from each
            // ComboBoxData item in the list.
            comboBox.DataSource = dataList;
            comboBox.DisplayMember = "Text";
            comboBox.ValueMember = "Value";
        }

        /// <summary>
        /// Adds one item per tuple in argument order and stores the tag on the item, so one shared
        /// handler can tell items apart through the sender's Tag. Handlers are attached to MouseUp
        /// rather than Click, so choosing an item with the keyboard does not run them.
        /// </summary>
        public static ContextMenuStrip Build(params (string labelText, MouseEventHandler handler, object tag)[] items)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (var (labelText, handler, tag) in items)
            {
                var item = new ToolStripMenuItem(labelText) { Tag = tag };
                item.MouseUp += handler;
                menu.Items.Add(item);
            }
            return menu;
        }


        /// <summary>
        /// Appends sub-items to objItem in place and returns that same item; existing sub-items are
        /// not cleared, so a second call on one item adds another 32 cells. The BackColor checks
        /// run in order and later ones win: with Green and Red both set the row is red, and BgColor
        /// overrides both.
        /// </summary>
        public static ListViewItem UpdateItem(ListViewItem objItem, DataBid obj)
        {
            try
            {
                // Sub-items are added in the list view's column order, so the filled and the empty
                // branch must add the same columns in the same order; a null obj gets 32 empty
                // strings.
                if (obj != null)
                {
                    if (obj.Bold)
                    {
                        objItem.Font = new Font(objItem.Font, FontStyle.Bold);
                    }
                    if (obj.Green)
                    {
                        objItem.BackColor = Color.YellowGreen;
                    }
                    if (obj.Red)
                    {
                        objItem.BackColor = Color.Red;
                    }
                    if (obj.BgColor)
                    {
                        objItem.BackColor = Color.Bisque;
                    }
                    if (obj.Gray)
                    {
                        objItem.ForeColor = System.Drawing.Color.Teal;
                    }

                    // 광고 그룹
                    objItem.SubItems.Add(obj.Type);                         // 매칭타입
                    objItem.SubItems.Add(obj.NccAdgroupId);                 // NccAdgroupId
                    objItem.SubItems.Add(obj.NccKeywordId);                 // NccKeywordId
                    objItem.SubItems.Add(obj.InspectStatus);                // 승인상태
                    objItem.SubItems.Add(obj.StatusReason2);                // 검수의견
                    objItem.SubItems.Add(obj.Keyword);                      // 키워드   
                    objItem.SubItems.Add(obj.View);                         // 쇼핑 View
                    objItem.SubItems.Add(obj.BidAmt.ToString());            // 입찰
                    objItem.SubItems.Add(obj.CpcPrice.ToString());          // 광고비
                    objItem.SubItems.Add(obj.MaxPrice.ToString());          // 상한금액      
                    objItem.SubItems.Add(obj.MinPrice.ToString());          // 하한금액      
                    objItem.SubItems.Add(obj.GapValue.ToString());          // 간격
                    objItem.SubItems.Add(obj.Range.ToString());             // 등락폭
                    objItem.SubItems.Add(obj.Order.ToString());             // 순위
                    objItem.SubItems.Add(obj.CurrentOrder.ToString());      // 현재 순위 
                    objItem.SubItems.Add(obj.P1.ToString());      // 1페이지
                    objItem.SubItems.Add(obj.P2.ToString());      // 2페이지
                    objItem.SubItems.Add(obj.P3.ToString());      // 3페이지
                    objItem.SubItems.Add(obj.P4.ToString());      // 4페이지
                    objItem.SubItems.Add(obj.P5.ToString());      // 5페이지
                    objItem.SubItems.Add(obj.P6.ToString());      // 6페이지
                    objItem.SubItems.Add(obj.P7.ToString());      // 7페이지
                    objItem.SubItems.Add(obj.P8.ToString());      // 8페이지
                    objItem.SubItems.Add(obj.P9.ToString());      // 9페이지
                    objItem.SubItems.Add(obj.P10.ToString());      // 10페이지
                    objItem.SubItems.Add(obj.P11.ToString());      // 11페이지                  
                    objItem.SubItems.Add(obj.P12.ToString());      // 12페이지        
                    objItem.SubItems.Add(obj.P13.ToString());      // 13페이지        
                    objItem.SubItems.Add(obj.P14.ToString());      // 14페이지        
                    objItem.SubItems.Add(obj.P15.ToString());      // 15페이지        
                    // MOrder and RegCode come after the fifteen per-page values and close the 32
                    // columns.
                    objItem.SubItems.Add(obj.MOrder.ToString());             // 모바일 순위
                    objItem.SubItems.Add(obj.RegCode.ToString());             // 상태코드                

                }
                else
                {
                    // 광고 그룹 
                    objItem.SubItems.Add(""); //타입
                    objItem.SubItems.Add(""); //Ad그룹
                    objItem.SubItems.Add(""); //광고키워드
                    objItem.SubItems.Add(""); //승인상태
                    objItem.SubItems.Add(""); //검수의견
                    objItem.SubItems.Add(""); //그룹메인쇼핑키워드  
                    objItem.SubItems.Add(""); //쇼핑 View                  
                    objItem.SubItems.Add(""); //현재입찰가               
                    objItem.SubItems.Add(""); //광고비단가        
                    objItem.SubItems.Add(""); //상한금액
                    objItem.SubItems.Add(""); //하한금액
                    objItem.SubItems.Add(""); //간격
                    objItem.SubItems.Add(""); //등락폭
                    objItem.SubItems.Add(""); //목표순위
                    objItem.SubItems.Add(""); //오늘순위
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add("");
                    objItem.SubItems.Add(""); //m순위   
                    objItem.SubItems.Add(""); //상태코드
                }
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                // Only ArgumentOutOfRangeException is caught; the item is then returned with the
                // sub-items added before the throw, and any other exception reaches the caller.
                System.Console.WriteLine(e.ToString());
            }
            return objItem;

        }
    }
}

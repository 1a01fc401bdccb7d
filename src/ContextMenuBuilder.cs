/*
 * Builds a ContextMenuStrip with one item per (text, handler) pair, in argument order, and wires
 * each handler to that item's MouseUp event.
 */
using System.Windows.Forms;

namespace DalmeRex
{
    public static class ContextMenuBuilder
    {
        public static ContextMenuStrip Build(params (string text, MouseEventHandler handler)[] items)
        {
            var menu = new ContextMenuStrip();

            foreach (var (text, handler) in items)
            {
                var item = new ToolStripMenuItem(text);
                item.MouseUp += handler;
                menu.Items.Add(item);
            }

            return menu;
        }
    }
}

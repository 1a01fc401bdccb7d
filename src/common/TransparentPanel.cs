/*
 * A Panel that adds an extended window style bit when its window is created, paints no background
 * of its own, and on each resize asks its parent to repaint the area it covers, children included.
 */
using System;
using System.Windows.Forms;

namespace DalmeRex.common
{
    internal class TransparentPanel : System.Windows.Forms.Panel
    {
        protected override CreateParams CreateParams
        {
            get
            {

                var param = base.CreateParams;

                param.ExStyle = param.ExStyle | 0x20;

                return param;

            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            if (this.Parent == null) return;
            var rc = new System.Drawing.Rectangle(this.Location, this.Size);
            this.Parent.Invalidate(rc, true);
        }
        
    }
}

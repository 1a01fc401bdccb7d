/*
 * Turns the protected DoubleBuffered property of any Control on or off through reflection, because
 * callers outside the control's class cannot set it directly.
 */
using System.Reflection;
using System.Windows.Forms;

namespace DalmeRex
{
    public static class ControlExtensions
    {
        public static void DoubleBuffering(this Control control, bool enable)
        {
            var doubleBufferPropertyInfo = control.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            doubleBufferPropertyInfo.SetValue(control, enable, null);
        }
    }
}

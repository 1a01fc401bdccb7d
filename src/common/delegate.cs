/*
 * Declares stCallBackDelegate, a callback type that takes no arguments and returns nothing.
 */
using System.Windows.Forms;

namespace DalmeRex.common {
    public delegate void stCallBackDelegate();
}

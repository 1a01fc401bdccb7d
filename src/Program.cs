using DalmeRex.common;
using System;
using System.Windows.Forms;

namespace DalmeRex
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm mainForm = new MainForm();

            // Add the event handler for handling UI thread exceptions to the event.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            // Exceptions escaping Run are routed to the same handler; all four catches behave
            // identically.
            try
            {
                Application.Run(mainForm);
            }
            catch (OutOfMemoryException ox)
            {
                Application_ThreadException(null, new System.Threading.ThreadExceptionEventArgs(ox));
            }
            catch (ArgumentOutOfRangeException ax)
            {
                Application_ThreadException(null, new System.Threading.ThreadExceptionEventArgs(ax));
            }
            catch(IndexOutOfRangeException idx)
            {
                Application_ThreadException(null, new System.Threading.ThreadExceptionEventArgs(idx));
            }
            catch(Exception ex)
            {
                Application_ThreadException(null, new System.Threading.ThreadExceptionEventArgs(ex));
            }
        }

        /// <summary>
        /// Handle the UI exceptions by showing a dialog box, and asking the user whether
        /// or not they wish to abort execution.
        /// </summary>
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception exc = e.Exception;
            Console.WriteLine(exc.ToString());
            if (MessageBox.Show(
                string.Format("웁스~~ 에러 발생.\r\n\r\n{0}\r\n예를 누르시면 에러레포트가 키워드업에 전달됩니다. \r\n" +
                "아니오는 에러를 무시합니다.", exc.Message),
                    " Error", MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.No)
            {
                Application.Exit();
            }
            else
            {
                MainForm.errorReport(exc.ToString());
            }
        }



    }
}

using System;
using System.Threading;
using System.Windows.Forms;
using iTunBack.Common.UtilityTools;
using iTunBack.UI;

namespace iTunBack
{
    static class Program
    {
        /// <summary>
        /// 程序入口：记录未处理的界面异常，只允许运行一个实例，显示主窗体
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.ThreadException += new ThreadExceptionEventHandler(MiroLio.WSLog.GetException);
            // Another copy already runs: it has been brought to the front, so this one ends.
            if (SingleInstanceService.MutexPreviousInstance())
            {
                return;
            }
            iTunbackMainForm mainForm = new iTunbackMainForm();
            // The handle is published for the next copy, which reads it to bring this window forward.
            ShareMemUtil.WriteHandle("SyromexTORDEREX", mainForm.Handle);
            Application.Run(mainForm);
        }
    }
}

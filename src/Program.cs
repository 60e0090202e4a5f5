/*
 * Starts the form on an STA thread and passes the command-line arguments on, so the form can
 * decide whether to keep running.
 */
using System;
using System.Windows.Forms;

namespace ExcelMerge
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args));
        }
    }
}

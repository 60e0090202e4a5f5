/*
 * Static helpers for a WinForms program: a machine identifier read through WMI, a file picker, an
 * image download shown in a PictureBox, and a form POST. The helpers share no state. The
 * identifier, picker and POST helpers return an empty string when they fail or are cancelled. The
 * image helper shows nothing on failure.
 */
using System;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace hangNamespace
{
    public class hang
    {
        /// <summary>
        /// 处理器ID加第一块硬盘的序列号,WMI不可用时返回空串。
        /// </summary>
        public static string getCPUHardDiskSN()
        {
            string sn = "";
            try
            {
                // The processor query runs first, so the result is the processor ID followed
                // directly by the disk serial, with no separator.
                foreach (string query in new string[] { "SELECT ProcessorId FROM Win32_Processor", "SELECT SerialNumber FROM Win32_DiskDrive" })
                {
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                    {
                        foreach (ManagementObject mo in searcher.Get())
                        {
                            foreach (PropertyData property in mo.Properties)
                            {
                                // A null property value adds nothing. Each value is trimmed before
                                // it is appended.
                                sn += (property.Value ?? "").ToString().Trim();
                            }
                            // Leaving after the first returned object means only the first
                            // processor and the first disk are counted.
                            break;
                        }
                    }
                }
                return sn;
            }
            catch (Exception)
            {
                // A failure in the disk query discards the processor ID already gathered.
                return "";
            }
        }

        /// <summary>
        /// 打开文件对话框,返回所选文件的路径,取消时返回空串。
        /// </summary>
        public static string OpenFileDialog(string filter)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = filter;
                // Cancel, or any result other than OK, yields an empty string.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
            }
        }

        /// <summary>
        /// 下载网络图片并显示在图片框中,可在后台线程调用。
        /// </summary>
        public static void PictureBoxLoadImage(PictureBox pb, string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // The MemoryStream is left open because Image.FromStream needs its stream for
                    // as long as the image lives.
                    Image image = Image.FromStream(new MemoryStream(client.DownloadData(url)));
                    // Invoke runs the assignment on the control's UI thread and waits for it. It
                    // throws if the window handle is gone, and that case is caught below.
                    pb.Invoke(new MethodInvoker(delegate { pb.Image = image; }));
                }
            }
            catch (Exception)
            {
                // 网络不通或窗口已关闭时不显示图片
            }
        }

        /// <summary>
        /// 以指定编码POST表单数据,返回应答文本,请求失败时返回空串。
        /// </summary>
        public static string Post(string url, string data, Encoding encoding)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = encoding;
                    // The caller must pass data that is already URL-encoded.
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    return client.UploadString(url, data);
                }
            }
            catch (WebException)
            {
                // Only WebException is turned into an empty string. Other exception types reach
                // the caller.
                return "";
            }
        }
    }
}

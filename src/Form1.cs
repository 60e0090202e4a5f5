/*
 * Lets a user make an image's background transparent. The form continues only when the first
 * command-line argument is "-hangsoftware"; otherwise it exits during Load. After a normal load, a
 * background thread fills the picture box. Once the form is shown, a one-minute timer fires a
 * single usage post. Conversion treats the colour at pixel (1,1) as the background and writes a
 * PNG next to the source file.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Text;
using System.Management;
using System.Reflection;
using System.Text.RegularExpressions;
using hangNamespace;
using System.Security.Cryptography;


namespace ExcelMerge
{
    public partial class Form1 : Form
    {

        private String[] args;

        private Object missing = Missing.Value;
        private string thisPath = Application.StartupPath;

        private string cpuSNorUSBID = "";

        private static string thisExeName = Path.GetFileName(Application.ExecutablePath);
        /// <summary>
        /// Text before the last dot of the executable's file name, e.g. "Tool.exe" gives "Tool"; it
        /// becomes the suffix of the usage post.
        /// </summary>
        private static string thisName = thisExeName.Substring(0, thisExeName.LastIndexOf("."));
        private static string iniFilePath = Regex.Replace(Application.ExecutablePath, @"\.exe$", ".ini", RegexOptions.IgnoreCase);

        private bool isRegister = true;
        private string regeditKey = "ZendeTecKey001";
        private string cpuHardDiskSN = hang.getCPUHardDiskSN();
        private string pathStringTxt = Regex.Replace(Application.ExecutablePath, @"\.exe$", ".txt", RegexOptions.IgnoreCase);
        /// <summary>
        /// The arguments are kept so Form1_Load can check the first one.
        /// </summary>
        public Form1(String[] args)
        {
            this.args = args;
            

            InitializeComponent();
        }

        private void btn_ChooseImage_Click(object sender, EventArgs e)
        {
            tb_ImagePath.Text = "";
            string path = hang.OpenFileDialog("图片格式(*.jpg,*.bmp,*.png,*.gif,*.jpeg)|*.jpg;*.bmp;*.png;*.gif;*.jpeg");
            tb_ImagePath.Text = path;
        }
        private void btn_Convert_Click(object sender, EventArgs e)
        {
            string oPath = tb_ImagePath.Text.Trim();
            // The dot is unescaped and [b-p] covers every letter of jpg, bmp, png, gif and jpeg in
            // either case, so "a.jpeg" or "a.JPG" becomes "a" and then "a_new.png". Paths with other
            // endings keep them, e.g. "a.tif_new.png".
            string nPath = Regex.Replace(oPath, ".[b-p]{3,4}$", "", RegexOptions.IgnoreCase);
            nPath += "_new.png";
            // A missing file or an empty box does nothing and shows no message.
            if (File.Exists(oPath))
            {
                // The image is copied into a new bitmap, which is edited and saved; both are
                // disposed before the message box appears.
                using (Image image = Image.FromFile(oPath))
                using (Bitmap bitmap = new Bitmap(image))
                {
                    // Pixel (1,1) is taken as the background colour, so an image less than two
                    // pixels wide or high throws here.
                    Color color = bitmap.GetPixel(1, 1);
                    // Only pixels exactly equal to that colour become fully transparent; near
                    // shades stay opaque.
                    bitmap.MakeTransparent(color);
                    // The name ends in .png, but no format is passed; for a bitmap built in
                    // memory, GDI+ falls back to the PNG encoder, so the alpha channel is kept.
                    bitmap.Save(nPath);
                }
                MessageBox.Show("转换成功!");
            }
        }

        private void ThreadLoadImage()
        {
            hang.PictureBoxLoadImage(this.weixinQRCodePb, "http://www.toolsite.example/softwareUpdate/weixinpay.png");
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The return skips the image thread on this path.
            if (args.Length == 0 || args[0] != "-hangsoftware")
            {
                Hide();
                this.ShowInTaskbar = false;
                Application.Exit();
                return;
            }
            Thread t = new Thread(new ThreadStart(ThreadLoadImage));
            // As a background thread it cannot keep the process alive after the form closes.
            t.IsBackground = true;
            t.Start();
        }
        private void ti_ZendetecUsageCount_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so the post runs once per run, one minute after Shown.
            this.ti_ZendetecUsageCount.Stop();
            hang.Post("http://www.toolsite.example/php/usagecount.php", "machinename=" + this.cpuHardDiskSN + "_" + thisName, Encoding.UTF8);
        }

        private void Form1_Shown(object sender, EventArgs e)
        {

            // Started in Shown, so the early exit in Load never starts it.
            this.ti_ZendetecUsageCount.Start();
        }

        private void JustNumberKeys(KeyPressEventArgs e)
        {
            // Backspace stays allowed alongside the digits.
            if (e.KeyChar != (char)Keys.Back)
            {
                if (!(e.KeyChar >= '0' & e.KeyChar <= '9'))
                {
                    e.Handled = true;
                }
            }
        }
    }
}

/*
 * Tests Form1 by running the program's Main through reflection on a dedicated STA thread. A
 * polling WinForms timer waits for the form to become visible, then runs a test step on that
 * thread and closes the form. The tests read and drive private controls by field name. Dialogs are
 * handled by a second timer that must be armed before the click that opens them. Network calls go
 * through WebRequest.DefaultWebProxy, which points at a local fake site or at a closed port.
 */
using ExcelMerge;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class Form1Tests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own empty folder, which
    /// Dispose deletes.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public Form1Tests()
    {
        Directory.CreateDirectory(dir);
        // The author's site is reached through a proxy on 127.0.0.1; where no test's Site listens, its port is closed.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
        // Stopping the listener at once leaves the chosen port closed, so requests made without a
        // Site fail quickly instead of reaching the network.
        closed.Stop();
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void Start_OpensWindowOnlyWithHangsoftware()
    {
        bool shown = false;
        // With no arguments the step must never run. Main has to return on its own, or the Join in
        // RunProgram fails after 60 seconds.
        RunProgram(new string[0], form => shown = true);
        Assert.False(shown);

        string title = null, usage = null;
        RunProgram(new[] { "-hangsoftware" }, form =>
        {
            title = form.Text;
            usage = Field<TextBox>(form, "textBox2").Text;
        });
        Assert.Equal("图片底色透明转换工具 v1.0", title);
        Assert.StartsWith("使用说明", usage);
    }

    [Fact]
    public void Choose_PutsChosenPathOrNothingOnCancel()
    {
        string image = Path.Combine(dir, "a.png");
        File.WriteAllBytes(image, new byte[0]);
        string chosen = null, cancelled = null;
        RunProgram(new[] { "-hangsoftware" }, form =>
        {
            WhenDialogOpens(dialog =>
            {
                // The path typed into the focused control is what the dialog returns. The file
                // exists but is empty because only its path is checked.
                dialog.ActiveControl.Text = image;
                dialog.AcceptButton.PerformClick();
            });
            Field<Button>(form, "btn_ChooseImage").PerformClick();
            chosen = Field<TextBox>(form, "tb_ImagePath").Text;

            // The watcher is armed before the click because PerformClick stays inside the dialog's
            // modal loop, and that loop is where the timer ticks.
            WhenDialogOpens(dialog => dialog.CancelButton.PerformClick());
            Field<Button>(form, "btn_ChooseImage").PerformClick();
            cancelled = Field<TextBox>(form, "tb_ImagePath").Text;
        });
        Assert.Equal(image, chosen);
        Assert.Equal("", cancelled);
    }

    [Fact]
    public void Convert_MakesColourOfPixel11TransparentAndSkipsMissingFile()
    {
        string image = Path.Combine(dir, "a.bmp");
        using (Bitmap bitmap = Filled(Color.White))
        {
            // Every pixel except (2,3) is white, so the colour at (1,1) is white. The red pixel is
            // the one that must survive.
            bitmap.SetPixel(2, 3, Color.Red);
            bitmap.Save(image, ImageFormat.Bmp);
        }
        // The copy with an upper-case extension checks that the extension case is accepted and
        // that the output is still named b_new.png.
        string upper = Path.Combine(dir, "b.BMP");
        File.Copy(image, upper);
        string message = null;
        RunProgram(new[] { "-hangsoftware" }, form =>
        {
            WhenDialogOpens(dialog =>
            {
                // Mono's message box draws its text itself and keeps it in msgbox_text.
                message = (string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                dialog.Close();
            });
            Field<TextBox>(form, "tb_ImagePath").Text = image;
            Field<Button>(form, "btn_Convert").PerformClick();

            // The second success box only needs closing.
            WhenDialogOpens(dialog => dialog.Close());
            Field<TextBox>(form, "tb_ImagePath").Text = upper;
            Field<Button>(form, "btn_Convert").PerformClick();

            // No dialog watcher is armed here. If the missing file opened a message box, nothing
            // would close it and the run would time out.
            Field<TextBox>(form, "tb_ImagePath").Text = Path.Combine(dir, "missing.bmp");
            Field<Button>(form, "btn_Convert").PerformClick();
        });
        Assert.Equal("转换成功!", message);
        // The exact list shows one _new.png per converted file and no output for the missing one.
        Assert.Equal(new[] { "a.bmp", "a_new.png", "b.BMP", "b_new.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
        using (Bitmap result = new Bitmap(Path.Combine(dir, "a_new.png")))
        {
            // Both white pixels, the corner and (1,1), become fully transparent.
            Assert.Equal(0, result.GetPixel(0, 0).A);
            Assert.Equal(0, result.GetPixel(1, 1).A);
            Assert.Equal(Color.Red.ToArgb(), result.GetPixel(2, 3).ToArgb());
        }
    }

    [Fact]
    public void QrCode_ShowsTheImageTheSiteServes()
    {
        // Creating the Site repoints the default proxy, so the form's download is served by the
        // local listener.
        using (Site site = new Site())
        {
            Color shown = Color.Empty;
            RunProgram(new[] { "-hangsoftware" }, form =>
            {
                PictureBox pb = Field<PictureBox>(form, "weixinQRCodePb");
                // DoEvents lets the Invoke from the download thread run on this UI thread. The
                // loop waits up to 20 seconds in 50 ms steps.
                for (DateTime until = DateTime.Now.AddSeconds(20); pb.Image == null && DateTime.Now < until; Thread.Sleep(50))
                {
                    Application.DoEvents();
                }
                shown = pb.Image == null ? Color.Empty : ((Bitmap)pb.Image).GetPixel(1, 1);
            });
            Assert.Equal(Site.QrColour.ToArgb(), shown.ToArgb());
            // The trailing space is the empty GET body. The full URL appears because requests
            // reach a proxy.
            Assert.Contains("GET http://www.toolsite.example/softwareUpdate/weixinpay.png ", site.Requests());
        }
    }

    [Fact]
    public void UsageCount_PostsMachineNameOnceAndStopsTimer()
    {
        using (Site site = new Site())
        {
            bool startedOnShown = false, stoppedOnTick = false;
            RunProgram(new[] { "-hangsoftware" }, form =>
            {
                System.Windows.Forms.Timer timer = Field<System.Windows.Forms.Timer>(form, "ti_ZendetecUsageCount");
                startedOnShown = timer.Enabled;
                // The tick handler is called directly rather than waiting for the timer's
                // interval.
                Tick(form);
                stoppedOnTick = !timer.Enabled;
            });
            Assert.True(startedOnShown);
            Assert.True(stoppedOnTick);
            // WMI may give an empty identifier, in which case the expected name starts with the
            // underscore.
            string machineName = hangNamespace.hang.getCPUHardDiskSN() + "_" + Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            // Exactly one POST proves the count is sent once.
            Assert.Equal(new[] { "POST http://www.toolsite.example/php/usagecount.php machinename=" + machineName },
                site.Requests().Where(r => r.StartsWith("POST")));
        }
    }

    [Fact]
    public void UsageCount_SiteDownDoesNotThrow()
    {
        // With no Site the proxy port is closed. The test passes only if the failed post raises
        // nothing out of Main.
        RunProgram(new[] { "-hangsoftware" }, Tick);
    }

    private static T Field<T>(Form1 form, string name)
    {
        // If the field name does not exist, GetField returns null and this throws
        // NullReferenceException.
        return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    private static void Tick(Form1 form)
    {
        // An exception raised by the handler arrives wrapped in TargetInvocationException.
        typeof(Form1).GetMethod("ti_ZendetecUsageCount_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    private static Bitmap Filled(Color colour)
    {
        Bitmap bitmap = new Bitmap(4, 4);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.Clear(colour);
        }
        return bitmap;
    }

    // Runs Program.Main with args on a UI thread of its own; once Form1 shows, step runs on that
    // thread and then the window closes.
    private static void RunProgram(string[] args, Action<Form1> step)
    {
        // Failures on the UI thread are stored here and rethrown on the test thread after Join.
        Exception error = null;
        Thread ui = new Thread(() =>
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form1 form = Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // The timer is stopped before the step so that message pumping inside the step
                // cannot start the step again.
                timer.Stop();
                try
                {
                    step(form);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                // Closing the main form ends the message loop, so Main returns.
                form.Close();
            };
            timer.Start();
            try
            {
                // Main is found as a non-public static method, and its exceptions arrive wrapped
                // by Invoke.
                typeof(Form1).Assembly.GetType("ExcelMerge.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
            }
            catch (Exception ex)
            {
                error = ex;
            }
            // Under Mono a timer outlives its thread's message loop and would tick in the next run's.
            timer.Dispose();
        });
        // A background thread cannot keep the test process alive if the program hangs. WinForms
        // dialogs need an STA thread.
        ui.IsBackground = true;
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        Assert.True(ui.Join(60000), "the program did not end");
        if (error != null) throw error;
    }

    // Acts on the next window that opens over Form1 (the open-file dialog or a message box).
    private static void WhenDialogOpens(Action<Form> act)
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is Form1) && f.Visible);
            if (dialog == null) return;
            // Disposing on the first match makes act run once. A window opened by act itself is
            // not handled.
            timer.Dispose();
            act(dialog);
        };
        timer.Start();
    }

    // The author's site as the program reaches it through the proxy: a listener on 127.0.0.1
    // that answers a GET with a PNG and a POST with "1", keeping each request's method, address and body.
    private sealed class Site : IDisposable
    {
        public static readonly Color QrColour = Color.FromArgb(255, 10, 200, 30);
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<string> requests = new List<string>();

        public Site()
        {
            listener.Start();
            // This replaces the closed-port proxy set in the test constructor for every later
            // request that uses the default proxy.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string[] Requests()
        {
            lock (requests) return requests.ToArray();
        }

        public void Dispose()
        {
            // Stopping the listener makes AcceptTcpClient throw, which ends the Serve loop through
            // the catch below.
            listener.Stop();
        }

        private void Serve()
        {
            MemoryStream png = new MemoryStream();
            using (Bitmap qr = Filled(QrColour))
            {
                qr.Save(png, ImageFormat.Png);
            }
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                        // The request line splits into method, target and protocol version.
                        // Through a proxy the target is the full URL.
                        string[] line = reader.ReadLine().Split(' ');
                        int length = 0;
                        for (string header = reader.ReadLine(); header != ""; header = reader.ReadLine())
                        {
                            // Fifteen characters skip the header name and colon. int.Parse accepts
                            // the leading space that follows.
                            if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(header.Substring(15));
                        }
                        char[] body = new char[length];
                        // The body is read as ASCII characters, so the character count equals the
                        // byte count given in Content-Length.
                        reader.ReadBlock(body, 0, length);
                        lock (requests) requests.Add(line[0] + " " + line[1] + " " + new string(body));
                        // A GET receives the 4x4 PNG. Any other method receives the text "1".
                        byte[] reply = line[0] == "GET" ? png.ToArray() : Encoding.ASCII.GetBytes("1");
                        // Content-Length and Connection: close tell WebClient where the reply ends
                        // before the using block closes the socket.
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nConnection: close\r\nContent-Length: " + reply.Length + "\r\n\r\n");
                        client.GetStream().Write(head, 0, head.Length);
                        client.GetStream().Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }
    }
}

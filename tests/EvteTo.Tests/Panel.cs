using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>
    /// The program as Program.Main starts it (Form1 on its own UI thread), on a new machine (no
    /// Settings.xml, no TouchCal.Dat), with both boards on loopback at the ports of the .config.
    /// The program is static at heart (MessageMgr, Settings, CountArea), so one runs per test run.
    /// </summary>
    public sealed class Panel : IDisposable
    {
        public const string HardDisk = "\\Hard Disk\\";
        public readonly Board Scb = new Board(5005, 5006);
        public readonly Board Ipb = new Board(5002, 5003);
        public Form1 Form;
        public MainUi Ui;
        public ScannerState StartState;
        public System.Drawing.Bitmap StartScreen, FailedScreen, AliveScreen;
        public int StartTimeout;
        public byte[] ScbUpload, IpbUpload, IpbMeters;
        public bool IdleMenu;
        readonly ManualResetEvent m_shown = new ManualResetEvent(false);

        public Panel()
        {
            Directory.CreateDirectory(HardDisk);
            Directory.CreateDirectory("\\Windows");
            foreach (string f in new[] { "Settings.xml", "TouchCal.Dat", "AltParams.txt", "MaintenanceInterval.txt" })
                File.Delete(HardDisk + f);
            Exception failed = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    Form = new Form1();
                    Form.Shown += (s, e) => m_shown.Set();
                    Application.Run(Form);
                }
                catch (Exception e) { failed = e; m_shown.Set(); }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (!m_shown.WaitOne(30000)) throw new TimeoutException("Form1 not shown");
            if (failed != null) throw new Exception("start failed", failed);
            Ui = (MainUi)Field(Form, "m_mainui");
            // What the start showed before any board report, for the start test. With no
            // TouchCal.Dat, touch calibration runs first and then the init screen.
            WaitUntil(() => Field(Ui, "m_picturebox") != null);
            StartState = OnUi(() => Ui.GetScannerState());
            StartScreen = InitScreen();
            // 120 s pass with no board report: the start-up timer fires.
            System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)Field(Ui, "m_timer");
            StartTimeout = OnUi(() => timer.Enabled ? timer.Interval : 0);
            OnUi(() => typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(timer, new object[] { EventArgs.Empty }));
            FailedScreen = InitScreen();
            // Then the boards come up: each connects, is greeted with ImAlive and answers it.
            Scb.Connect();
            Ipb.Connect();
            Scb.WaitFor(ScannerMessage.ImAlive);
            Ipb.WaitFor(ScannerMessage.ImAlive);
            object failedBox = OnUi(() => Field(Ui, "m_picturebox"));
            Scb.Send(ScannerMessage.ImAlive, 8);
            Ipb.Send(ScannerMessage.ImAlive, 8);
            WaitUntil(() => Field(Ui, "m_picturebox") != failedBox);
            AliveScreen = InitScreen();
            // The first Idle report, as every board start ends; what it asked for, for the start test.
            Idle();
            ScbUpload = Scb.WaitFor(ScannerMessage.FileUploadCmd);
            IpbUpload = Ipb.WaitFor(ScannerMessage.FileUploadCmd);
            IpbMeters = Ipb.WaitFor(ScannerMessage.GetPerformanceMeterReq);
            IdleMenu = OnUi(() => Field(Ui, "m_scanidle") != null);
        }

        System.Drawing.Bitmap InitScreen()
        {
            return OnUi(() => (System.Drawing.Bitmap)((PictureBox)Field(Ui, "m_picturebox")).Image.Clone());
        }

        /// <summary>Runs f on the UI thread, after the messages already queued there.</summary>
        public T OnUi<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public void OnUi(Action a)
        {
            Form.Invoke(a);
        }

        /// <summary>Polls cond on the UI thread until it holds.</summary>
        public void WaitUntil(Func<bool> cond, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!OnUi(cond))
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not met");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Taps the point (x, y) of root's client area as the stylus does: the topmost visible
        /// control there gets MouseDown, Click and MouseUp, in that order, as WinForms raises them.
        /// </summary>
        public void Tap(Control root, int x, int y)
        {
            OnUi(() =>
            {
                Control c = root;
                System.Drawing.Point pt = new System.Drawing.Point(x, y);
                for (Control child; (child = c.GetChildAtPoint(pt, GetChildAtPointSkip.Invisible)) != null; c = child)
                    pt = new System.Drawing.Point(pt.X - child.Left, pt.Y - child.Top);
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
                Raise(c, "OnMouseDown", e);
                Raise(c, "OnClick", EventArgs.Empty);
                Raise(c, "OnMouseUp", e);
            });
        }

        static void Raise(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        public static object Field(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            object target = o is Type ? null : o;
            for (; t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null) return fi.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Brings the panel to the Idle menu, as the board's first Idle report does.</summary>
        public void Idle()
        {
            // Handling an Idle report ends with the meter request to the IPB; until then the Idle
            // menu may still be rebuilt, even when the panel was Idle already.
            int meters = Ipb.Received(ScannerMessage.GetPerformanceMeterReq).Count;
            Scb.Send(ScannerMessage.ScannerState, 12, (8, (int)ScannerState.Idle));
            WaitUntil(() => Ui.GetScannerState() == ScannerState.Idle && Ipb.Received(ScannerMessage.GetPerformanceMeterReq).Count > meters);
        }

        public void Dispose()
        {
        }
    }

    [CollectionDefinition("panel")]
    public class PanelCollection : ICollectionFixture<Panel> { }
}

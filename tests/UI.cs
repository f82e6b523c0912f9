using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls.Tests
{
    /// <summary>
    /// Drives shown controls as a user would: pumps the message loop, sends keys to the focused
    /// control and sends mouse messages to a control's window procedure.
    /// </summary>
    internal static class UI
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        private static readonly Thread UIThread = StartUIThread();

        private static Thread StartUIThread()
        {
            Thread thread = new Thread(delegate ()
            {
                foreach (Action action in Work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Runs a test's body on the one thread that owns every window, and rethrows its failure.
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                Work.Add(delegate
                {
                    try
                    {
                        body();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        {
                            form.Dispose();
                        }
                        done.Set();
                    }
                });
                done.WaitOne();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static void Pump(int milliseconds = 50)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            while (DateTime.Now < end);
        }

        public static Form Show(Form form)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(20, 20);
            form.Show();
            form.Activate();
            Pump(200);
            return form;
        }

        private const BindingFlags Any = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly Type XplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");

        /// <summary>
        /// The control that has the keyboard focus (an inner part of a combo box, say).
        /// </summary>
        public static Control FocusedControl
        {
            get { return Control.FromHandle((IntPtr)XplatUI.GetMethod("GetFocus", Any).Invoke(null, null)); }
        }

        /// <summary>
        /// Hands a key message to the focused window as the message loop does: pre-processing
        /// (command and dialog keys) first, then the window procedure.
        /// </summary>
        private static void Post(int msg, int wParam)
        {
            Control target = FocusedControl;
            Message m = Message.Create(target.Handle, msg, (IntPtr)wParam, (IntPtr)1);
            if (msg == WM_KEYUP || !target.PreProcessMessage(ref m))
            {
                WndProc(target, m);
            }
            Pump(10);
        }

        /// <summary>
        /// Presses and releases one key; a printable character also sends its WM_CHAR.
        /// </summary>
        public static void Key(Keys key, char ch = '\0')
        {
            Post(WM_KEYDOWN, (int)key);
            if (ch != '\0')
            {
                Post(WM_CHAR, ch);
            }
            Post(WM_KEYUP, (int)key);
        }

        /// <summary>
        /// Focuses the control and types the text one key at a time.
        /// </summary>
        public static void Type(Control control, string text)
        {
            control.Focus();
            Pump();
            foreach (char ch in text)
            {
                Key(char.IsLetterOrDigit(ch) ? (Keys)char.ToUpperInvariant(ch) : Keys.None, ch);
            }
            Pump();
        }

        /// <summary>
        /// Focuses the control and types letters and digits through the application's own message
        /// loop, which makes each key's character and hands keys to a shown drop-down that holds
        /// the keyboard (Mono).
        /// </summary>
        public static void TypeInLoop(Control control, string text)
        {
            control.Focus();
            Pump();
            Type msgType = XplatUI.Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo post = XplatUI.GetMethod("PostMessage", Any, null, new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
            ApplicationContext loop = new ApplicationContext();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
            int next = 0;
            timer.Tick += delegate
            {
                if (next == text.Length)
                {
                    timer.Dispose();
                    loop.ExitThread();
                    return;
                }
                char ch = text[next++];
                foreach (int msg in new[] { WM_KEYDOWN, WM_KEYUP })
                {
                    post.Invoke(null, new object[] { FocusedControl.Handle, Enum.ToObject(msgType, msg), (IntPtr)char.ToUpperInvariant(ch), (IntPtr)1 });
                }
            };
            timer.Start();
            Application.Run(loop);
            Pump();
        }

        public static void Send(Control control, int msg, Point p, int buttons = 0)
        {
            WndProc(control, Message.Create(control.Handle, msg, (IntPtr)buttons, (IntPtr)((p.Y << 16) | (p.X & 0xFFFF))));
            Pump(20);
        }

        private static void WndProc(Control control, Message m)
        {
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { m });
        }

        public static void Move(Control control, Point p)
        {
            Send(control, WM_MOUSEMOVE, p);
        }

        public static void Click(Control control, Point p)
        {
            Send(control, WM_MOUSEMOVE, p);
            Send(control, WM_LBUTTONDOWN, p, 1);
            Send(control, WM_LBUTTONUP, p);
        }

        public static void DoubleClick(Control control, Point p)
        {
            Click(control, p);
            Send(control, WM_LBUTTONDBLCLK, p, 1);
            Send(control, WM_LBUTTONUP, p);
        }

        public static void Drag(Control control, Point from, Point to)
        {
            Send(control, WM_MOUSEMOVE, from);
            Send(control, WM_LBUTTONDOWN, from, 1);
            Send(control, WM_MOUSEMOVE, to, 1);
            Send(control, WM_LBUTTONUP, to);
        }
    }
}

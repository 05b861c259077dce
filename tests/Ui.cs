using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The controls share one display, one pointer and one keyboard.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalrator.ExtendedCSharpItems.Tests
{
    /// <summary>
    /// Puts controls on a shown form and hands them keys and clicks: keys through the controls'
    /// own handlers, as a key press reaches them, and real pointer and modifier input through
    /// xdotool.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Application.Run hands each key message to PreProcessControlMessage before it is
        /// dispatched, and DoEvents does not; this filter does it for the pump below.
        /// </summary>
        class KeyLoop : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg < 0x100 || m.Msg > 0x106)
                    return false;
                Control c = Control.FromHandle(m.HWnd);
                return c != null && c.PreProcessControlMessage(ref m) == PreProcessControlState.MessageProcessed;
            }
        }

        static Ui()
        {
            Application.AddMessageFilter(new KeyLoop());
        }

        public static Form Show(params Control[] controls)
        {
            Form f = new Form();
            f.StartPosition = FormStartPosition.Manual;
            f.Location = new Point(0, 0);
            f.ClientSize = new Size(600, 400);
            f.Controls.AddRange(controls);
            f.Show();
            f.Activate();
            Pump(200);
            return f;
        }

        public static void Pump(int ms)
        {
            Stopwatch w = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            } while (w.ElapsedMilliseconds < ms);
        }

        public static object Call(Control c, string method, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(c, args);
        }

        /// <summary>Types the text through OnKeyPress; a key that the control lets through is
        /// inserted, as the text box would.</summary>
        public static void Type(TextBoxBase box, string text)
        {
            foreach (char ch in text)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(ch);
                Call(box, "OnKeyPress", e);
                if (!e.Handled)
                {
                    if (ch == '\b')
                    {
                        if (box.SelectionLength == 0 && box.SelectionStart > 0)
                            box.Select(box.SelectionStart - 1, 1);
                        box.SelectedText = "";
                    }
                    else
                        box.SelectedText = ch.ToString();
                }
            }
        }

        public static KeyEventArgs KeyDown(Control c, Keys key)
        {
            KeyEventArgs e = new KeyEventArgs(key);
            Call(c, "OnKeyDown", e);
            return e;
        }

        /// <summary>Runs xdotool with the arguments and lets the form take the input.</summary>
        public static void X(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                p.WaitForExit();
            Pump(300);
        }

        /// <summary>A click with Ctrl held; each step is taken in turn, so that the key is down
        /// when the button's release is handled.</summary>
        public static void CtrlClick(string at)
        {
            X(at + " keydown ctrl");
            X("click 1");
            X("keyup ctrl");
        }

        /// <summary>xdotool's words that move the pointer to a point of the control.</summary>
        public static string At(Control c, Point p)
        {
            Point s = c.PointToScreen(p);
            return "mousemove " + s.X + " " + s.Y;
        }
    }
}

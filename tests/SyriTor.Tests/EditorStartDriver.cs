using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SyriTor.Tests
{
    /// <summary>
    /// Runs inside the editor's own process, which EditorStartTests starts from a launcher in the
    /// install folder (so Application.StartupPath is that folder): it runs Program.Main and plays
    /// a scenario on the UI thread, printing what it sees as "key=value" lines.
    /// </summary>
    public static class EditorStartDriver
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private static readonly List<KeyValuePair<Func<bool>, Action>> steps = new List<KeyValuePair<Func<bool>, Action>>();
        private static int next;
        private static DateTime readyAt;

        public static int Run(string[] args)
        {
            new Thread(() => { Thread.Sleep(80000); Print("error", "timeout at step " + next); Environment.Exit(3); }) { IsBackground = true }.Start();
            typeof(EditorStartDriver).GetMethod(args[1], Any).Invoke(null, null);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) => Tick();
            timer.Start();
            Application.ThreadException += (s, e) => Fail(e.Exception);
            typeof(Program).GetMethod("Main", Any).Invoke(null, null);
            Print("main", "returned " + Program.successLogIn);
            return 0;
        }

        private static void Step(Func<bool> ready, Action act)
        {
            steps.Add(new KeyValuePair<Func<bool>, Action>(ready, act));
        }

        /// <summary>
        /// A step acts from the message loop, not inside the tick (Mono holds a timer's ticks while
        /// one runs), so a step that opens a modal dialog lets the next steps run in its loop. What
        /// a step throws reaches Application.ThreadException.
        /// </summary>
        private static void Tick()
        {
            if (next < steps.Count && DateTime.Now >= readyAt && steps[next].Key())
            {
                Action act = steps[next++].Value;
                SynchronizationContext.Current.Post(_ => act(), null);
            }
        }

        private static void Fail(Exception ex)
        {
            Print("error", ex.ToString().Replace('\n', ' '));
            Environment.Exit(2);
        }

        private static void Print(string key, object value)
        {
            Console.WriteLine(key + "=" + value);
            Console.Out.Flush();
        }

        private static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        private static MainForm Editor()
        {
            MainForm mf = Open<MainForm>();
            return mf != null && MainForm.m_DataSet != null ? mf : null;
        }

        /// <summary>A left click as the window system delivers it; a disabled control gets none.</summary>
        private static void Click(Control c)
        {
            Click(c, c.Width / 2, c.Height / 2);
        }

        private static void Click(Control c, int x, int y = 15)
        {
            readyAt = DateTime.Now.AddMilliseconds(400);
            foreach (int msg in new[] { 0x0200, 0x0201, 0x0202 })
            {
                object[] m = { Message.Create(c.Handle, msg, (IntPtr)(msg == 0x0201 ? 1 : 0), (IntPtr)((y << 16) | x)) };
                if (c.Enabled && c.Visible)
                {
                    typeof(Control).GetMethod("WndProc", Any).Invoke(c, m);
                }
            }
        }

        private static void XDoTool(string arguments)
        {
            Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }).WaitForExit();
            readyAt = DateTime.Now.AddMilliseconds(500);
        }

        private static void RegisterScenario()
        {
            Func<string, Control> reg = name => TestApp.Field<Control>(Open<Register>(), name);
            Action<string, string, string> confirm = (company, email, sn) =>
            {
                reg("te_company").Text = company;
                reg("te_email").Text = email;
                reg("te_SN").Text = sn;
                Click(reg("simpleButtonConfirm"));
            };
            Action<string> answer = key =>
            {
                Print(key, TestApp.Field<Control>(Open<MessageBoxB>(), "labelControl1").Text);
                Click(TestApp.Field<Control>(Open<MessageBoxB>(), "peOK"));
            };
            Step(() => Open<Register>() != null, () => confirm("", "user@example.com", "AAAA-BBBB-CCCC-DDDD"));
            Step(() => Open<MessageBoxB>() != null, () => answer("company"));
            Step(() => Open<MessageBoxB>() == null, () => confirm("ACME", "not-an-email", "AAAA-BBBB-CCCC-DDDD"));
            Step(() => Open<MessageBoxB>() != null, () => answer("email"));
            Step(() => Open<MessageBoxB>() == null, () => confirm("ACME", "user@example.com", "ABCD-EFGH-IJKL-MNOP"));
            Step(() => true, () =>
            {
                Print("sn", TestApp.Field<ErrorProvider>(Open<Register>(), "errorProvider1").GetError(reg("te_SN")));
                Print("regFiles", Directory.GetFiles(Application.StartupPath + "/CompanyInfo", "*.reg").Length);
                Click(reg("simpleButtonCancel"));
            });
        }

        private static void StartScenario()
        {
            FieldInfo splash = typeof(Splasher).GetField("m_SplashForm", Any);
            bool splashFirst = false, register = false;
            new Thread(() =>
            {
                for (; ; Thread.Sleep(10))
                {
                    Form s = (Form)splash.GetValue(null);
                    splashFirst |= s != null && s.Visible && !Application.OpenForms.OfType<MainForm>().Any(f => f.Visible);
                    register |= Application.OpenForms.OfType<Register>().Any();
                }
            }) { IsBackground = true }.Start();
            Step(() => Editor() != null || Open<Register>() != null, () =>
            {
                if (Editor() == null)
                {
                    Print("start", "register");
                    Environment.Exit(0);
                }
                CheckTrial trial = new CheckTrial(Application.StartupPath);
                Print("start", "splash " + splashFirst + " " + (splash.GetValue(null) == null) + " register " + register
                    + " startPage " + Editor().xuc_startPage.Visible + " " + Editor().xuc_sp_container.Visible
                    + " oldSchedule " + Directory.Exists(Application.StartupPath + "/FTPServer/SCHEDULE/old"));
                Print("trial", trial.IsExistReg() + " " + trial.CheckData());
                trial.GetRegInfo();
                Print("expires", trial.IsRegisterApp() + " " + trial.ExpiredTime.ToString("o"));
                Environment.Exit(0);
            });
        }

        private static void WindowScenario()
        {
            // The control panel's glyphs: minimise at 50-90, maximise/restore 90-130, close 130-180.
            Func<Control> panel = () => Editor().xuc_formTopBorder.xuc_controlPanel;
            Func<Size, string> wh = z => z.Width + "x" + z.Height;
            Action<string> size = key => Print(key, wh(Editor().Size) + " " + wh(Editor().xuc_sp_container.xuc_sp_template.Size));
            Point from = Point.Empty, before = Point.Empty;
            Step(() => Editor() != null, () => { Print("screen", wh(Screen.PrimaryScreen.WorkingArea.Size)); size("started"); Click(panel(), 110); });
            Step(() => true, () => { size("restored"); Click(TestApp.Field<Control>(Editor().xuc_startPage, "pictureEditSelect")); });
            Step(() => true, () => { size("step1"); Click(panel(), 110); });
            Step(() => true, () => { size("maximised"); Click(panel(), 110); });
            Step(() => true, () =>
            {
                size("restoredAgain");
                before = Editor().Location;
                from = Editor().xuc_formTopBorder.PointToScreen(new Point(300, 25));
                XDoTool("mousemove " + from.X + " " + from.Y + " mousedown 1");
            });
            Step(() => true, () => XDoTool("mousemove " + (from.X + 80) + " " + (from.Y + 40)));
            Step(() => true, () => XDoTool("mouseup 1"));
            Step(() => true, () => { Print("moved", wh((Size)Editor().Location - (Size)before)); Click(panel(), 70); });
            Step(() => true, () => Click(panel(), 150));
        }

        private static void StepsScenario()
        {
            Func<XUC_StepPage_Container> c = () => Editor().xuc_sp_container;
            Func<string, Control> start = name => TestApp.Field<Control>(Editor().xuc_startPage, name);
            Action<string, Func<Control>> then = (key, button) => Step(() => true, () =>
            {
                Control page = new Control[] { c().xuc_sp_template, c().xuc_sp_edit, c().xuc_sp_schedule, c().xuc_sp_output }.FirstOrDefault(p => p.Visible && c().Visible);
                Print(key, MainForm.pageIndex + " " + (page == null ? "start" : page.Name) + " next " + c().pictureEditNext.Enabled
                    + " previous " + c().pictureEditPrevious.Enabled + " return " + (c().Controls.GetChildIndex(c().peScheduleReturn) < c().Controls.GetChildIndex(c().pictureEditPrevious))
                    + " bar " + c().xuc_sp_stepBar.leftOffset);
                Click(button());
            });
            Step(() => Editor() != null, () => Click(start("pictureEditSelect")));
            foreach (string key in new[] { "select", "next1", "next2" })
            {
                then(key, () => c().pictureEditNext);
            }
            foreach (string key in new[] { "next3", "previous1", "previous2", "previous3" })
            {
                then(key, () => c().pictureEditPrevious);
            }
            then("previous4", () => start("pictureEditSchedule"));
            then("schedule", () => c().pictureEditNext);
            then("scheduleNext", () => c().pictureEditPrevious);
            then("schedulePrevious", () => c().peScheduleReturn);
            then("return", () => { Environment.Exit(0); return null; });
        }
    }
}

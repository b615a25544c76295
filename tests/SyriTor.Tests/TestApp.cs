using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SyriTor.Tests
{
    /// <summary>
    /// Shared by the tests: the program works beside its exe (Application.StartupPath, which Mono
    /// takes from the command line), so a test points the command line at a temp program folder;
    /// and the forms' designer-wired handlers and controls are private, so tests reach them by name.
    /// </summary>
    internal static class TestApp
    {
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        private static readonly string[] RunnerArgs = Environment.GetCommandLineArgs();

        /// <summary>Application.StartupPath becomes the folder.</summary>
        internal static void StartIn(string folder)
        {
            mono_runtime_set_main_args(1, new[] { folder + "/SyriTor.exe" });
            // MainForm keeps in a static the Language.txt path of the first start that touched it
            typeof(MainForm).GetField("language", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, folder + "\\Language.txt");
        }

        /// <summary>What MainForm_Load leaves in the shared state: new collections, the schedule holding DefaultItem.</summary>
        internal static void Loaded()
        {
            MainForm.m_DataSet = new System.Data.DataSet();
            MainForm.StaticTextDI = new Dictionary<string, SyriTor.PackageCore.StaticTextEdit>();
            MainForm.scheduleItemList = new List<SyriTor.PackageCore.ScheduleItem> { MainForm.DefaultItem };
            MainForm.scheduleItemLoadList = new List<SyriTor.PackageCore.ScheduleItem>();
            MainForm.plsDictionary = new Dictionary<string, string>();
            MainForm.resourceFileList = new List<ResourceFile>();
        }

        /// <summary>Back to the runner's own command line.</summary>
        internal static void Restore()
        {
            mono_runtime_set_main_args(RunnerArgs.Length, RunnerArgs);
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        internal static object Call(object owner, string name, params object[] arguments)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, arguments);
        }

        /// <summary>Pumps the UI (timers, invokes) until done, failing after 60 seconds.</summary>
        internal static void WaitFor(Func<bool> done)
        {
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            while (!done())
            {
                Xunit.Assert.True(watch.Elapsed.TotalSeconds < 60, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}

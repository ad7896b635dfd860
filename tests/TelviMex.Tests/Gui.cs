using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelviMex.Tests
{
    /// <summary>
    /// Runs window tests on their own STA thread and reaches the forms' private members.
    /// </summary>
    static class Gui
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Get<T>(object obj, string field)
        {
            return (T)obj.GetType().GetField(field, All).GetValue(obj);
        }

        public static object Call(object obj, string method, params object[] args)
        {
            MethodInfo m = obj.GetType().GetMethods(All).First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(obj, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>
        /// Lets posted BeginInvoke calls and the file watcher's events arrive.
        /// </summary>
        public static void Pump(int milliseconds = 300)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The program's settings, past the first-run upgrade and without the exit question.
        /// </summary>
        public static TelviMex.Cow.TelviMexCfg Config(string initDir)
        {
            TelviMex.Cow.TelviMexCfg cfg = TelviMex.Cow.TelviMexCfg.Default;
            cfg.IsFirstRun = false;
            cfg.ShowExitConfirm = false;
            cfg.InitDir = initDir;
            return cfg;
        }

        /// <summary>
        /// Answers every dialog that opens over the main window (message boxes included) with the
        /// given result, and records the text of each one's controls.
        /// </summary>
        [ThreadStatic]
        static System.Windows.Forms.Timer answering;

        public static System.Collections.Generic.List<string> Answer(DialogResult answer)
        {
            var seen = new System.Collections.Generic.List<string>();
            if (answering != null)
                answering.Stop();
            var timer = answering = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (o, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Modal) continue;
                    seen.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                    f.DialogResult = answer;
                }
            };
            timer.Start();
            return seen;
        }

        /// <summary>
        /// Pumps until the condition holds or ten seconds have passed.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Pump(100);
            return condition();
        }

        static readonly string tempRoot = Path.Combine(Path.GetTempPath(), "telvimex-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A new folder holding the named files, each with its name as content.
        /// </summary>
        public static string TempDir(params string[] files)
        {
            string dir = Path.Combine(tempRoot, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in files)
                File.WriteAllText(Path.Combine(dir, file), file);
            return dir;
        }

        /// <summary>
        /// The main window, shown, on the folder, in detail view with the menus' usual modes.
        /// </summary>
        public static TelviMex.Cow.MainForm Show(string dir)
        {
            TelviMex.Cow.TelviMexCfg cfg = Config(dir);
            cfg.AutoTagShow = false;
            cfg.ListSortWithType = true;
            cfg.TagDispStyle = 1;
            cfg.SideBar = 1;
            cfg.ListView = (int)View.Details;
            cfg.StatusBarShow = cfg.NaviBarShow = cfg.FilterBarShow = true;
            TelviMex.Cow.MainForm form = new TelviMex.Cow.MainForm();
            form.Show();
            Pump();
            return form;
        }

        public static ListViewItem Row(ListView lv, string text)
        {
            return lv.Items.Cast<ListViewItem>().SingleOrDefault(i => i.Text == text);
        }

        public static string[] Names(ListView lv)
        {
            return lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }
    }
}

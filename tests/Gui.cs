using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace K2000DFB.Tests
{
    /// <summary>
    /// Runs the windows of the tests on one STA thread, as the program runs them on its own, and
    /// drives them as a user would.
    /// </summary>
    static class Gui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Gui()
        {
            Thread thread = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// The folder that ExperimentDatabase keeps its files in, under the test's HOME.
        /// </summary>
        internal static string BaseDir
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GEO2011DFB"; }
        }

        /// <summary>
        /// Starts the main window in simulate mode, with expdb as its experiment file and culture
        /// as the window thread's culture when given, runs body on the window's thread and closes
        /// the window.
        /// </summary>
        internal static void WithMain(Action<K200DFBForm> body, string expdb = null, string culture = null)
        {
            Run(() =>
            {
                CultureInfo before = Thread.CurrentThread.CurrentCulture;
                if (culture != null)
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                }
                if (expdb != null)
                {
                    Directory.CreateDirectory(BaseDir);
                    File.WriteAllText(BaseDir + @"\expdb.xml", expdb);
                }
                ModBusController.SimulateMode_ = true;
                K200DFBForm form = new K200DFBForm();
                try
                {
                    form.Show();
                    Assert.True(WaitFor(() => K200DFBForm.MainForm == form && form.ModBus != null));
                    body(form);
                }
                finally
                {
                    form.Close();
                    form.Dispose();
                    Thread.CurrentThread.CurrentCulture = before;
                }
            });
        }

        internal static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Handles the window's events until condition holds, or for at most seconds.
        /// </summary>
        internal static bool WaitFor(Func<bool> condition, double seconds = 15)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        internal static void Pump(double seconds)
        {
            WaitFor(() => false, seconds);
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        internal static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
        }

        internal static void Type(Control root, string name, string text)
        {
            Find<TextBox>(root, name).Text = text;
        }

        internal static void Menu(K200DFBForm form, string name)
        {
            ((ToolStripMenuItem)form.MainMenuStrip.Items[name]).PerformClick();
        }

        /// <summary>
        /// Calls open, which shows a modal dialog of type T, and once the dialog is shown runs act
        /// on it; a dialog that act leaves open is closed. What act throws is thrown here.
        /// </summary>
        internal static void WithDialog<T>(Action open, Action<T> act) where T : Form
        {
            Exception error = null;
            bool ran = false;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 50;
                timer.Tick += (sender, e) =>
                {
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (dialog == null)
                    {
                        return;
                    }
                    timer.Stop();
                    ran = true;
                    try
                    {
                        act(dialog);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                };
                timer.Start();
                open();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            Assert.True(ran, typeof(T).Name + " was not shown");
        }

        internal static bool LogHas(K200DFBForm form, string text)
        {
            return Find<ListBox>(form, "listBoxActivity").Items.Cast<string>().Any(line => line.Contains(text));
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ObveVik.Tests
{
    /// <summary>
    /// Runs Form1 on a UI thread of its own, as the program does, on an enclosure file for the
    /// Marvell stand-in, and drives it as a user would: through its controls and by pressing the
    /// buttons of the dialogs it opens.
    /// </summary>
    sealed class FormDriver : IDisposable
    {
        public readonly string Enclosure = Path.GetTempFileName();
        public readonly Form1 Form;

        // One UI thread serves every test: Mono posts the continuations of async code to the
        // thread that made the first control, for the whole process.
        private static readonly List<Exception> errors = new List<Exception>();
        private static readonly Control ui = StartUiThread();

        private static Control StartUiThread()
        {
            Control control = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                Application.ThreadException += (sender, e) => errors.Add(e.Exception);
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            return control;
        }

        /// <summary>
        /// Opens Form1 on the enclosure text given (none: no enclosure file) and waits until the
        /// device menu is filled.
        /// </summary>
        public FormDriver(string enclosure)
        {
            if (enclosure == null)
            {
                File.Delete(Enclosure);
            }
            else
            {
                File.WriteAllText(Enclosure, enclosure);
            }
            Environment.SetEnvironmentVariable("MARVELL_ENCLOSURE", Enclosure);

            Form = On(() => new Form1());
            Do(Form.Show);
            WaitUntil(() => Menu("deviceMenu").Items.Count > 0 && Application.OpenForms.Count == 1);
        }

        /// <summary>Runs f on the UI thread and returns its result.</summary>
        public T On<T>(Func<T> f)
        {
            return (T)ui.Invoke(f);
        }

        /// <summary>Queues a, which may open a modal dialog, on the UI thread.</summary>
        public void Do(Action a)
        {
            ui.BeginInvoke(a);
        }

        public T WaitFor<T>(Func<T> probe) where T : class
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            T value;
            while ((value = On(probe)) == null)
            {
                if (DateTime.Now > until)
                {
                    string open = On(() => string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)));
                    throw new TimeoutException("timed out with these forms open: " + open);
                }
                Thread.Sleep(50);
            }
            return value;
        }

        public void WaitUntil(Func<bool> condition)
        {
            WaitFor(() => condition() ? "" : null);
        }

        public Control Find(string name)
        {
            return Form.Controls.Find(name, true)[0];
        }

        public ComboBox Menu(string name)
        {
            return (ComboBox)Find(name);
        }

        public string Text(string name)
        {
            return On(() => Find(name).Text);
        }

        /// <summary>The entries of one of Form1's menus, as it displays them.</summary>
        public string[] Entries(string menu)
        {
            return On(() => Menu(menu).Items.Cast<object>().Select(Menu(menu).GetItemText).ToArray());
        }

        /// <summary>Chooses an entry of one of Form1's menus.</summary>
        public void Choose(string menu, string entry)
        {
            string[] entries = Entries(menu);
            Xunit.Assert.Contains(entry, entries);
            int index = Array.IndexOf(entries, entry);
            Do(() => Menu(menu).SelectedIndex = index);
        }

        public void Click(string button)
        {
            Do(() => ((Button)Find(button)).PerformClick());
        }

        /// <summary>Waits for an open dialog of exactly the type T.</summary>
        public T Dialog<T>() where T : Form
        {
            return WaitFor(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.GetType() == typeof(T) && f.Visible));
        }

        public static string TextIn(Form dialog, string name)
        {
            return (string)dialog.Invoke((Func<string>)(() => dialog.Controls.Find(name, true)[0].Text));
        }

        /// <summary>
        /// Presses the dialog's button whose label is the Strings key given, and waits for the
        /// dialog to close unless the button leaves it open.
        /// </summary>
        public void Press(Form dialog, string key, bool closes = true)
        {
            Button button = On(() => AllButtons(dialog).First(b => b.Visible && b.Text == LocalizedString.Get(key)));
            Do(button.PerformClick);
            if (closes)
            {
                WaitUntil(() => !dialog.Visible);
            }
        }

        private static IEnumerable<Button> AllButtons(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => c is Button ? new[] { (Button)c } : AllButtons(c));
        }

        /// <summary>Lets the 10 s polling timer tick once now.</summary>
        public void Tick()
        {
            Do(() =>
            {
                object timer = typeof(Form1).GetField("pollingTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
                typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
            });
        }

        public string Call(string method, params object[] args)
        {
            return (string)typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
        }

        /// <summary>Closes the window once no dialog is open, and fails on any error the UI thread met.</summary>
        public void Dispose()
        {
            WaitUntil(() => Application.OpenForms.Count == 1);
            // The process ends with the window; here the next test goes on, so its polling stops too.
            On(() => Call("StopPollingStatus"));
            On(() => { Form.Close(); return 0; });
            File.Delete(Enclosure);
            Exception[] met = errors.ToArray();
            errors.Clear();
            Xunit.Assert.Empty(met);
        }
    }
}

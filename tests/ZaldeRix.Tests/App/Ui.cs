using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZaldeRix.Tests.App
{
    /// <summary>Drives the screens as a user would: clicks, pumps the message loop, answers dialogs.</summary>
    internal static class Ui
    {
        /// <summary>
        /// Searches all descendants and returns the first control with that name.
        /// </summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            Control[] found = root.Controls.Find(name, true);
            Assert.True(found.Length > 0, "no control named " + name);
            return (T)found[0];
        }

        public static void Click(Control root, string name)
        {
            Control control = Find<Control>(root, name);
            // Buttons use PerformClick. Other controls get the protected OnClick through
            // reflection, which raises Click as a real click would. Pumping afterwards lets queued
            // work from the handlers run.
            if (control is IButtonControl button)
                button.PerformClick();
            else
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Pump();
        }

        /// <summary>Calls one of a screen's own event handlers, as the event it is wired to would.</summary>
        public static object Invoke(object target, string method, params object[] args)
        {
            // No argument types are passed, so a method name with several overloads cannot be
            // resolved here.
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Assert.True(info != null, "no method " + method);
            object result = info.Invoke(target, args);
            Pump();
            return result;
        }

        public static T Field<T>(object target, string name)
        {
            FieldInfo info = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Assert.True(info != null, "no field " + name);
            return (T)info.GetValue(target);
        }

        public static IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control inner in Descendants(child))
                    yield return inner;
            }
        }

        public static void Pump(int milliseconds = 0)
        {
            // The do-while always runs DoEvents at least once. Pump(0) pumps exactly once; a
            // positive value keeps pumping with 10 ms pauses until that much time has passed.
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                if (milliseconds > 0)
                    System.Threading.Thread.Sleep(10);
            }
            while (DateTime.Now < until);
        }

        /// <summary>
        /// Pumps between checks, so work that the UI thread must do can progress while waiting.
        /// </summary>
        public static void WaitUntil(Func<bool> condition, int milliseconds = 20000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, "timed out");
                Pump(20);
            }
        }
    }

    /// <summary>
    /// Answers the modal windows that open while it lives, in order, each with the next action:
    /// a message box is answered by setting its DialogResult. The captions seen are kept. A window
    /// that opens when no answer is left is cancelled, so that the test fails instead of hanging.
    /// </summary>
    internal sealed class ModalAnswers : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread and also inside a modal dialog's own
        /// message loop, so it can answer while ShowDialog blocks.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly Queue<Action<Form>> answers;
        private readonly HashSet<Form> known = new HashSet<Form>();

        public ModalAnswers(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            // Forms already open are recorded so that only windows opened later get answered.
            foreach (Form form in Application.OpenForms)
                known.Add(form);
            timer.Tick += (s, e) =>
            {
                // Iterates over a copy, because answering can close a form and change OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Hidden or non-modal forms are not marked as known, so they are checked again
                    // once they show as modal.
                    if (known.Contains(form) || !form.Visible || !form.Modal)
                        continue;
                    known.Add(form);
                    Captions.Add(form.Text);
                    if (this.answers.Count > 0)
                        this.answers.Dequeue()(form);
                    else
                        form.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
        }

        public List<string> Captions { get; } = new List<string>();

        public static Action<Form> Reply(DialogResult result) => form => form.DialogResult = result;

        /// <summary>Answers Mono's file dialog: types the path as the file name and clicks Open (or Save).</summary>
        public static Action<Form> ChooseFile(string path) => form =>
        {
            var controls = Ui.Descendants(form).ToList();
            // The exact ComboBox type in editable DropDown style is taken as the file name box of
            // Mono's file dialog.
            ComboBox name = controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = path;
            controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        };

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataAcquisition.Tests
{
    /// <summary>Runs every test's window work on one long-lived UI thread.</summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in Work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { failure = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (failure != null)
                throw new Exception("UI thread failure", failure);
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while it lives, in order, and records each one's
    /// caption and message. A timer started before the modal call runs inside its message loop.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly Queue<Action<Form>> answers;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly HashSet<Form> known;
        public readonly List<string> Seen = new List<string>();
        private Exception failure;

        public Dialogs(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            timer.Interval = 50;
            timer.Tick += (s, e) => Poll();
            timer.Start();
        }

        public static Action<Form> Press(DialogResult result) => form => form.DialogResult = result;

        /// <summary>Types a path into a file dialog and accepts it.</summary>
        public static Action<Form> File(string path) => form =>
        {
            ComboBox box = All(form).OfType<ComboBox>().First(c => c.Parent == form && c.DropDownStyle == ComboBoxStyle.DropDown);
            box.Text = path;
            Button accept = All(form).OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("Save"));
            accept.PerformClick();
        };

        public static IEnumerable<Control> All(Control root) =>
            root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        public int Pending => answers.Count;

        private void Poll()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (known.Contains(form) || !form.Visible || !form.Modal)
                    continue;
                known.Add(form);
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Seen.Add(form.Text + "|" + (text?.GetValue(form) ?? form.GetType().Name));
                if (answers.Count > 0)
                {
                    Action<Form> answer = answers.Dequeue();
                    form.BeginInvoke(new Action(() =>
                    {
                        // A failing answer still closes its dialog, so the modal call returns;
                        // the failure is thrown when this answerer is disposed.
                        try { answer(form); }
                        catch (Exception e) { failure = failure ?? e; form.DialogResult = DialogResult.Cancel; }
                    }));
                }
                else
                    form.BeginInvoke(new Action(() => form.DialogResult = DialogResult.Cancel));
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            if (failure != null)
                throw new Exception("A dialog answer failed", failure);
        }
    }

    /// <summary>Reaches MainForm's private controls and fields by name.</summary>
    internal static class Reach
    {
        public static T Get<T>(this object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Raises the control's Click as a click does. PerformClick does nothing while the form is not
        /// shown: CanSelect reads every parent's own visible flag, and the form's is false.
        /// </summary>
        public static void Hit(this Control control) => control.Call("OnClick", EventArgs.Empty);

        /// <summary>Clicks the ribbon item of that name.</summary>
        public static void Hit(this MainForm form, string item) => form.Get<BarButtonItem>(item).PerformClick();

        /// <summary>The control's own Visible flag: Visible itself is false while the form is not shown.</summary>
        public static bool Shown(this Control control) => control.Get<bool>("is_visible");

        public static void Set(this object owner, string name, object value) =>
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(owner, value);

        public static object Call(this object owner, string name, params object[] args) =>
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(owner, args);
    }

    /// <summary>Builds MainForm as Program does, after resetting the saved settings.</summary>
    internal static class App
    {
        public static MainForm Start(DialogResult answer, bool resetSettings = true)
        {
            // Under Mono the first Reset of a process, before any setting is read, reloads the saved
            // values instead of the defaults.
            string unused = graphtest.Properties.Settings.Default.deviceUpdate;
            if (resetSettings)
                graphtest.Properties.Settings.Default.Reset();
            MainForm form;
            using (new Dialogs(Dialogs.Press(answer)))
                form = new MainForm();
            form.CreateControl();
            form.Call("OnLoad", EventArgs.Empty);
            return form;
        }

        /// <summary>A new file (written when lines are given) in a folder of its own under the temp folder.</summary>
        public static string TempFile(string name, params string[] lines)
        {
            string folder = Path.Combine(Path.GetTempPath(), "da-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            if (lines.Length > 0)
                File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>Captures what the program prints (the board's port writes) while the action runs.</summary>
        public static string Printed(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(original); }
            return output.ToString();
        }
    }
}

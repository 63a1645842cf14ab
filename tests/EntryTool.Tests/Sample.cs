using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EntryTool.Tests
{
    /// <summary>
    /// A fresh copy of stubs/Framework (with the built generators) in a folder of its own, which
    /// is also made the working folder, where the program keeps oP.xml.
    /// </summary>
    public sealed class Sample : IDisposable
    {
        public readonly string Root;
        public readonly string Path;

        public Sample()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(System.IO.Path.Combine(dir, "EntryTool.sln")))
                dir = Directory.GetParent(dir).FullName;
            Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "et-" + Guid.NewGuid().ToString("N"));
            Path = System.IO.Path.Combine(Root, "Framework");
            Copy(System.IO.Path.Combine(dir, "stubs", "Framework"), Path);
            Environment.CurrentDirectory = Root;
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, System.IO.Path.Combine(to, System.IO.Path.GetFileName(file)));
            foreach (string sub in Directory.GetDirectories(from))
                Copy(sub, System.IO.Path.Combine(to, System.IO.Path.GetFileName(sub)));
        }

        public string File_(string relative)
        {
            return System.IO.Path.Combine(Path, relative.Replace('\\', '/'));
        }

        /// <summary>Opens the sample as the program's main window does after Open Project.</summary>
        public F_EntryMain OpenInMainWindow(out C_ProjectET project)
        {
            F_EntryMain main = new F_EntryMain();
            project = Field<C_ProjectET>(main, "project_ET");
            project.SetProjectData("Framework", Path);
            return main;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = System.IO.Path.GetTempPath();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }
    }

    /// <summary>
    /// Answers the modal dialogs a test reaches, in order: each step gets the topmost modal form
    /// and must close it. The text of every message box seen is kept in Seen.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        readonly Queue<Action<Form>> steps;
        readonly Timer timer = new Timer();
        readonly HashSet<Form> handled = new HashSet<Form>();

        public Dialogs(params Action<Form>[] steps)
        {
            this.steps = new Queue<Action<Form>>(steps);
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        /// <summary>A step that clicks the button with this text.</summary>
        public static Action<Form> Click(string button)
        {
            return form => Button(form, button).PerformClick();
        }

        public static Button Button(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text == text)
                    return (Button)c;
                Button inner = Button(c, text);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && c.Name == name)
                    return (T)c;
                T inner = Find<T>(c, name);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        void Tick(object sender, EventArgs e)
        {
            Form top = null;
            foreach (Form form in Application.OpenForms)
                if (form.Modal && form.Visible && !form.IsDisposed)
                    top = form;
            if (top == null || handled.Contains(top))
                return;
            handled.Add(top);
            FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            Seen.Add(text != null ? (string)text.GetValue(top) : top.Text);
            Action<Form> step = steps.Count > 0 ? steps.Dequeue() : (Action<Form>)(f => f.Close());
            // Run the step from the message loop, not inside Tick, so a dialog it opens is
            // answered too.
            top.BeginInvoke(new MethodInvoker(() => step(top)));
        }

        public string All
        {
            get { return string.Join("\n---\n", Seen.ToArray()); }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}

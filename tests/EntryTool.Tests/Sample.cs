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
    /// is also made the working folder, where the program keeps oP.xml. Its Dialogs answer every
    /// modal dialog the test reaches.
    /// </summary>
    public sealed class Sample : IDisposable
    {
        public readonly string Root;
        public readonly string Path;
        public readonly Dialogs Dialogs = new Dialogs();
        public F_EntryMain Main;
        public C_ProjectET Project;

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

        public static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, System.IO.Path.Combine(to, System.IO.Path.GetFileName(file)));
            foreach (string sub in Directory.GetDirectories(from))
                Copy(sub, System.IO.Path.Combine(to, System.IO.Path.GetFileName(sub)));
        }

        /// <summary>A file of the project, given as the program names it.</summary>
        public string FilePath(string relative)
        {
            return System.IO.Path.Combine(Path, relative.Replace('\\', '/'));
        }

        public void Replace(string relative, string oldText, string newText)
        {
            string text = File.ReadAllText(FilePath(relative));
            if (!text.Contains(oldText))
                throw new ArgumentException(oldText);
            File.WriteAllText(FilePath(relative), text.Replace(oldText, newText));
        }

        /// <summary>Opens the sample in the program's shown main window, as Open Project does.</summary>
        public Sample Open()
        {
            Main = new F_EntryMain();
            Main.Show();
            Project = Field<C_ProjectET>(Main, "project_ET");
            Project.SetProjectData("Framework", Path);
            return this;
        }

        public C_DataSet Sub(string name)
        {
            return (C_DataSet)Project.SubSystemList[name];
        }

        public TabControl Tabs
        {
            get { return Field<TabControl>(Field<F_SubTableView>(Main, "projectSUB_C_V"), "tabControl_Subs"); }
        }

        public TreeView Tree
        {
            get { return Field<TreeView>(Field<F_ProjectControl>(Main, "project_Control"), "treeViewProjectInfo"); }
        }

        public C_TabPage Page(string name)
        {
            foreach (C_TabPage page in Tabs.TabPages)
                if (page.Text == name)
                    return page;
            return null;
        }

        public List<string> TabNames()
        {
            List<string> names = new List<string>();
            foreach (TabPage page in Tabs.TabPages)
                names.Add(page.Text);
            return names;
        }

        public List<string> NodeNames()
        {
            List<string> names = new List<string>();
            foreach (TreeNode node in Tree.Nodes)
            {
                names.Add(node.Text);
                foreach (TreeNode child in node.Nodes)
                    names.Add(child.Text);
            }
            return names;
        }

        public void Dispose()
        {
            if (Main != null)
                Main.Dispose();
            Dialogs.Dispose();
            Environment.CurrentDirectory = System.IO.Path.GetTempPath();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs a test reaches, in order: each step gets the topmost modal form;
    /// a form with no step left is closed. The text of every message box (the
    /// title of any other form) is kept in Seen.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
        readonly Timer timer = new Timer();
        readonly HashSet<Form> handled = new HashSet<Form>();

        public Dialogs()
        {
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public void Then(params Action<Form>[] next)
        {
            foreach (Action<Form> step in next)
                steps.Enqueue(step);
        }

        /// <summary>A step that clicks the button with this text.</summary>
        public static Action<Form> Click(string button)
        {
            return form => Find<Button>(form, b => b.Text == button).PerformClick();
        }

        public static T Find<T>(Control parent, Predicate<T> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && match((T)c))
                    return (T)c;
                T inner = Find<T>(c, match);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return Find<T>(parent, c => c.Name == name);
        }

        public static List<T> All<T>(Control parent, string name) where T : Control
        {
            List<T> found = new List<T>();
            foreach (Control c in parent.Controls)
                if (c is T && c.Name == name)
                    found.Add((T)c);
            return found;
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
            // The step runs from the message loop, not inside Tick, so a dialog it opens is
            // answered too; a form that stays open after it gets the next step.
            top.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    step(top);
                }
                catch (Exception failed)
                {
                    // A step that does not fit the form closes it, so the test fails instead of hanging.
                    Seen.Add("STEP FAILED: " + failed.Message);
                    top.Close();
                }
                handled.Remove(top);
            }));
        }

        public string Text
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

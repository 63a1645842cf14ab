/*
 * Drives New, Open and Delete Subsystem through the private handlers of the project tree control.
 * Dialogs are answered by callbacks queued with sample.Dialogs.Then and used in the order the
 * dialogs appear. The order of the Then arguments must therefore match the order of the forms and
 * message boxes, each message taking its own Click("OK"). Create and Choose build the callbacks
 * for the name form and the open form. Dialogs.Text collects the text of the dialogs shown, and
 * the tests check it together with the subsystem list, tab pages, tree nodes and written files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EntryTool.Tests
{
    /// <summary>New, Open and Delete Subsystem, as the project tree starts them.</summary>
    public class SubsystemTests
    {
        /// <summary>
        /// Returns a callback that fills the two name boxes, found by control name, and clicks OK
        /// on the New Subsystem form.
        /// </summary>
        static Action<Form> Create(string name, string shortName)
        {
            return form =>
            {
                Dialogs.Find<TextBox>(form, "textBoxSubName").Text = name;
                Dialogs.Find<TextBox>(form, "textBoxShortSubName").Text = shortName;
                Dialogs.Click("OK")(form);
            };
        }

        /// <summary>
        /// Returns a callback that selects the named subsystem in the open form's list box and
        /// clicks Open.
        /// </summary>
        static Action<Form> Choose(string name)
        {
            return form =>
            {
                Dialogs.Find<ListBox>(form, "listBoxSubsystems").SelectedItem = name;
                Dialogs.Click("Open")(form);
            };
        }

        [Fact]
        public void NewSubsystemAddsATabAndNodeAndSavesItsEightTables()
        {
            using (Sample sample = new Sample().Open())
            {
                // Field reads the private tree control from the main form by its field name.
                F_ProjectControl tree = Sample.Field<F_ProjectControl>(sample.Main, "project_Control");
                sample.Dialogs.Then(Create("Valve", "VLV"));
                Sample.Call(tree, "newSub");

                // Removing the form title leaves an empty string, so the name form was the only
                // dialog and no warning appeared.
                Assert.Equal("", sample.Dialogs.Text.Replace("New Subsystem", ""));
                Assert.Contains("Valve", sample.NodeNames());
                Assert.Equal("Valve", sample.Tabs.SelectedTab.Text);
                // The new subsystem starts with eight tables, and saving writes each of them as
                // one file in its Definition folder.
                Assert.Equal(8, sample.Sub("Valve").Tables.Count);
                sample.Project.SaveProject(false);

                Assert.Equal(8, Directory.GetFiles(sample.FilePath(@"Valve\Definition")).Length);
                string message;
                // An empty message from the reader means that the saved subsystem reads back
                // without complaint.
                C_DataSet valve = S_SubIO.SubsystemReader(sample.Path + @"\Valve", out message, false);
                Assert.Equal("", message);
                // Row 1 of the main table holds the short name, row 2 the framework version, which
                // also becomes the module revision of objects.
                Assert.Equal(new object[] { "ShortSubsystemName", "VLV" }, valve.Tables["main"].Rows[1].ItemArray);
                Assert.Equal(new object[] { "FrameworkVersion", "1.0" }, valve.Tables["main"].Rows[2].ItemArray);
                Assert.Equal("1.0", ((C_DataTable)valve.Tables["objects"]).CsvModuleRevision);
            }
        }

        [Fact]
        public void NewSubsystemRefusesADuplicateAnExistingFolderAndAnEmptyName()
        {
            using (Sample sample = new Sample().Open())
            {
                F_ProjectControl tree = Sample.Field<F_ProjectControl>(sample.Main, "project_Control");
                // A Valve folder on disk, with no such subsystem open, makes the name Valve fail
                // the folder check rather than the duplicate check.
                Directory.CreateDirectory(sample.FilePath("Valve"));
                // The seven callbacks are used in order across the two calls: "pump" matches the
                // open Pump without regard to case, Valve meets the folder, the empty name is
                // refused, and each refusal is dismissed with OK before Cancel ends.
                sample.Dialogs.Then(Create("pump", "P"), Dialogs.Click("OK"), Create("Valve", "V"), Dialogs.Click("OK"), Create("", ""), Dialogs.Click("OK"), Dialogs.Click("Cancel"));
                Sample.Call(tree, "newSub");
                Sample.Call(tree, "newSub");

                Assert.Contains("A Subsystem with the same mame already exists in this Project!", sample.Dialogs.Text);
                Assert.Contains("The Subsystem 'Valve' already exist in this Projectfolder!", sample.Dialogs.Text);
                Assert.Contains("Please enter a name for the new Subsystem!", sample.Dialogs.Text);
                // Only the two sample subsystems remain, with one tab each.
                Assert.Equal(2, sample.Project.SubSystemList.Count);
                Assert.Equal(2, sample.Tabs.TabPages.Count);
            }
        }

        [Fact]
        public void OpenSubsystemReadsAFolderOnceAndNotOneWithoutItsMainFile()
        {
            using (Sample sample = new Sample().Open())
            {
                // Motor is a copy of Pump with the file names renamed, and Broken has only an
                // empty Definition folder.
                Directory.CreateDirectory(sample.FilePath(@"Motor\Definition"));
                foreach (string file in Directory.GetFiles(sample.FilePath(@"Pump\Definition")))
                    File.Copy(file, Path.Combine(sample.FilePath(@"Motor\Definition"), Path.GetFileName(file).Replace("Pump", "Motor")));
                Directory.CreateDirectory(sample.FilePath(@"Broken\Definition"));
                F_ProjectControl tree = Sample.Field<F_ProjectControl>(sample.Main, "project_Control");
                // Three openSub calls use the queue: Motor opens; Pump, already open, gives a
                // message closed by OK; Broken gives the missing-file message closed by OK.
                sample.Dialogs.Then(Choose("Motor"), Choose("Pump"), Dialogs.Click("OK"), Choose("Broken"), Dialogs.Click("OK"));

                Sample.Call(tree, "openSub");
                Assert.Equal("speed", sample.Sub("Motor").Tables["objects"].Rows[0]["object"]);
                Assert.Contains("Motor", sample.TabNames());
                Assert.Contains("Motor", sample.NodeNames());

                Sample.Call(tree, "openSub");
                Assert.Contains("SubSystem is already open!", sample.Dialogs.Text);
                Sample.Call(tree, "openSub");
                // The main file is looked for under the folder's name, here Broken.csv.
                Assert.Contains("Missing the 'main' File : Broken.csv", sample.Dialogs.Text);
                // Three means the two sample subsystems plus Motor; neither refused choice was
                // added.
                Assert.Equal(3, sample.Project.SubSystemList.Count);
                Assert.Equal(3, sample.Tabs.TabPages.Count);
            }
        }

        [Fact]
        public void DeleteSubsystemMovesItsFolderToTheTrashAndAfterTheLastNoneIsLeftToDelete()
        {
            using (Sample sample = new Sample().Open())
            {
                string data = Path.Combine(sample.Root, "data");
                // XDG_DATA_HOME moves the freedesktop trash under the test root, where Trash/files
                // and Trash/info are checked; the finally block clears it again for later tests.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
                try
                {
                    F_ProjectControl tree = Sample.Field<F_ProjectControl>(sample.Main, "project_Control");
                    // Two confirmed deletions empty the list, yet the ARM folder is trashed as
                    // well as Pump and Hart.
                    sample.Dialogs.Then(Dialogs.Click("OK"), Dialogs.Click("OK"));
                    Sample.Call(tree, "delSub");
                    Sample.Call(tree, "delSub");

                    foreach (string folder in new[] { "Pump", "Hart", "ARM" })
                    {
                        Assert.False(Directory.Exists(sample.FilePath(folder)));
                        Assert.True(Directory.Exists(Path.Combine(data, "Trash", "files", folder, "Definition")));
                        // The .trashinfo file records in its Path line where the folder came from.
                        Assert.Contains("Path=" + sample.FilePath(folder), File.ReadAllText(Path.Combine(data, "Trash", "info", folder + ".trashinfo")));
                    }
                    Assert.Empty(sample.Project.SubSystemList);
                    Assert.Empty(sample.TabNames());
                    // Only the Framework root node is left in the tree.
                    Assert.Equal(new[] { "Framework" }, sample.NodeNames());
                    Assert.False(sample.Project.HartStatus);

                    // A new subsystem gets the toolbar back; once it is deleted, none is selected.
                    sample.Dialogs.Then(Create("Valve", "VLV"), Dialogs.Click("OK"));
                    Sample.Call(tree, "newSub");
                    // After the list was emptied, creating a subsystem must enable every toolbar
                    // button again.
                    foreach (ToolBarButton button in Sample.Field<ToolBar>(Sample.Field<F_SubTableView>(sample.Main, "projectSUB_C_V"), "toolBarControlSubs").Buttons)
                        Assert.True(button.Enabled);
                    Sample.Call(tree, "delSub");
                    // The first call deletes Valve with the queued OK; the second finds no
                    // subsystem selected and shows the hint instead.
                    Sample.Call(tree, "delSub");
                    Assert.Contains("If you want do delete a SubSystem,\nyou must select it!", sample.Dialogs.Text);
                    Assert.Empty(sample.Project.SubSystemList);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
                }
            }
        }
    }
}

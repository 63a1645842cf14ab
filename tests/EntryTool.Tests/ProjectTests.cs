/*
 * Covers the main window's project life cycle. This includes start-up without a project, opening
 * the sample through SetProjectData, and the recent-projects list kept in oP.xml in the working
 * folder. It also covers closing and exiting with the save prompt. Handlers are invoked by name
 * through Sample.Call, and the dialogs they raise are answered in order by steps queued on
 * sample.Dialogs before the call. The checks read the project's subsystem list, the tree and tab
 * names, and the CSV files written back into the sample folder.
 */
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EntryTool.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void StartShowsTheFileMenuTheProjectTreeAndTheTableView()
        {
            // Open is not called here, so the window is built with no project set, which is why
            // Save Project is expected to be disabled.
            using (Sample sample = new Sample())
            {
                sample.Main = new F_EntryMain();

                Assert.Equal("Entry Tool v1.1.3", sample.Main.Text);
                Menu.MenuItemCollection file = sample.Main.Menu.MenuItems[0].MenuItems;
                Assert.Equal(new[] { "Open Project...", "Save Project", "Close Project", "-", "Exit EntryTool", "-" },
                             new[] { file[0].Text, file[1].Text, file[2].Text, file[3].Text, file[4].Text, file[5].Text });
                Assert.True(file[0].Enabled);
                Assert.False(file[1].Enabled);
                // Each control's Panel is expected to be hosted as the only child of its panel on
                // the main form.
                Assert.Same(Sample.Field<F_ProjectControl>(sample.Main, "project_Control").Panel,
                            Sample.Field<Panel>(sample.Main, "panelProjectInfoView").Controls[0]);
                Assert.Same(Sample.Field<F_SubTableView>(sample.Main, "projectSUB_C_V").Panel,
                            Sample.Field<Panel>(sample.Main, "panelSUBView").Controls[0]);
            }
        }

        [Fact]
        public void OpenProjectLoadsEverySubsystemIntoTreeAndTabsAndRecordsIt()
        {
            using (Sample sample = new Sample().Open())
            {
                Assert.Equal("", sample.Dialogs.Text);
                // GetKey reads the subsystem list by position, with Hart expected before Pump.
                Assert.Equal(new[] { "Hart", "Pump" }, new[] { (string)sample.Project.SubSystemList.GetKey(0), (string)sample.Project.SubSystemList.GetKey(1) });
                Assert.Equal(2, sample.Project.SubSystemList.Count);
                C_DataSet hart = sample.Sub("Hart");
                // The filter skips cmd_name rows with an empty command, leaving one row for each
                // of the three commands.
                Assert.Equal(3, new DataView(hart.Tables["cmd_name"], "command <> ''", "", DataViewRowState.CurrentRows).Count);
                Assert.Equal(2, hart.Tables["hart_arm"].Rows.Count);
                Assert.True(sample.Project.HartStatus);
                Assert.Equal("speed", sample.Sub("Pump").Tables["objects"].Rows[0]["object"]);

                // The names are sorted ordinally before comparing, so only membership is checked.
                // NodeNames gathers the top nodes and their direct children.
                Assert.Equal(new[] { "Framework", "Hart", "Pump" }, Sorted(sample.NodeNames()));
                Assert.Equal(new[] { "Hart", "Pump" }, Sorted(sample.TabNames()));
                Assert.NotNull(sample.Tabs.SelectedTab);
                // Opening a project records its path in oP.xml in the working folder.
                Assert.Contains("Path=\"" + sample.Path + "\"", File.ReadAllText(Path.Combine(sample.Root, "oP.xml")));
            }
        }

        [Fact]
        public void UnknownComboValuesAreRemovedAndReportedUnderTheirSubsystem()
        {
            using (Sample sample = new Sample())
            {
                // Replace throws if the old text is not found, so a change to the sample files
                // fails here rather than silently testing nothing.
                sample.Replace(@"Pump\Definition\Pump_objects.csv", ";speed;Actual pump speed;OUTPUT;T_UINT16;1;DYNAMIC;RAM", ";speed;Actual pump speed;SIDEWAYS;T_NONE;1;SOMETIMES;DISK");
                sample.Replace(@"Hart\Definition\Hart_Cmd_Definition.csv", ";1;0;Pump;speed;0;1;NONE;NO;RESPOND", ";9;0;Pump;speed;0;1;NONE;MAYBE;SHOUT");
                sample.Replace(@"Hart\Definition\Hart_Cmd_Name.csv", ";1;READ;Read Primary Variable;NO;", ";1;ERASE;Read Primary Variable;PERHAPS;");
                string report = null;
                Form shown = null;
                // The only dialog expected on open is an F_Show_Msg whose text box lists every
                // unknown value, grouped under the name of its subsystem in upper case.
                sample.Dialogs.Then(form =>
                {
                    shown = form;
                    report = Dialogs.Find<TextBox>(form, "textBoxMessage").Text;
                    Dialogs.Click("OK")(form);
                });

                sample.Open();

                Assert.IsType<F_Show_Msg>(shown);
                Assert.Contains("[SUBSYSTEM:   ->PUMP<- ]:", report);
                Assert.Contains("[SUBSYSTEM:   ->HART<- ]:", report);
                foreach (string warning in new[] { "'SIDEWAYS' for Column: 'direction'", "'T_NONE' for Column: 'T_DATA_OBJECT'", "'SOMETIMES' for Column: 'dataClass'",
                                                   "'DISK' for Column: 'storageQualifier'", "'MAYBE' for Column: 'isslot'", "'SHOUT' for Column: 'type'",
                                                   "'9' for Column: 'command'", "'ERASE' for Column: 'function'", "'PERHAPS' for Column: 'configChanged'" })
                    Assert.Contains("Value: " + warning, report);
                DataRow speed = sample.Sub("Pump").Tables["objects"].Rows[0];
                // Each unknown combo value is replaced by an empty string, while the other fields
                // keep their text.
                Assert.Equal(new object[] { "speed", "Actual pump speed", "", "", "1", "", "" }, speed.ItemArray);
                Assert.Equal(new object[] { "", "0", "Pump", "speed", "0", "1", "NONE", "", "" }, sample.Sub("Hart").Tables["cmd_def"].Rows[0].ItemArray);
                Assert.Equal(new object[] { "1", "", "Read Primary Variable", "", "Reads the pump speed" }, sample.Sub("Hart").Tables["cmd_name"].Rows[0].ItemArray);
                // These removals count as project changes even though nothing was edited.
                Assert.True(sample.Project.HasProjectChanges());
            }
        }

        [Fact]
        public void ARecentProjectOpensAndOneWhoseFolderIsGoneIsDropped()
        {
            using (Sample sample = new Sample())
            {
                string gone = Path.Combine(sample.Root, "Gone");
                // oP.xml lists a project whose folder does not exist ahead of the valid one.
                // Recent entries follow the six fixed File items, so the first one sits at index 6
                // and reads "1 -> " plus its path.
                File.WriteAllText(Path.Combine(sample.Root, "oP.xml"), "<?xml version=\"1.0\"?>\n<Projects>\n  <Project Name=\"Gone\" Path=\"" + gone
                                  + "\" />\n  <Project Name=\"Framework\" Path=\"" + sample.Path + "\" />\n</Projects>\n");
                sample.Main = new F_EntryMain();
                sample.Project = Sample.Field<C_ProjectET>(sample.Main, "project_ET");
                Menu.MenuItemCollection file = sample.Main.Menu.MenuItems[0].MenuItems;
                Assert.Equal("1 -> " + gone, file[6].Text);

                file[6].PerformClick();
                Assert.Contains("Could not open this Project", sample.Dialogs.Text);
                // The relative name resolves in Root, the working folder. Opening a missing folder
                // drops its entry from the file.
                Assert.DoesNotContain(gone, File.ReadAllText("oP.xml"));
                Assert.False(sample.Project.ProjectStatus);

                // Index 7 is the Framework entry. Once it opens the project, that entry is
                // expected to be disabled.
                file[7].PerformClick();
                Assert.Equal("Framework", sample.Project.ProjectName);
                Assert.Equal(sample.Path, sample.Project.ProjectPath);
                Assert.Equal(2, sample.Project.SubSystemList.Count);
                Assert.False(file[7].Enabled);
            }
        }

        [Fact]
        public void RecentProjectsAreDisabledWhileAProjectIsOpen()
        {
            using (Sample sample = new Sample())
            {
                File.WriteAllText(Path.Combine(sample.Root, "oP.xml"), "<?xml version=\"1.0\"?>\n<Projects>\n  <Project Name=\"Framework\" Path=\"" + sample.Path + "\" />\n</Projects>\n");
                sample.Open();
                MenuItem recent = sample.Main.Menu.MenuItems[0].MenuItems[6];
                Assert.False(recent.Enabled);

                // Closing raises one message box, answered OK. Afterwards the recent entries are
                // expected to be enabled again.
                sample.Dialogs.Then(Dialogs.Click("OK"));
                Sample.Call(sample.Main, "mnuFileCloseProject_Click", null, null);
                Assert.False(sample.Project.ProjectStatus);
                Assert.True(recent.Enabled);
            }
        }

        [Fact]
        public void CloseProjectAsksToSaveChangesThenClearsTreeAndTabs()
        {
            using (Sample sample = new Sample().Open())
            {
                Assert.False(sample.Project.HasProjectChanges());
                // An object name typed into the last tab's grid, which keeps the focus while the
                // tabs are disposed.
                C_TabPage last = (C_TabPage)sample.Tabs.TabPages[sample.Tabs.TabPages.Count - 1];
                // The name is kept before closing, because the tabs are disposed during close and
                // the name is needed to build the CSV path checked afterwards.
                string name = last.Text;
                sample.Tabs.SelectedTab = last;
                last.DataGrid.CurrentCell = new DataGridCell(0, 0);
                TextBox cell = ((DataGridTextBoxColumn)last.DataGrid.TableStyles["objects"].GridColumnStyles[0]).TextBox;
                cell.Focus();
                // The text sits only in the grid's editing text box. The test expects Close, after
                // the Yes to the save prompt, to carry it into the saved objects file.
                cell.Text = "renamed";
                sample.Dialogs.Then(Dialogs.Click("Yes"), Dialogs.Click("OK"));

                Sample.Call(sample.Main, "mnuFileCloseProject_Click", null, null);

                Assert.Contains("Do you want to save the changes to project: Framework", sample.Dialogs.Text);
                Assert.Contains(";renamed;", File.ReadAllText(sample.FilePath(name + @"\Definition\" + name + "_objects.csv")));
                Assert.False(sample.Project.ProjectStatus);
                Assert.Empty(sample.Project.SubSystemList);
                Assert.Equal("", sample.Project.ProjectName);
                Assert.Empty(sample.Project.T_DATA_OBJ_DS.Tables);
                Assert.Empty(sample.TabNames());
                Assert.Empty(sample.NodeNames());

                // Setting the project again after close checks that the cleared tree and tab view
                // can be filled once more.
                sample.Project.SetProjectData("Framework", sample.Path);
                Assert.Equal(new[] { "Hart", "Pump" }, Sorted(sample.TabNames()));
            }
        }

        [Fact]
        public void ExitSavesChangesWhenAskedAndCanBeCancelled()
        {
            using (Sample sample = new Sample().Open())
            {
                sample.Sub("Pump").Tables["objects"].Rows[0]["briefDescription"] = "Changed";
                // Answering Cancel is expected to set Cancel on the event arguments and leave the
                // project open.
                CancelEventArgs cancelled = new CancelEventArgs();
                sample.Dialogs.Then(Dialogs.Click("Cancel"));
                Sample.Call(sample.Main, "F_EntryMain_Closing", sample.Main, cancelled);
                Assert.True(cancelled.Cancel);
                Assert.True(sample.Project.ProjectStatus);

                CancelEventArgs closing = new CancelEventArgs();
                // Three dialogs are answered in turn. The test expects one of them to report
                // "Project saved!" and the closing to go ahead with the project closed.
                sample.Dialogs.Then(Dialogs.Click("OK"), Dialogs.Click("Yes"), Dialogs.Click("OK"));
                Sample.Call(sample.Main, "F_EntryMain_Closing", sample.Main, closing);

                Assert.False(closing.Cancel);
                Assert.Contains(";speed;Changed;", File.ReadAllText(sample.FilePath(@"Pump\Definition\Pump_objects.csv")));
                Assert.Contains("Project saved!", sample.Dialogs.Text);
                Assert.False(sample.Project.ProjectStatus);
            }
        }

        static string[] Sorted(System.Collections.Generic.List<string> names)
        {
            // Ordinal comparison keeps the order independent of the current culture.
            names.Sort(System.StringComparer.Ordinal);
            return names.ToArray();
        }
    }
}

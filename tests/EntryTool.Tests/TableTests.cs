/*
 * Tests the checks that C_TabPage runs when a cell of a subsystem table changes, on the opened
 * sample. Edit brings the page to the front, binds the grid to the table and moves to the row, and
 * only then writes the value into the DataRow. Each test then reads the cell again, the row states
 * of related tables or the collected dialog text, to see whether the value was kept, corrected or
 * cleared. The last two tests check the combo box choices of cmd_def, that the last grid column
 * can be made current, and how tree, tabs and toolbar follow one another.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EntryTool.Tests
{
    /// <summary>The checks of C_TabPage that an edit in a grid runs, on the opened sample.</summary>
    public class TableTests
    {
        /// <summary>Shows the table in the page's grid, makes the row current and edits a cell.</summary>
        static void Edit(C_TabPage page, string table, int row, string column, object value)
        {
            ((TabControl)page.Parent).SelectedTab = page;
            // Rebinds only when the grid shows a different table.
            if (page.DataGrid.DataMember != table)
                page.DataGrid.SetDataBinding(page.SUB_DataSet, table);
            ((CurrencyManager)page.DataGrid.BindingContext[page.DataGrid.DataSource, page.DataGrid.DataMember]).Position = row;
            // The value is written into the DataRow, not typed into the grid, so the checks are
            // reached through the table's change.
            page.SUB_DataSet.Tables[table].Rows[row][column] = value;
        }

        [Fact]
        public void ADuplicateObjectNameIsCleared()
        {
            using (Sample sample = new Sample().Open())
            {
                // Row 0 is already called speed, so giving row 1 the same name is refused and its
                // cell cleared.
                Edit(sample.Page("Pump"), "objects", 1, "object", "speed");

                Assert.Contains("An object with the same name already exists", sample.Dialogs.Text);
                Assert.Equal("", sample.Sub("Pump").Tables["objects"].Rows[1]["object"]);
            }
        }

        [Fact]
        public void ObjectCountIsClampedTo256AndMustBeANumber()
        {
            using (Sample sample = new Sample().Open())
            {
                DataRow setpoints = sample.Sub("Pump").Tables["objects"].Rows[1];
                // 300 is above the limit and is replaced by 256; text that is not a number is
                // cleared to an empty string.
                Edit(sample.Page("Pump"), "objects", 1, "objectCount", "300");
                Assert.Equal("256", setpoints["objectCount"]);

                Edit(sample.Page("Pump"), "objects", 1, "objectCount", "abc");
                Assert.Contains("Object Count is not a number!", sample.Dialogs.Text);
                Assert.Equal("", setpoints["objectCount"]);
            }
        }

        [Fact]
        public void AStructureObjectKeepsACountOfOne()
        {
            using (Sample sample = new Sample().Open())
            {
                // Row 2 holds a structure type, so a count of 3 is reported and set back to 1.
                Edit(sample.Page("Pump"), "objects", 2, "objectCount", "3");

                Assert.Contains("Arrays of Structure Types are not supported", sample.Dialogs.Text);
                Assert.Equal("1", sample.Sub("Pump").Tables["objects"].Rows[2]["objectCount"]);
            }
        }

        [Fact]
        public void ChangingTheDataObjectTypeRemovesTheObjectsDefaultsDescriptorsAndDisplays()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet pump = sample.Sub("Pump");
                // The added display and defaults rows give temperature values that the change of
                // type must remove.
                pump.Tables["display"].Rows.Add(new object[] { "temperature", "0", "Temperature", "%3.1f", "" });
                pump.Tables["defaults"].Rows.Add(new object[] { "temperature", "0", "20" });

                Edit(sample.Page("Pump"), "objects", 3, "T_DATA_OBJECT", "T_FLOAT");

                Assert.Contains("Values for object 'temperature' was removed!", sample.Dialogs.Text);
                foreach (string table in new[] { "descriptors", "display", "defaults" })
                    Assert.Empty(new DataView(pump.Tables[table], "object = 'temperature'", "", DataViewRowState.CurrentRows));
                // The two defaults of config are untouched: only rows of the object whose type
                // changed are removed.
                Assert.Equal(2, new DataView(pump.Tables["defaults"], "object = 'config'", "", DataViewRowState.CurrentRows).Count);

                // Renaming the row to a case variant of its own name is kept, not cleared as a
                // duplicate.
                Edit(sample.Page("Pump"), "objects", 3, "object", "Temperature");
                Assert.Equal("Temperature", pump.Tables["objects"].Rows[3]["object"]);
            }
        }

        [Fact]
        public void RenamingADefineClearsItsUses()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet pump = sample.Sub("Pump");
                // Defines row 2 was MODE_AUTO; the default that used it has its value cleared and
                // is listed in the message.
                Edit(sample.Page("Pump"), "defines", 2, "name", "MODE_MANUAL");

                Assert.Contains("The old Define-Name 'MODE_AUTO' was removed for:", sample.Dialogs.Text);
                Assert.Equal("", pump.Tables["defaults"].Rows[1]["value"]);

                // UNIT_RPM already exists, so this rename is refused and the name cleared.
                Edit(sample.Page("Pump"), "defines", 2, "name", "UNIT_RPM");
                Assert.Contains("A define with the same name already exists", sample.Dialogs.Text);
                Assert.Equal("", pump.Tables["defines"].Rows[2]["name"]);
            }
        }

        [Fact]
        public void ACommandNumberMustBeANumberUpTo65535AndUnique()
        {
            using (Sample sample = new Sample().Open())
            {
                DataTable names = sample.Sub("Hart").Tables["cmd_name"];
                // 70000 is above 65535 and is cleared; 3 is the command of another row and is
                // cleared as well.
                Edit(sample.Page("Hart"), "cmd_name", 2, "command", "70000");
                Assert.Contains("Accpetable command numbers: --> 0-65535 !", sample.Dialogs.Text);
                Assert.Equal("", names.Rows[2]["command"]);

                Edit(sample.Page("Hart"), "cmd_name", 2, "command", "3");
                Assert.Contains("The same command already exists", sample.Dialogs.Text);
                Assert.Equal("", names.Rows[2]["command"]);

                Edit(sample.Page("Hart"), "cmd_name", 2, "command", "x");
                Assert.Contains("Command is not a number!", sample.Dialogs.Text);
            }
        }

        [Fact]
        public void ANewCommandTargetClearsObjectAndAttributeAndDropsItsAccessRights()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet hart = sample.Sub("Hart");
                // Pointing row 3 at Pump clears its object and attribute and keeps the other
                // fields, as the item array shows.
                Edit(sample.Page("Hart"), "cmd_def", 3, "subsystem", "Pump");

                Assert.Equal(new object[] { "6", "0", "Pump", "", "", "1", "NONE", "NO", "REQ+RES" }, hart.Tables["cmd_def"].Rows[3].ItemArray);
                Assert.Contains("Access Rights for the following Object: '-pollAddress' Subsystem: 'Hart' was removed!", sample.Dialogs.Text);
                // Only the access right for this command's old object is deleted; the other
                // hart_arm row stays unchanged.
                Assert.Equal(DataRowState.Deleted, hart.Tables["hart_arm"].Rows[1].RowState);
                Assert.Equal(DataRowState.Unchanged, hart.Tables["hart_arm"].Rows[0].RowState);

                Edit(sample.Page("Hart"), "cmd_def", 0, "order", "many");
                Assert.Contains("order is not a number!", sample.Dialogs.Text);
            }
        }

        [Fact]
        public void ACommandRowOffersTheLiveObjectsOfItsSubsystemAndABlankCountAsNoIndex()
        {
            using (Sample sample = new Sample())
            {
                // The count of the T_UINT16 row is blanked before opening, and row 2 of objects is
                // deleted after it.
                sample.Replace(@"Pump\Definition\Pump_objects.csv", ";T_UINT16;1;", ";T_UINT16;;");
                sample.Open();
                sample.Sub("Pump").Tables["objects"].Rows[2].Delete();
                C_TabPage hart = sample.Page("Hart");
                sample.Tabs.SelectedTab = hart;
                hart.DataGrid.SetDataBinding(hart.SUB_DataSet, "cmd_def");

                // Making a cell of row 0 current fills the combo boxes for that row.
                hart.DataGrid.CurrentCell = new DataGridCell(0, 4);

                GridColumnStylesCollection columns = hart.DataGrid.TableStyles["cmd_def"].GridColumnStyles;
                // The object list holds the live Pump objects; the row deleted at index 2 is left
                // out.
                Assert.Equal(new object[] { "speed", "setpoints", "temperature" }, ((DataGridComboBoxColumn)columns["object"]).ComboBox.Items.Cast<object>());
                Assert.Empty(((DataGridComboBoxColumn)columns["attribute"]).ComboBox.Items);
            }
        }

        [Fact]
        public void ACellOfTheLastColumnCanBeMadeCurrent()
        {
            using (Sample sample = new Sample().Open())
            {
                C_TabPage hart = sample.Page("Hart");
                sample.Tabs.SelectedTab = hart;
                // Column 5 is the last of the Hart grid, and the grid accepts it as the current
                // cell.
                hart.DataGrid.CurrentCell = new DataGridCell(0, 5);
                Assert.Equal(5, hart.DataGrid.CurrentCell.ColumnNumber);
            }
        }

        [Fact]
        public void SelectingASubsystemInTheTreeShowsItsTab()
        {
            using (Sample sample = new Sample().Open())
            {
                foreach (string name in new[] { "Pump", "Hart" })
                {
                    // Selecting a child of the root node brings the tab of the same name to the
                    // front.
                    foreach (TreeNode node in sample.Tree.Nodes[0].Nodes)
                        if (node.Text == name)
                            sample.Tree.SelectedNode = node;
                    Assert.Equal(name, sample.Tabs.SelectedTab.Text);
                }
                ToolBar toolBar = Sample.Field<ToolBar>(Sample.Field<F_SubTableView>(sample.Main, "projectSUB_C_V"), "toolBarControlSubs");
                Assert.True(toolBar.Buttons[4].Visible);
                // Clicking toolbar button 1 binds the Hart grid to defines and leaves that button
                // pushed.
                Sample.Call(Sample.Field<F_SubTableView>(sample.Main, "projectSUB_C_V"), "toolBarControlSubs_ButtonClick",
                            toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons[1]));
                Assert.Equal("defines", sample.Page("Hart").DataGrid.DataMember);
                Assert.True(toolBar.Buttons[1].Pushed);
            }
        }
    }
}

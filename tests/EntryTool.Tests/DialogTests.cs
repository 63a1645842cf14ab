/*
 * Drives each object dialog of the grid's context menu against a freshly opened sample project and
 * checks what its OK writes back into the subsystem's tables. Each test queues answers on
 * sample.Dialogs before calling ShowDialog. ShowDialog blocks until those steps, run from the
 * message loop by the Dialogs timer, close the form. Steps are used up in the order the modal
 * forms appear, so a message box raised before or during a dialog takes the next step in the
 * queue. The assertions then read the passed DataRowView or the subsystem's tables directly, while
 * sample.Dialogs.Text collects the text of every message box reached.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace EntryTool.Tests
{
    /// <summary>The object dialogs of the grid's context menu, each through its own load and OK.</summary>
    public class DialogTests
    {
        /// <summary>
        /// Wraps one row of the named table in a new DataView, because the dialog constructors take
        /// a DataRowView by ref. The index counts the view's current rows in table order.
        /// </summary>
        static DataRowView RowView(C_DataSet sub, string table, int row)
        {
            return new DataView(sub.Tables[table])[row];
        }

        [Fact]
        public void BriefDescriptionIsWrittenToTheRowWithoutBreaksOrSemicolons()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet pump = sample.Sub("Pump");
                DataRowView speed = RowView(pump, "objects", 0);
                sample.Dialogs.Then(form =>
                {
                    // The text holds a semicolon, a line break and a trailing space. The assertion
                    // below expects the first two each turned into a space and the trailing space
                    // dropped, so "Speed;\nin rpm " becomes "Speed  in rpm" with two spaces.
                    Dialogs.Find<RichTextBox>(form, "richTxtBoxBriefDescription").Text = "Speed;\nin rpm ";
                    Dialogs.Click("OK")(form);
                });

                new F_Object_BriefDescription(ref speed, ref pump, 0).ShowDialog();

                Assert.Equal("Speed  in rpm", speed["briefDescription"]);
            }
        }

        [Fact]
        public void DefaultValuesOfAStructureAreEditedPerMemberAndItsCountSetToOne()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet pump = sample.Sub("Pump");
                C_DataSet t_data_obj = sample.Project.T_DATA_OBJ_DS;
                // An objectCount of 2 makes config an array of a structure type. The first queued
                // step clicks OK on the message box that rejects this, and the test expects the
                // count reset to "1". The second step then edits the members on the defaults form.
                pump.Tables["objects"].Rows[2]["objectCount"] = "2";
                DataRowView config = RowView(pump, "objects", 2);
                string[] shown = null;
                sample.Dialogs.Then(Dialogs.Click("OK"), form =>
                {
                    System.Collections.Generic.List<ComboBox> inputs = Dialogs.All<ComboBox>(form, "comboBox");
                    // The combo texts are captured before editing, so the test can check that the
                    // dialog loads the current defaults, one combo box per structure member.
                    shown = new[] { inputs[0].Text, inputs[1].Text };
                    inputs[0].Text = "UNIT_HZ";
                    inputs[1].Text = "80";
                    Dialogs.Click("OK")(form);
                });

                new F_Object_Defaults(ref config, ref t_data_obj, ref pump, 0).ShowDialog();

                Assert.Contains("Arrays of Structure Types are not supported by the Framework!", sample.Dialogs.Text);
                Assert.Equal("1", config["objectCount"]);
                Assert.Equal(new[] { "MODE_AUTO", "100" }, shown);
                // The edited values land in defaults rows 1 and 2, one row per member, holding the
                // object name, the member name and the value in that order.
                Assert.Equal(new object[] { "config", "mode", "UNIT_HZ" }, pump.Tables["defaults"].Rows[1].ItemArray);
                Assert.Equal(new object[] { "config", "limit", "80" }, pump.Tables["defaults"].Rows[2].ItemArray);
            }
        }

        [Fact]
        public void DescriptorValuesAreEditedPerDescriptorAttribute()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet pump = sample.Sub("Pump");
                C_DataSet t_data_obj = sample.Project.T_DATA_OBJ_DS;
                // With type T_FLOAT_RANGE, speed has the descriptor attributes minValue and
                // maxValue. The dialog shows one label and one combo box per attribute, and the
                // labels take the form "name (type):".
                pump.Tables["objects"].Rows[0]["T_DATA_OBJECT"] = "T_FLOAT_RANGE";
                DataRowView speed = RowView(pump, "objects", 0);
                string[] labels = null;
                sample.Dialogs.Then(form =>
                {
                    System.Collections.Generic.List<ComboBox> inputs = Dialogs.All<ComboBox>(form, "comboBox");
                    labels = new[] { Dialogs.All<Label>(form, "label")[0].Text, Dialogs.All<Label>(form, "label")[1].Text };
                    inputs[0].Text = "0";
                    inputs[1].Text = "3000";
                    Dialogs.Click("OK")(form);
                });

                new F_Object_Descriptors(ref speed, ref t_data_obj, ref pump, 0).ShowDialog();

                Assert.Equal(new[] { "minValue (float):", "maxValue (float):" }, labels);
                // The filter keeps only current rows for speed. A count of 2 therefore means
                // exactly one row per attribute and no duplicates.
                DataView rows = new DataView(pump.Tables["descriptors"], "object = 'speed'", "", DataViewRowState.CurrentRows);
                Assert.Equal(2, rows.Count);
                Assert.Equal(new object[] { "speed", "minValue", "0" }, rows[0].Row.ItemArray);
                Assert.Equal(new object[] { "speed", "maxValue", "3000" }, rows[1].Row.ItemArray);

                // temperature has a row for minValue only: it is updated and one for maxValue added.
                pump.Tables["descriptors"].Rows[1].Delete();
                DataRowView temperature = RowView(pump, "objects", 3);
                sample.Dialogs.Then(form =>
                {
                    Dialogs.All<ComboBox>(form, "comboBox")[0].Text = "-20";
                    Dialogs.All<ComboBox>(form, "comboBox")[1].Text = "100";
                    Dialogs.Click("OK")(form);
                });

                // The same dialog is now run for temperature, whose maxValue row is missing. This
                // covers both the update path and the add path of OK.
                new F_Object_Descriptors(ref temperature, ref t_data_obj, ref pump, 0).ShowDialog();

                // The view is rebuilt with the new filter and has no sort, so rows appear in table
                // order: the updated minValue row comes before the added maxValue row.
                rows = new DataView(pump.Tables["descriptors"], "object = 'temperature'", "", DataViewRowState.CurrentRows);
                Assert.Equal(new object[] { "temperature", "minValue", "-20" }, rows[0].Row.ItemArray);
                Assert.Equal(new object[] { "temperature", "maxValue", "100" }, rows[1].Row.ItemArray);
            }
        }

        [Fact]
        public void DisplayValuesOfAnArrayAreEditedPerElementAndShownAgain()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet pump = sample.Sub("Pump");
                C_DataSet t_data_obj = sample.Project.T_DATA_OBJ_DS;
                // Row 1 is setpoints, an array of two elements, so the dialog lays out one row of
                // inputs per element.
                DataRowView setpoints = RowView(pump, "objects", 1);
                System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();
                object[] definitions = null;
                sample.Dialogs.Then(form =>
                {
                    // Labels are read in control order: first the three column headers, then one
                    // label per element, written as name[index]:.
                    foreach (Label label in Dialogs.All<Label>(form, "label"))
                        labels.Add(label.Text);
                    // Each element has its own definition combo box, and index 1 belongs to the
                    // second element. Its item list is copied so the offered choices can be
                    // checked.
                    ComboBox definition = Dialogs.All<ComboBox>(form, "definition")[1];
                    definitions = new object[definition.Items.Count];
                    definition.Items.CopyTo(definitions, 0);
                    Dialogs.All<TextBox>(form, "briefDescription")[0].Text = "Low";
                    Dialogs.All<TextBox>(form, "displayFormat")[1].Text = "%4.1f";
                    definition.Text = "SPEED_UNIT";
                    Dialogs.Click("OK")(form);
                });

                new F_Object_Displays(ref setpoints, ref t_data_obj, ref pump, 0).ShowDialog();

                Assert.Equal(new[] { "briefDescription", "displayFormat", "definition", "setpoints[0]:", "setpoints[1]:" }, labels.ToArray());
                Assert.Equal(new object[] { "SPEED_UNIT", "PUMP_MODE" }, definitions);
                DataView rows = new DataView(pump.Tables["display"], "object = 'setpoints'", "", DataViewRowState.CurrentRows);
                // Each display row holds the object, the element index, briefDescription,
                // displayFormat and definition. Fields left unedited for an element are written as
                // empty strings.
                Assert.Equal(new object[] { "setpoints", "0", "Low", "", "" }, rows[0].Row.ItemArray);
                Assert.Equal(new object[] { "setpoints", "1", "", "%4.1f", "SPEED_UNIT" }, rows[1].Row.ItemArray);

                string[] again = null;
                // The dialog is opened a second time to check that it reloads the saved values.
                // rows is a live DataView, so after the second OK its count still being 2 shows
                // that the rows were updated in place rather than added again.
                sample.Dialogs.Then(form =>
                {
                    again = new[] { Dialogs.All<TextBox>(form, "briefDescription")[0].Text, Dialogs.All<ComboBox>(form, "definition")[1].Text };
                    Dialogs.All<TextBox>(form, "briefDescription")[0].Text = "Lower";
                    Dialogs.Click("OK")(form);
                });
                new F_Object_Displays(ref setpoints, ref t_data_obj, ref pump, 0).ShowDialog();

                Assert.Equal(new[] { "Low", "SPEED_UNIT" }, again);
                Assert.Equal(2, rows.Count);
                Assert.Equal("Lower", rows[0]["briefDescription"]);
            }
        }

        [Fact]
        public void AccessRightsNeedAllFourLevelsAndAreWrittenToHartArm()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet hart = sample.Sub("Hart");
                // Row 1 of cmd_def is the temperature entry, whose access rights the dialog edits.
                DataRowView temperature = RowView(hart, "cmd_def", 1);
                // Three steps are queued. The first sets only three of the four levels (each to
                // index 1) and clicks OK, which raises a message box answered by the second step.
                // The access-rights form stays open, so the third step sets Service to index 3 and
                // clicks OK again.
                sample.Dialogs.Then(form =>
                {
                    foreach (string level in new[] { "Basic", "Standart", "Advanced" })
                        Dialogs.Find<ComboBox>(form, level).SelectedIndex = 1;
                    Dialogs.Click("OK")(form);
                }, Dialogs.Click("OK"), form =>
                {
                    Dialogs.Find<ComboBox>(form, "Service").SelectedIndex = 3;
                    Dialogs.Click("OK")(form);
                });

                new F_Hart_Arms(ref temperature, hart, 0).ShowDialog();

                Assert.Contains("Please enter all Access Rights!", sample.Dialogs.Text);
                // hart_arm starts with two rows, so row 2 is the added one. It holds the
                // subsystem, the object, 0 and then the four levels, where index 1 gives RO and
                // index 3 gives RW.
                Assert.Equal(new object[] { "Pump", "temperature", "0", "RO", "RO", "RO", "RW" }, hart.Tables["hart_arm"].Rows[2].ItemArray);
            }
        }

        [Fact]
        public void NewRowInsertsABlankRowAtTheCursorAndDeleteEntryRemovesOne()
        {
            using (Sample sample = new Sample().Open())
            {
                C_TabPage page = sample.Page("Pump");
                sample.Tabs.SelectedTab = page;
                DataTable objects = sample.Sub("Pump").Tables["objects"];
                ((CurrencyManager)page.DataGrid.BindingContext[page.DataGrid.DataSource, page.DataGrid.DataMember]).Position = 1;

                // Position 1 puts the grid cursor on the second row. The blank row is therefore
                // expected at index 1, pushing setpoints, config and temperature down by one.
                Sample.Call(page, "mnuItem_newEntry_Click", null, null);
                Assert.Equal(new[] { "speed", "", "setpoints", "config", "temperature" },
                             new[] { objects.Rows[0][0], objects.Rows[1][0], objects.Rows[2][0], objects.Rows[3][0], objects.Rows[4][0] });

                ((CurrencyManager)page.DataGrid.BindingContext[page.DataGrid.DataSource, page.DataGrid.DataMember]).Position = 3;
                // After the insert, row 3 is config. Delete asks for confirmation, answered Yes,
                // and the test expects the row to stay in the table with RowState Deleted and the
                // project flagged as changed.
                sample.Dialogs.Then(Dialogs.Click("Yes"));
                Sample.Call(page, "mnuItem_deleteEntry_Click", new MenuItem("Delete Entry"), null);
                Assert.Equal(DataRowState.Deleted, objects.Rows[3].RowState);
                Assert.True(sample.Project.HasProjectChanges());
            }
        }

        [Fact]
        public void SubInfoKeepsAnEditedShortNameAndComment()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataSet pump = sample.Sub("Pump");
                sample.Dialogs.Then(form =>
                {
                    Dialogs.Find<TextBox>(form, "textBoxShortSubName").Text = "PMP2";
                    ListView files = Dialogs.Find<ListView>(form, "listViewRev");
                    // The second entry of listViewRev is focused and selected before the comment
                    // is typed. The test expects the comment to end up on the objects table with
                    // that entry selected.
                    files.Items[1].Focused = true;
                    files.Items[1].Selected = true;
                    Dialogs.Find<RichTextBox>(form, "richTxtBoxComment").Text = "Checked by the test";
                    // The form is closed rather than confirmed, and the assertions expect both
                    // edits kept anyway.
                    form.Close();
                });

                new F_ShowRevision(pump).ShowDialog();

                C_DataTable objects = (C_DataTable)pump.Tables["objects"];
                Assert.Equal("Checked by the test", objects.CsvCommentString);
                Assert.True(objects.CsvTableHasChanges);
                // The short subsystem name is stored in the value column of main's row 1, and that
                // table is marked as changed.
                Assert.Equal("PMP2", pump.Tables["main"].Rows[1]["value"]);
                Assert.True(((C_DataTable)pump.Tables["main"]).CsvTableHasChanges);
            }
        }
    }
}

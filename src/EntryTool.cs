/*
 * Builds empty templates for CSV-backed tables that describe a subsystem, a HART command set and
 * an ARM mapping, and provides a small tool window that edits the default values of one object.
 * Each template sets a file name, a path under the project folder PP, a module tag and revision,
 * revision zero and a changed flag, then declares string columns; some tables are pre-filled with
 * blank rows. The form reads one row of the objects table plus the subsystem's "defaults" and
 * "defines" tables, builds one label and input pair per attribute or array element on Load, and on
 * OK writes the entered values back into "defaults". The form keeps parallel lists filled in Load
 * (attributes, labels, existing values, row positions), which button_Click relies on, so Load must
 * have run before OK is clicked.
 */
namespace EntryTool
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Stateless factory: every method returns a new, independent C_DataTable, so callers can
    /// change one without affecting another.
    /// </summary>
    public class S_SubTemplates
    {
        /// <summary>
        /// Only template that gets content: three name/value rows. Example: PP "C:\Proj", SubName
        /// "Pump" gives CsvFileName "Pump.csv" and CsvFilePath "C:\Proj\Pump\Definition\Pump.csv";
        /// the separator is added by concatenation, so a PP ending in a backslash yields a doubled
        /// one.
        /// </summary>
        public static C_DataTable subsystem_main(string PP, string SubName, string SubGenVersion, string ShortSubName, string FrameworkVersion)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "main";
            table1.CsvFileName = SubName + ".csv";
            table1.CsvFilePath = PP + @"\" + SubName + @"\Definition\" + table1.CsvFileName;
            table1.CsvModule = "SubGen";
            table1.CsvModuleRevision = SubGenVersion;
            // Every template starts with an empty comment string, file revision 0 and the table
            // marked as changed.
            table1.CsvCommentString = "";
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("name", typeof(string));
            table1.Columns.Add("value", typeof(string));
            table1.Rows.Add(new object[] { "SubsystemName", SubName });
            table1.Rows.Add(new object[] { "ShortSubsystemName", ShortSubName });
            table1.Rows.Add(new object[] { "FrameworkVersion", FrameworkVersion });
            return table1;
        }

        /// <summary>
        /// Objects table: seven string columns, one row per object, with T_DATA_OBJECT and
        /// objectCount read later by F_Object_Defaults through a DataRowView of this shape.
        /// </summary>
        public static C_DataTable subsystem_objects(string PP, string SubName, string SubGenVersion)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "objects";
            table1.CsvFileName = SubName + "_objects.csv";
            table1.CsvFilePath = PP + @"\" + SubName + @"\Definition\" + table1.CsvFileName;
            table1.CsvModule = "SubGen";
            table1.CsvModuleRevision = SubGenVersion;
            table1.CsvCommentString = "";
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("object", typeof(string));
            table1.Columns.Add("briefDescription", typeof(string));
            table1.Columns.Add("direction", typeof(string));
            table1.Columns.Add("T_DATA_OBJECT", typeof(string));
            table1.Columns.Add("objectCount", typeof(string));
            table1.Columns.Add("dataClass", typeof(string));
            table1.Columns.Add("storageQualifier", typeof(string));
            // Adds 50 blank rows built with NewRow so they carry this table's columns; their
            // fields stay DBNull until edited.
            int num1 = 0;
            while (num1 < 50)
            {
                table1.Rows.Add(table1.NewRow());
                checked { num1++; }
            }
            return table1;
        }

        /// <summary>
        /// Data class table with two columns and the same 50 blank rows.
        /// </summary>
        public static C_DataTable subsystem_dataclasses(string PP, string SubName, string SubGenVersion)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "dataclasses";
            table1.CsvFileName = SubName + "_dataclasses.csv";
            table1.CsvFilePath = PP + @"\" + SubName + @"\Definition\" + table1.CsvFileName;
            table1.CsvModule = "SubGen";
            table1.CsvModuleRevision = SubGenVersion;
            table1.CsvCommentString = "";
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("dataClass", typeof(string));
            table1.Columns.Add("referenceDataClass", typeof(string));
            int num1 = 0;
            while (num1 < 50)
            {
                table1.Rows.Add(table1.NewRow());
                checked { num1++; }
            }
            return table1;
        }

        /// <summary>
        /// Defaults table starts with no rows; F_Object_Defaults.button_Click appends rows as
        /// object, attribute, value arrays, which Rows.Add assigns by column position, so this
        /// column order must stay as declared.
        /// </summary>
        public static C_DataTable subsystem_defaults(string PP, string SubName, string SubGenVersion)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "defaults";
            table1.CsvFileName = SubName + "_defaults.csv";
            table1.CsvFilePath = PP + @"\" + SubName + @"\Definition\" + table1.CsvFileName;
            table1.CsvModule = "SubGen";
            table1.CsvModuleRevision = SubGenVersion;
            table1.CsvCommentString = "";
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("object", typeof(string));
            table1.Columns.Add("attribute", typeof(string));
            table1.Columns.Add("value", typeof(string));
            return table1;
        }

        /// <summary>
        /// Defines table with 50 blank rows; F_Object_Defaults reads only the "name" column and
        /// skips blank names, so unused rows add no choices to its combo boxes.
        /// </summary>
        public static C_DataTable subsystem_defines(string PP, string SubName, string SubGenVersion)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "defines";
            table1.CsvFileName = SubName + "_defines.csv";
            table1.CsvFilePath = PP + @"\" + SubName + @"\Definition\" + table1.CsvFileName;
            table1.CsvModule = "SubGen";
            table1.CsvModuleRevision = SubGenVersion;
            table1.CsvCommentString = "";
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("definition", typeof(string));
            table1.Columns.Add("name", typeof(string));
            table1.Columns.Add("value", typeof(string));
            table1.Columns.Add("briefdescription", typeof(string));
            int num1 = 0;
            while (num1 < 50)
            {
                table1.Rows.Add(table1.NewRow());
                checked { num1++; }
            }
            return table1;
        }

        /// <summary>
        /// Display table with five columns and no rows.
        /// </summary>
        public static C_DataTable subsystem_display(string PP, string SubName, string SubGenVersion)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "display";
            table1.CsvFileName = SubName + "_display.csv";
            table1.CsvFilePath = PP + @"\" + SubName + @"\Definition\" + table1.CsvFileName;
            table1.CsvModule = "SubGen";
            table1.CsvModuleRevision = SubGenVersion;
            table1.CsvCommentString = "";
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("object", typeof(string));
            table1.Columns.Add("attribute", typeof(string));
            table1.Columns.Add("briefDescription", typeof(string));
            table1.Columns.Add("displayFormat", typeof(string));
            table1.Columns.Add("definition", typeof(string));
            return table1;
        }

        /// <summary>
        /// Descriptors table, shaped like the defaults table (object, attribute, value), with no
        /// rows.
        /// </summary>
        public static C_DataTable subsystem_descriptors(string PP, string SubName, string SubGenVersion)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "descriptors";
            table1.CsvFileName = SubName + "_descriptors.csv";
            table1.CsvFilePath = PP + @"\" + SubName + @"\Definition\" + table1.CsvFileName;
            table1.CsvModule = "SubGen";
            table1.CsvModuleRevision = SubGenVersion;
            table1.CsvCommentString = "";
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("object", typeof(string));
            table1.Columns.Add("attribute", typeof(string));
            table1.Columns.Add("value", typeof(string));
            return table1;
        }

        /// <summary>
        /// Methods table with five columns and 50 blank rows.
        /// </summary>
        public static C_DataTable subsystem_methods(string PP, string SubName, string SubGenVersion)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "methods";
            table1.CsvFileName = SubName + "_methods.csv";
            table1.CsvFilePath = PP + @"\" + SubName + @"\Definition\" + table1.CsvFileName;
            table1.CsvModule = "SubGen";
            table1.CsvModuleRevision = SubGenVersion;
            table1.CsvCommentString = "";
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("methodName", typeof(string));
            table1.Columns.Add("parameterIndex", typeof(string));
            table1.Columns.Add("parameterName", typeof(string));
            table1.Columns.Add("Type", typeof(string));
            table1.Columns.Add("Briefdescription", typeof(string));
            int num1 = 0;
            while (num1 < 50)
            {
                table1.Rows.Add(table1.NewRow());
                checked { num1++; }
            }
            return table1;
        }

        /// <summary>
        /// HART command definition table; the file name and the Hart\Definition folder are fixed,
        /// so it does not depend on any subsystem name. The revision comes from
        /// S_SubIO.HartGenVersion given the project path.
        /// </summary>
        public static C_DataTable DT_Hart_cmd_def(string PP)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "cmd_def";
            table1.CsvFileName = "Hart_Cmd_Definition.csv";
            table1.CsvFilePath = PP + @"\Hart\Definition\Hart_Cmd_Definition.csv";
            table1.CsvModule = "HARTGen";
            table1.CsvModuleRevision = S_SubIO.HartGenVersion(PP);
            table1.CsvCommentString = string.Empty;
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("command", typeof(string));
            table1.Columns.Add("slotCode", typeof(string));
            table1.Columns.Add("subsystem", typeof(string));
            table1.Columns.Add("object", typeof(string));
            table1.Columns.Add("attribute", typeof(string));
            table1.Columns.Add("order", typeof(string));
            table1.Columns.Add("conversion", typeof(string));
            table1.Columns.Add("isslot", typeof(string));
            table1.Columns.Add("type", typeof(string));
            int num1 = 0;
            while (num1 < 50)
            {
                table1.Rows.Add(table1.NewRow());
                checked { num1++; }
            }
            return table1;
        }

        /// <summary>
        /// HART command name table, built like DT_Hart_cmd_def with its own fixed file and a
        /// separate HartGenVersion call.
        /// </summary>
        public static C_DataTable DT_Hart_cmd_name(string PP)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "cmd_name";
            table1.CsvFileName = "Hart_Cmd_Name.csv";
            table1.CsvFilePath = PP + @"\Hart\Definition\Hart_Cmd_Name.csv";
            table1.CsvModule = "HARTGen";
            table1.CsvModuleRevision = S_SubIO.HartGenVersion(PP);
            table1.CsvCommentString = string.Empty;
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("command", typeof(string));
            table1.Columns.Add("function", typeof(string));
            table1.Columns.Add("name", typeof(string));
            table1.Columns.Add("configChanged", typeof(string));
            table1.Columns.Add("briefDescription", typeof(string));
            int num1 = 0;
            while (num1 < 50)
            {
                table1.Rows.Add(table1.NewRow());
                checked { num1++; }
            }
            return table1;
        }

        /// <summary>
        /// ARM table with a fixed module "arm" and revision "01", stored under ARM\Definition;
        /// column names contain spaces, so lookups must match them exactly. No blank rows are
        /// added.
        /// </summary>
        public static C_DataTable hart_arm(string PP)
        {
            C_DataTable table1 = new C_DataTable();
            table1.TableName = "hart_arm";
            table1.CsvFileName = "hart_arm.csv";
            table1.CsvFilePath = PP + @"\ARM\Definition\hart_arm.csv";
            table1.CsvModule = "arm";
            table1.CsvModuleRevision = "01";
            table1.CsvCommentString = string.Empty;
            table1.CsvFileRevision = 0;
            table1.CsvTableHasChanges = true;
            table1.Columns.Add("Target Subsystem Name", typeof(string));
            table1.Columns.Add("Target Object Name", typeof(string));
            table1.Columns.Add("Target Attribute Index", typeof(string));
            table1.Columns.Add("Bas", typeof(string));
            table1.Columns.Add("Std", typeof(string));
            table1.Columns.Add("Adv", typeof(string));
            table1.Columns.Add("Svc", typeof(string));
            return table1;
        }
    }

    /// <summary>
    /// Tool window that edits the defaults of the object in one objects-table row, showing text
    /// boxes or, when defines exist, combo boxes prefilled from the defaults table.
    /// </summary>
    public class F_Object_Defaults : Form
    {
        // Methods
        public F_Object_Defaults(ref DataRowView is_row, ref C_DataSet t_data_obj_ds, ref C_DataSet sub_ds, int Xpos)
        {
            // The lists must exist before InitializeComponent hooks Load, since Load fills them.
            this.attributeList = new ArrayList();
            this.existingList = new ArrayList();
            this.positionList = new ArrayList();
            this.definesList = new ArrayList();
            this.labelText = new ArrayList();
            this.components = null;
            this.InitializeComponent();
            // The row is kept so Load can reset its objectCount; the object name, type and count
            // are read from it once here.
            this.drv = is_row;
            this.T_DATA_OBJ_DS = t_data_obj_ds;
            this.SUB_DS = sub_ds;
            this.is_Object = this.drv["object"].ToString().Trim();
            this.is_T_Data_Object = this.drv["T_DATA_OBJECT"].ToString().Trim();
            this.obj_Count_As_String = this.drv["objectCount"].ToString().Trim();
            // Convert.ToInt32 throws FormatException when objectCount is empty or not a number, so
            // such a row prevents the form from being built.
            this.obj_Count = Convert.ToInt32(this.obj_Count_As_String);
            this.Text = "Defaults for Object: " + this.is_Object;
            // Placed at the caller's X and 10 pixels below the mouse pointer; StartPosition
            // Manual, set in InitializeComponent, makes this Location take effect.
            Point point1 = new Point(Xpos, checked(Control.MousePosition.Y + 10));
            this.Location = point1;
        }

        /// <summary>
        /// Collects input text in Controls order, which is the order Load added the inputs, so
        /// list1[i] belongs to attributeList[i]; labels and the button are skipped by their names.
        /// </summary>
        public void button_Click(object sender, EventArgs e)
        {
            ArrayList list1 = new ArrayList();
            IEnumerator enumerator1 = this.Controls.GetEnumerator();
            while (enumerator1.MoveNext())
            {
                Control current1 = (Control) enumerator1.Current;
                switch (this.showControls)
                {
                    case ShowControls.ComboBox:
                        if (!(current1.Name == "comboBox"))
                        {
                            break;
                        }
                        list1.Add(current1.Text);
                        break;

                    case ShowControls.TextBox:
                        if (!(current1.Name == "textBox"))
                        {
                            break;
                        }
                        list1.Add(current1.Text);
                        break;

                    default:
                        break;
                }
            }
            int num2;
            for (num2 = 0; num2 < list1.Count; num2 = checked(num2 + 1))
            {
                // The first positionList.Count values overwrite existing defaults rows; the rest
                // are appended. Example: three attributes and one existing row at index 7 give
                // value 0 into Rows[7] and values 1 and 2 as new rows named attributeList[1] and
                // [2]. Pairing is by order, not by comparing the attribute column.
                if (num2 >= this.positionList.Count)
                {
                    this.SUB_DS.Tables["defaults"].Rows.Add(new object[] { this.is_Object, this.attributeList[num2].ToString().Trim(), list1[num2].ToString().Trim() });
                    continue;
                }
                // positionList holds row indices captured in Load; they point at the intended rows
                // only while the table's row order is unchanged.
                this.SUB_DS.Tables["defaults"].Rows[Convert.ToInt32(this.positionList[num2])]["value"] = list1[num2].ToString().Trim();
            }
            this.Close();
        }

        /// <summary>
        /// Standard designer disposal of the component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the whole edit layout at load time from the current data, since the number of
        /// rows depends on the object's type and count.
        /// </summary>
        private void F_Object_Defaults_Load(object sender, EventArgs e)
        {
            int num1;
            // A non-empty result means a structure type: each returned name becomes one row
            // labelled "name: ".
            this.attributeList = S_Search.StructureType(this.T_DATA_OBJ_DS, this.SUB_DS, this.is_T_Data_Object);
            if (this.attributeList.Count >= 1)
            {
                IEnumerator enumerator1 = this.attributeList.GetEnumerator();
                while (enumerator1.MoveNext())
                {
                    string text1 = (string) enumerator1.Current;
                    this.labelText.Add(text1 + ": ");
                }
                // Structure arrays are refused: the user is warned and the row's objectCount is
                // reset to "1"; obj_Count itself keeps its old value.
                if (this.obj_Count != 1)
                {
                    MessageBox.Show("Arrays of Structure Types are not supported by the Framework!\n'objectCount' will be set to '1'!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.drv["objectCount"] = "1";
                }
            }
            else
            {
                // A plain type gets attribute keys that are element indices. Count 1 gives key "0"
                // labelled with the object name; count 3 gives keys "0","1","2" labelled "obj[0]:
                // " to "obj[2]: ". A count of 0 or less gives no rows, leaving only the OK button.
                if (this.obj_Count == 1)
                {
                    this.attributeList.Add("0");
                    this.labelText.Add(this.is_Object + ": ");
                }
                else
                {
                    int num2 = this.obj_Count - 1;
                    num1 = 0;
                    while (num1 <= num2)
                    {
                        this.attributeList.Add(num1.ToString().Trim());
                        this.labelText.Add(this.is_Object + "[" + num1.ToString().Trim() + "]: ");
                        checked { num1++; }
                    }
                }
            }
            // Deleted rows are skipped because reading their fields throws; for each row of this
            // object its value and index are recorded in matching order.
            int num3 = this.SUB_DS.Tables["defaults"].Rows.Count - 1;
            for (num1 = 0; num1 <= num3; num1 = checked(num1 + 1))
            {
                if (this.SUB_DS.Tables["defaults"].Rows[num1].RowState != DataRowState.Deleted)
                {
                    string text2 = this.SUB_DS.Tables["defaults"].Rows[num1]["object"].ToString().Trim();
                    if (text2 == this.is_Object)
                    {
                        this.existingList.Add(this.SUB_DS.Tables["defaults"].Rows[num1]["value"].ToString().Trim());
                        this.positionList.Add(num1);
                    }
                }
            }
            // Gathers the non-blank define names that become the combo box choices.
            num3 = this.SUB_DS.Tables["defines"].Rows.Count - 1;
            for (num1 = 0; num1 <= num3; num1 = checked(num1 + 1))
            {
                if (this.SUB_DS.Tables["defines"].Rows[num1].RowState != DataRowState.Deleted && !(this.SUB_DS.Tables["defines"].Rows[num1]["name"].ToString().Trim() == string.Empty))
                {
                    this.definesList.Add(this.SUB_DS.Tables["defines"].Rows[num1]["name"].ToString().Trim());
                }
            }
            // Combo boxes appear only when at least one define name exists; otherwise free text
            // boxes are used.
            if (this.definesList.Count == 0)
            {
                this.showControls = ShowControls.TextBox;
            }
            else
            {
                this.showControls = ShowControls.ComboBox;
            }
            // Width of the label column is the widest label measured in a bold 8.25pt font plus
            // 10; inputs start 25 pixels further right. Example: widest label 90 gives 100, so
            // inputs start at x 125.
            Point point1 = new Point(20, 20);
            Graphics graphics1 = base.CreateGraphics();
            Font font1 = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            float num5 = 0f;
            IEnumerator enumerator2 = this.labelText.GetEnumerator();
            while (enumerator2.MoveNext())
            {
                string text5 = (string) enumerator2.Current;
                SizeF tf1 = graphics1.MeasureString(text5, font1);
                if (tf1.Width > num5)
                {
                    num5 = tf1.Width;
                }
            }
            graphics1.Dispose();
            font1.Dispose();
            num5 += 10f;
            Point point2 = new Point(checked((int) num5 + 0x19), point1.Y);
            num3 = this.attributeList.Count - 1;
            for (num1 = 0; num1 <= num3; num1 = checked(num1 + 1))
            {
                // Each pass adds one label and one input on the same line, both moving down 20
                // pixels per row.
                this.label = new Label();
                this.label.Location = point1;
                point1.Y = checked(point1.Y + 20);
                this.label.Name = "label";
                this.label.Font = new Font("Arial", 8.25f, FontStyle.Bold);
                this.label.Size = new Size(checked((int) num5), 20);
                this.label.TabIndex = 0;
                this.label.Text = this.labelText[num1].ToString();
                this.label.TextAlign = ContentAlignment.MiddleRight;
                this.Controls.Add(this.label);
                ShowControls showControls1 = this.showControls;
                if (showControls1 != ShowControls.ComboBox)
                {
                    if (showControls1 == ShowControls.TextBox)
                    {
                        this.textBox = new TextBox();
                        this.textBox.Location = point2;
                        point2.Y = checked(point2.Y + 20);
                        this.textBox.Name = "textBox";
                        this.textBox.Size = new Size(400, 20);
                        this.textBox.TabIndex = 0;
                        // Prefilled with the existing value at the same index, or empty when there
                        // are fewer existing rows than attributes.
                        if (num1 < this.existingList.Count)
                        {
                            this.textBox.Text = this.existingList[num1].ToString();
                        }
                        else
                        {
                            this.textBox.Text = "";
                        }
                        this.Controls.Add(this.textBox);
                    }
                }
                else
                {
                    // Every combo box lists all define names; its Text is set to the stored value,
                    // which the default DropDown style shows even when it is not in the list.
                    IEnumerator enumerator3 = this.definesList.GetEnumerator();
                    this.comboBox = new ComboBox();
                    this.comboBox.Location = point2;
                    point2.Y = checked(point2.Y + 20);
                    this.comboBox.Name = "comboBox";
                    this.comboBox.Size = new Size(400, 20);
                    this.comboBox.TabIndex = 0;
                    while (enumerator3.MoveNext())
                    {
                        string text4 = (string) enumerator3.Current;
                        this.comboBox.Items.Add(text4);
                    }
                    if (num1 < this.existingList.Count)
                    {
                        this.comboBox.Text = this.existingList[num1].ToString();
                    }
                    else
                    {
                        this.comboBox.Text = "";
                    }
                    this.Controls.Add(this.comboBox);
                }
            }
            // OK sits below the last input, 300 pixels right of the input column's start.
            this.button = new Button();
            this.button.Location = checked(new Point(point2.X + 300, point2.Y + 2));
            this.button.Name = "button";
            this.button.Size = new Size(100, 0x17);
            this.button.TabIndex = 0;
            this.button.Text = "OK";
            this.Controls.Add(this.button);
            this.button.Click += new EventHandler(this.button_Click);
            // 0xd7 is 215. Short layouts size the window to fit, e.g. three rows end at Y 80,
            // giving a client height of 120; longer ones are held at 250 high and rely on
            // AutoScroll to reach the rest.
            if (point2.Y < 0xd7)
            {
                this.ClientSize = checked(new Size(point2.X + 440, point2.Y + 40));
                this.MinimumSize = checked(new Size(point2.X + 440, point2.Y + 40));
            }
            else
            {
                this.ClientSize = new Size(checked(point2.X + 400), 250);
                this.MinimumSize = new Size(checked(point2.X + 400), 250);
            }
        }

        /// <summary>
        /// Fixed tool window with manual placement; hooking Load here is what triggers the layout
        /// code.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new Size(0x124, 0x111);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "F_Object_Defaults";
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new EventHandler(this.F_Object_Defaults_Load);
        }

        // Fields
        private ArrayList attributeList;
        private Button button;
        private C_DataSet T_DATA_OBJ_DS;
        /// <summary>
        /// Parsed once in the constructor and not updated when Load resets the row's objectCount.
        /// </summary>
        private int obj_Count;
        private ArrayList definesList;
        private Container components;
        private ComboBox comboBox;
        private DataRowView drv;
        /// <summary>
        /// Parallel with positionList: entry i is the value of the defaults row at positionList[i].
        /// </summary>
        private ArrayList existingList;
        private string is_Object;
        private string is_T_Data_Object;
        private Label label;
        private ArrayList labelText;
        private string obj_Count_As_String;
        private ArrayList positionList;
        private C_DataSet SUB_DS;
        /// <summary>
        /// Set in Load and read again in button_Click to decide which named controls hold the
        /// values.
        /// </summary>
        private ShowControls showControls;
        private TextBox textBox;

        // Nested Types
        private enum ShowControls
        {
            // Fields
            TextBox = 1,
            ComboBox = 2
        }
    }
}

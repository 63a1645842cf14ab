/*
 * Hosts one subsystem's editable tables in a tab page with a single data grid, which starts on the
 * "objects" table, and keeps the subsystem's tables consistent while the user edits them. The
 * constructor binds the grid, builds a fixed eight-item context menu and subscribes handlers to
 * ColumnChanged, ColumnChanging and RowDeleting events of several tables. Those handlers find the
 * edited row through the grid's CurrencyManager. They reject duplicate names or bad numbers by
 * blanking the value, and they carry renames and removals into the descriptors, defaults, display
 * and hart_arm tables. Mouse handlers build per-row tooltips and tailor the context menu, whose
 * items open modal dialogs or insert and delete rows. Most handlers that write back into the table
 * they watch unsubscribe themselves first and resubscribe afterward, so the correction does not
 * re-enter them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Data;

namespace EntryTool
{

    /// <summary>
    /// A TabPage that owns one C_DataGrid bound to one subsystem dataset. All validation, tooltips
    /// and menus in this class act on whichever table the grid currently shows, as named by its
    /// DataMember.
    /// </summary>
    public class C_TabPage : TabPage
    {

        /// <summary>
        /// One ToolTip serves the whole grid. MouseMove replaces its text whenever the pointer
        /// enters a new row. The constructor sets a 500 ms delay before it appears and keeps it
        /// visible for 30000 ms, which is thirty seconds.
        /// </summary>
        private ToolTip toolTips;
        private ContextMenu contextMenu1;
        /// <summary>
        /// Other code refers to these items by their position in contextMenu1.MenuItems: 0 to 3
        /// open object dialogs, 4 sets access rights, 5 is the separator, 6 adds a row and 7
        /// deletes one. _datagrid_MouseDown hides and disables items by those positions, so the
        /// order used in AddRange must stay as it is.
        /// </summary>
        private MenuItem mnuItem_briefDescription, mnuItem_defaults, mnuItem_display, mnuItem_descriptors, mnuItem_AccessRights;
        private MenuItem mnuItem_seperator, mnuItem_newEntry, mnuItem_deleteEntry;
        private C_DataGrid _datagrid;
        /// <summary>
        /// _SUB_dataset is the subsystem dataset that the grid is bound to and that every handler
        /// edits. _T_DATA_OBJ_DS is taken from project_ET.T_DATA_OBJ_DS. It supplies the
        /// T_DATA_OBJECT and methods Type choices and is passed to the object dialogs and S_Search
        /// calls.
        /// </summary>
        private C_DataSet _SUB_dataset, _T_DATA_OBJ_DS;
        private C_ProjectET project_ET;
        /// <summary>
        /// Holds the grid row whose tooltip is currently built, or -1 when there is none. MouseMove
        /// compares the hovered row against it, so the tooltip text is rebuilt only when the
        /// pointer enters a different row, not on every mouse move within the same row.
        /// </summary>
        private int hitRow_ToolTip = -1;
        /// <summary>
        /// _current_DT receives the last dot-separated part of DataMember on each mouse press.
        /// _selectedObject receives the object name of the row last right-clicked in a table that
        /// takes the objects-style menu branch.
        /// </summary>
        private string _current_DT = string.Empty, _selectedObject = string.Empty;


        /// <summary>
        /// Exposes the hosted grid so outside code can switch its DataMember. Every handler here
        /// branches on DataMember, so switching tables changes which validation, tooltip and menu
        /// rules apply.
        /// </summary>
        public C_DataGrid DataGrid
        {
            get
            {
                return _datagrid;
            }
        }
        /// <summary>
        /// The dataset this page edits. It is the same instance the constructor received, not a
        /// copy, so changes made through the grid are visible to whoever passed it in.
        /// </summary>
        public C_DataSet SUB_DataSet
        {
            get
            {
                return _SUB_dataset;
            }
        }

        /// <summary>
        /// The dataset must contain the "objects", "defines" and "dataclasses" tables, because
        /// their events are subscribed without a check. A missing name makes Tables[...] return
        /// null, and the += then throws. "cmd_def" and "cmd_name" are optional and get handlers
        /// only when present.
        /// </summary>
        public C_TabPage(ref C_DataSet SUB_c_ds, ref C_ProjectET proj_ET)
        {
            _datagrid = new C_DataGrid();
            _SUB_dataset = new C_DataSet();
            _T_DATA_OBJ_DS = new C_DataSet();
            project_ET = proj_ET;
            _T_DATA_OBJ_DS = project_ET.T_DATA_OBJ_DS;
            _SUB_dataset = SUB_c_ds;


            // The page name and tab text both come from SubSystemName, so each page is identified
            // by its subsystem.
            Name = SUB_c_ds.SubSystemName;
            Text = SUB_c_ds.SubSystemName;
            Dock = DockStyle.Fill;
            Controls.Add(_datagrid);
            BorderStyle = BorderStyle.None;

            toolTips = new ToolTip();
            toolTips.InitialDelay = 500;
            toolTips.AutoPopDelay = 30000;
            _datagrid.Dock = DockStyle.Fill;

            // Binding starts on "objects". DataSource together with DataMember is the key every
            // handler passes to BindingContext to get the CurrencyManager, so the "current row"
            // they read is the grid's current row in the table on show.
            _datagrid.DataSource = SUB_c_ds;
            _datagrid.DataMember = "objects";
            _datagrid.CaptionFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            _datagrid.CaptionText = "Objects for SubSystem:  " + _SUB_dataset.SubSystemName;
            _current_DT = "objects";

            // With navigation off, the user cannot drill into child relations from the grid, so
            // DataMember stays a plain table name such as "objects". The string comparisons on
            // DataMember throughout this class depend on that.
            _datagrid.AllowNavigation = false;
            _datagrid.AllowSorting = false;
            _datagrid.RowHeaderWidth = 50;
            _datagrid.MouseDown += new MouseEventHandler(_datagrid_MouseDown);
            _datagrid.SizeChanged += new EventHandler(_datagrid_SizeChanged_Tab);
            _datagrid.MouseMove += new MouseEventHandler(_datagrid_MouseMove);
            _datagrid.Scroll += new EventHandler(_datagrid_Scroll);
            // _datagrid_CurrentCellChanged refills the subsystem, object and attribute combos of
            // cmd_def, so it is attached only when that table exists.
            if (_SUB_dataset.Tables.Contains("cmd_def"))
                _datagrid.CurrentCellChanged += new EventHandler(_datagrid_CurrentCellChanged);


            contextMenu1 = new ContextMenu();
            mnuItem_briefDescription = new MenuItem("Brief Description for Object");
            mnuItem_defaults = new MenuItem("Default Values for Object");
            mnuItem_descriptors = new MenuItem("Descriptor Values for Object");
            mnuItem_display = new MenuItem("Display Values for Object");
            mnuItem_AccessRights = new MenuItem("Set Access Rights");
            mnuItem_seperator = new MenuItem("-");
            mnuItem_newEntry = new MenuItem("New Row");
            mnuItem_deleteEntry = new MenuItem("Delete Entry");

            // Expand MenuItems
            mnuItem_briefDescription.Index = 0;
            mnuItem_defaults.Index = 1;
            mnuItem_descriptors.Index = 2;
            mnuItem_display.Index = 3;
            mnuItem_AccessRights.Index = 4;
            mnuItem_seperator.Index = 5;
            mnuItem_newEntry.Index = 6;
            mnuItem_deleteEntry.Index = 7;

            // Add Menu Items to Context Menu
            contextMenu1.MenuItems.AddRange(
                new MenuItem[] { mnuItem_briefDescription, mnuItem_defaults, mnuItem_descriptors, mnuItem_display, mnuItem_AccessRights,
                                 mnuItem_seperator,mnuItem_newEntry, mnuItem_deleteEntry});

            // Add Click EventHandler
            mnuItem_briefDescription.Click += new EventHandler(mnuItem_briefDescription_Click);
            mnuItem_defaults.Click += new EventHandler(mnuItem_defaults_Click);
            mnuItem_descriptors.Click += new EventHandler(mnuItem_descriptors_Click);
            mnuItem_display.Click += new EventHandler(mnuItem_display_Click);
            mnuItem_AccessRights.Click += new EventHandler(mnuItem_AccessRights_Click);
            mnuItem_newEntry.Click += new EventHandler(mnuItem_newEntry_Click);
            mnuItem_deleteEntry.Click += new EventHandler(mnuItem_deleteEntry_Click);


            // Context Menu
            _datagrid.ContextMenu = contextMenu1;

            // Object renames and type or count changes, define name duplicates, define rename or
            // delete cleanup, and data class duplicates are all watched from here. ColumnChanging
            // on defines runs before a new value is stored; ColumnChanged runs after.
            _SUB_dataset.Tables["objects"].ColumnChanged += new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
            _SUB_dataset.Tables["defines"].ColumnChanged += new DataColumnChangeEventHandler(Table_Defines_ColumnChanged);

            _SUB_dataset.Tables["defines"].ColumnChanging += new DataColumnChangeEventHandler(C_TabPage_Defines_ColumnChanging);
            _SUB_dataset.Tables["defines"].RowDeleting += new DataRowChangeEventHandler(C_TabPage_Defines_RowDeleting);

            _SUB_dataset.Tables["dataclasses"].ColumnChanged += new DataColumnChangeEventHandler(C_TabPage_DataClasses_ColumnChanged);
            // The cmd_def handler clears dependent cells and prunes hart_arm rows, and the
            // cmd_name handler validates command numbers. Both are needed only when the command
            // tables exist.
            if (_SUB_dataset.Tables.Contains("cmd_def") && _SUB_dataset.Tables.Contains("cmd_name"))
            {
                _SUB_dataset.Tables["cmd_def"].ColumnChanged += new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                _SUB_dataset.Tables["cmd_name"].ColumnChanged += new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
            }

            // Table styles must exist before the first SizeChanged and CurrentCellChanged, because
            // both look up TableStyles by the current DataMember.
            AddTableStyles();
        }


        // Set column sizes when the control is resized.
        private void _datagrid_SizeChanged_Tab(object sender, System.EventArgs e)
        {
            // Looks up the style by DataMember and takes the column count from the bound
            // DataTable. For "objects" that count includes briefDescription, even though
            // AddTableStyles gives that column no grid style.
            _datagrid.SizeEqually(_datagrid.TableStyles[_datagrid.DataMember], _SUB_dataset.Tables[_datagrid.DataMember].Columns.Count);
        }


        #region Table- & Column Changed

        /// <summary>
        /// Runs after an objects cell is committed and branches on the column name. The row it
        /// works on is the grid's current row from the CurrencyManager rather than e.Row, so it
        /// assumes the edit was made through the grid in the objects view.
        /// </summary>
        public void Table_Objects_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ToString() == "object")
            {
                CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];
                DataRowView row = (DataRowView)mine.Current;
                // Counts live rows in the bound view whose trimmed column 0 equals the current
                // row's. The current row counts itself, so 1 means the name is unique and 2 or
                // more means a duplicate. Blank names are never counted, so any number of blank
                // rows is allowed. The comparison is case-sensitive: "Temp" and "temp" both pass.
                int count = 0;
                DataView dv = (DataView)mine.List;
                foreach (DataRowView drv in dv)
                {
                    if (!(drv.Row.RowState == DataRowState.Deleted) && (drv[0].ToString().Trim() != string.Empty))
                    {
                        if (drv[0].ToString().Trim() == row[0].ToString().Trim())
                            count++;
                    }

                }
                if (count > 1)
                {
                    // The handler detaches before blanking, so writing string.Empty does not
                    // re-enter it. Rejection means the cell is left empty, not restored to its
                    // previous value.
                    _SUB_dataset.Tables["objects"].ColumnChanged -= new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                    row[0] = string.Empty;//wenn zwei Elemente gleich (SONST NIX !!!!)
                    _SUB_dataset.Tables["objects"].ColumnChanged += new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                    MessageBox.Show("An object with the same name already exists in this Table!",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // aktualisiere alle referenzen mit dem neuen NAMEN
                for (int i = 0; i < _SUB_dataset.Tables["descriptors"].Rows.Count; i++)
                {
                    // Each live child row whose object equals the current name, ignoring case, is
                    // rewritten with the current spelling. For example, after a rename to
                    // "PRESSURE", child rows reading "Pressure" become "PRESSURE". Child rows that
                    // still hold a differently spelled earlier name are not touched.
                    if (_SUB_dataset.Tables["descriptors"].Rows[i].RowState != DataRowState.Deleted
                        && _SUB_dataset.Tables["descriptors"].Rows[i]["object"].ToString().ToUpper() == row[0].ToString().ToUpper())
                        _SUB_dataset.Tables["descriptors"].Rows[i]["object"] = row[0].ToString();
                }

                for (int i = 0; i < _SUB_dataset.Tables["defaults"].Rows.Count; i++)
                {
                    if (_SUB_dataset.Tables["defaults"].Rows[i].RowState != DataRowState.Deleted
                        && _SUB_dataset.Tables["defaults"].Rows[i]["object"].ToString().ToUpper() == row[0].ToString().ToUpper())
                        _SUB_dataset.Tables["defaults"].Rows[i]["object"] = row[0].ToString();
                }

                for (int i = 0; i < _SUB_dataset.Tables["display"].Rows.Count; i++)
                {
                    if (_SUB_dataset.Tables["display"].Rows[i].RowState != DataRowState.Deleted
                        && _SUB_dataset.Tables["display"].Rows[i]["object"].ToString().ToUpper() == row[0].ToString().ToUpper())
                        _SUB_dataset.Tables["display"].Rows[i]["object"] = row[0].ToString();
                }
                return;

            }
            else if (e.Column.ToString() == "T_DATA_OBJECT")
            {
                // When an object's T_DATA_OBJECT changes, every descriptor, display and default
                // row for that object is removed. Rows are matched by trimmed, case-sensitive
                // object name. Indexes are collected in one pass and deleted in a second pass,
                // table by table.
                ArrayList removedObjects = new ArrayList();

                CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];
                DataRowView row = (DataRowView)mine.Current;
                // Records which tables lost rows. If all three did, it ends as "Descriptor-
                // Display-  Default-". If it stays empty, no message is shown.
                string false_Key = string.Empty;

                // Entferne alle nicht existenten Elemente von 'descriptors'
                for (int i = 0; i < _SUB_dataset.Tables["descriptors"].Rows.Count; i++)
                {
                    if (_SUB_dataset.Tables["descriptors"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (_SUB_dataset.Tables["descriptors"].Rows[i]["object"].ToString().Trim() == row["object"].ToString().Trim())
                            removedObjects.Add(i);
                    }
                }
                for (int i = 0; i < removedObjects.Count; i++)
                {
                    // AcceptChanges comes first because Delete on a row still in the Added state
                    // removes it from Rows at once, which would shift the stored indexes still to
                    // be used. An accepted row is only marked Deleted; it stays in place, and the
                    // RowState checks elsewhere skip it.
                    _SUB_dataset.Tables["descriptors"].Rows[(int)removedObjects[i]].AcceptChanges();
                    _SUB_dataset.Tables["descriptors"].Rows[(int)removedObjects[i]].Delete();
                }
                if (removedObjects.Count != 0)
                    false_Key = "Descriptor- ";
                removedObjects.Clear();


                //Entferne alle nicht existenten Elemente von 'display'

                for (int i = 0; i < _SUB_dataset.Tables["display"].Rows.Count; i++)
                {
                    if (_SUB_dataset.Tables["display"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (_SUB_dataset.Tables["display"].Rows[i]["object"].ToString().Trim() == row["object"].ToString().Trim())
                            removedObjects.Add(i);
                    }
                }
                for (int i = 0; i < removedObjects.Count; i++)
                {
                    _SUB_dataset.Tables["display"].Rows[(int)removedObjects[i]].AcceptChanges();
                    _SUB_dataset.Tables["display"].Rows[(int)removedObjects[i]].Delete();
                }
                if (removedObjects.Count != 0)
                    false_Key += "Display- ";
                removedObjects.Clear();




                //Entferne alle nicht existenten Elemente von 'defaults'
                for (int i = 0; i < _SUB_dataset.Tables["defaults"].Rows.Count; i++)
                {
                    if (_SUB_dataset.Tables["defaults"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (_SUB_dataset.Tables["defaults"].Rows[i]["object"].ToString().Trim() == row["object"].ToString().Trim())
                        {
                            removedObjects.Add(i);
                        }
                    }
                }
                for (int i = 0; i < removedObjects.Count; i++)
                {
                    _SUB_dataset.Tables["defaults"].Rows[(int)removedObjects[i]].AcceptChanges();
                    _SUB_dataset.Tables["defaults"].Rows[(int)removedObjects[i]].Delete();
                }
                if (removedObjects.Count != 0)
                    false_Key += " Default-";

                if (false_Key != string.Empty)
                    MessageBox.Show(false_Key + " Values for object '" + row["object"].ToString() + "' was removed!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // check for structure typen //

                ArrayList defines = S_Search.StructureType(project_ET.T_DATA_OBJ_DS, _SUB_dataset, row["T_DATA_OBJECT"].ToString().Trim());
                // Once the old values are cleared, a non-empty list from S_Search.StructureType
                // for the new type forbids an objectCount above 1. The count is forced to 1 while
                // the handler is detached. An empty objectCount skips this check.
                if (row["objectCount"].ToString().Trim() != string.Empty)
                {
                    if (Convert.ToInt16(row["objectCount"]) > 1 && defines.Count != 0)
                    {
                        _SUB_dataset.Tables["objects"].ColumnChanged -= new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                        row["objectCount"] = 1;
                        _SUB_dataset.Tables["objects"].ColumnChanged += new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                        MessageBox.Show("Arrays of Structure Types are not supported by the Framework!\n'objectCount' will be set to '1'!",
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }


            else if (e.Column.ToString() == "objectCount")
            {
                // The objectCount value must parse as a 16-bit integer. Text, and numbers past
                // 32767 that overflow Convert.ToInt16, land in the catch block: the cell is
                // blanked and an error is shown. An empty cell returns before any check.
                ArrayList removedObjects = new ArrayList();

                CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];
                DataRowView row = (DataRowView)mine.Current;
                int newCount;

                if (row["objectCount"].ToString().Trim() == string.Empty)
                    return;
                try
                {
                    newCount = Convert.ToInt16(row["objectCount"].ToString().Trim());
                    if (newCount > 256)
                    {
                        // Parsed values above 256 are written back as 256; for example, 300
                        // becomes 256. newCount keeps the parsed value, so the default-row
                        // comparison below still uses 300 in that case.
                        _SUB_dataset.Tables["objects"].ColumnChanged -= new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                        row["objectCount"] = 256;
                        _SUB_dataset.Tables["objects"].ColumnChanged += new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                    }

                }
                catch
                {
                    MessageBox.Show("Object Count is not a number!",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _SUB_dataset.Tables["objects"].ColumnChanged -= new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                    row["objectCount"] = string.Empty;
                    _SUB_dataset.Tables["objects"].ColumnChanged += new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                    return;
                }

                //Store all 'default'-Array-Objekts out of Range
                for (int i = 0; i < _SUB_dataset.Tables["defaults"].Rows.Count; i++)
                {
                    if (_SUB_dataset.Tables["defaults"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (_SUB_dataset.Tables["defaults"].Rows[i]["object"].ToString().Trim() == row["object"].ToString().Trim())
                            removedObjects.Add(i);
                    }
                }
                ArrayList defines = S_Search.StructureType(project_ET.T_DATA_OBJ_DS, _SUB_dataset, row["T_DATA_OBJECT"].ToString().Trim());
                // removedObjects holds, in table order, the indexes of this object's live default
                // rows. For a non-structure type with more defaults than newCount, the rows from
                // position newCount onward are deleted. With five defaults and newCount 3,
                // positions 3 and 4 go and the first three stay.
                if (removedObjects.Count > newCount && defines.Count == 0)
                {
                    for (int i = newCount; i < removedObjects.Count; i++)
                    {
                        _SUB_dataset.Tables["defaults"].Rows[(int)removedObjects[i]].AcceptChanges();
                        _SUB_dataset.Tables["defaults"].Rows[(int)removedObjects[i]].Delete();
                    }
                    MessageBox.Show("Some Default Values for object '" + row["object"].ToString() + "' are removed!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // check for structure typen //
                else
                {
                    // Structure types always reach this else branch, because the deletion branch
                    // requires an empty StructureType list. The same objectCount-above-1 rule as
                    // in the T_DATA_OBJECT branch applies.
                    if (newCount > 1 && defines.Count != 0)
                    {
                        _SUB_dataset.Tables["objects"].ColumnChanged -= new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                        row["objectCount"] = 1;
                        _SUB_dataset.Tables["objects"].ColumnChanged += new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);
                        MessageBox.Show("Arrays of Structure Types are not supported by the Framework!\n'objectCount' will be set to '1'!",
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Runs before a defines row is deleted. EndCurrentEdit commits any pending grid edit, and
        /// the row then read is the grid's current row. Column 0 holds the definition and column 1
        /// the define name. Matching references are cleared through remove_Changed_Deleted_Defines,
        /// and both results are combined into one information message.
        /// </summary>
        public void C_TabPage_Defines_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];
            mine.EndCurrentEdit();

            DataRowView row = (DataRowView)mine.Current;
            string error = string.Empty;
            string key_defines = string.Empty;
            string key_define = row[0].ToString().Trim(), name = row[1].ToString().Trim();
            int zahl, i;

            if (key_define != string.Empty)
            {
                zahl = 0;
                // The row being deleted is not yet marked Deleted, so it counts itself. With two
                // live defines sharing definition "X", zahl is 2 and references to "X" are kept;
                // with only this one, zahl is 1 and they are cleared. The comparison ignores case.
                for (i = 0; i < _SUB_dataset.Tables["defines"].Rows.Count; i++)
                {
                    if (_SUB_dataset.Tables["defines"].Rows[i].RowState != DataRowState.Deleted)
                    {
                        if (_SUB_dataset.Tables["defines"].Rows[i]["definition"].ToString().Trim().ToUpper() == key_define.ToUpper())
                            zahl++;
                    }
                }
                if (zahl < 2)
                    error = remove_Changed_Deleted_Defines(key_define);
            }
            if (error != string.Empty)
            {
                key_defines += "The old Definition-Name '" + key_define + "' was removed for:" + error + "!\n\n";
                error = string.Empty;
            }
            // The define name is cleared from references without a sharing count, whatever other
            // rows hold.
            if (name != string.Empty)
                error = remove_Changed_Deleted_Defines(name);
            if (error != string.Empty)
            {
                key_defines += "The old Define-Name '" + name + "' was removed for:" + error + "!\n";
                error = string.Empty;
            }
            if (key_defines != string.Empty)
                MessageBox.Show(key_defines, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// ColumnChanging fires before the proposed value is stored, so the values read from the
        /// current row are the ones being replaced, which the message calls old. A changed
        /// definition clears references only when at most one live define holds it. A changed name
        /// always clears references. Other columns do nothing.
        /// </summary>
        public void C_TabPage_Defines_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];
            mine.EndCurrentEdit();
            DataRowView row = (DataRowView)mine.Current;
            string error = string.Empty;
            string key_defines = string.Empty;

            if (e.Column.ToString() == "definition")
            {
                string key_define = row[0].ToString().Trim();
                int n = 0, zahl;

                for (zahl = 0; zahl < _SUB_dataset.Tables["defines"].Rows.Count; zahl++)
                {
                    if (_SUB_dataset.Tables["defines"].Rows[zahl].RowState != DataRowState.Deleted)
                    {
                        if (_SUB_dataset.Tables["defines"].Rows[zahl]["definition"].ToString().Trim().ToUpper() == key_define.ToUpper())
                        {
                            n++;
                        }
                    }
                }
                if (n < 2)
                {
                    error = remove_Changed_Deleted_Defines(key_define);
                    key_defines = "The old Definition-Name '" + key_define + "' ";
                }
            }
            else if (e.Column.ToString() == "name")
            {
                string key_define = row[1].ToString().Trim();
                error = remove_Changed_Deleted_Defines(key_define);
                key_defines = "The old Define-Name '" + key_define + "' ";
            }
            if (error != string.Empty)
                MessageBox.Show(key_defines + "was removed for:" + error + " !",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Blanks every reference to removeValue in descriptors.value, defaults.value and
        /// display.definition, comparing trimmed text and ignoring case. Returns one line per
        /// blanked cell naming its table and object, or an empty string when nothing matched. For
        /// "Len" and a defaults row of object "Buf" holding "LEN ", that value is blanked and the
        /// result is "\n     --&gt; Defaults for Object: 'Buf'".
        /// </summary>
        public string remove_Changed_Deleted_Defines(string removeValue)
        {
            //Store
            ArrayList removedObjects = new ArrayList();
            string error = string.Empty;
            // An empty removeValue returns at once. Otherwise every already-empty reference cell
            // would compare equal to it and be reported as removed.
            if (removeValue == string.Empty)
                return string.Empty;

            // OBJECTS
            for (int i = 0; i < _SUB_dataset.Tables["descriptors"].Rows.Count; i++)
            {
                if (_SUB_dataset.Tables["descriptors"].Rows[i].RowState != DataRowState.Deleted)
                {
                    if (_SUB_dataset.Tables["descriptors"].Rows[i]["value"].ToString().Trim().ToUpper() == removeValue.ToUpper())
                    {
                        _SUB_dataset.Tables["descriptors"].Rows[i]["value"] = string.Empty;
                        error += "\n     --> Descriptors for Object: '" + _SUB_dataset.Tables["descriptors"].Rows[i]["object"].ToString() + "'";
                    }
                }
            }

            removedObjects.Clear();
            for (int i = 0; i < _SUB_dataset.Tables["defaults"].Rows.Count; i++)
            {
                if (_SUB_dataset.Tables["defaults"].Rows[i].RowState != DataRowState.Deleted)
                {
                    if (_SUB_dataset.Tables["defaults"].Rows[i]["value"].ToString().Trim().ToUpper() == removeValue.ToUpper())
                    {
                        _SUB_dataset.Tables["defaults"].Rows[i]["value"] = string.Empty;
                        error += "\n     --> Defaults for Object: '" + _SUB_dataset.Tables["defaults"].Rows[i]["object"].ToString() + "'";
                    }
                }
            }

            removedObjects.Clear();
            for (int i = 0; i < _SUB_dataset.Tables["display"].Rows.Count; i++)
            {
                if (_SUB_dataset.Tables["display"].Rows[i].RowState != DataRowState.Deleted)
                {
                    if (_SUB_dataset.Tables["display"].Rows[i]["definition"].ToString().Trim().ToUpper() == removeValue.ToUpper())
                    {
                        _SUB_dataset.Tables["display"].Rows[i]["definition"] = string.Empty;
                        error += "\n     --> Display for Object: '" + _SUB_dataset.Tables["display"].Rows[i]["object"].ToString() + "'";
                    }
                }
            }
            return error;
        }






        /// <summary>
        /// Data class names follow the same duplicate rule as object names: column 0 is compared
        /// trimmed and case-sensitive, blanks are ignored, and a second occurrence is blanked with
        /// the handler detached.
        /// </summary>
        public void C_TabPage_DataClasses_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ToString() == "dataClass")
            {
                CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];
                DataRowView row = (DataRowView)mine.Current;
                int count = 0;

                DataView dv = (DataView)mine.List;
                foreach (DataRowView drv in dv)
                {
                    if (!(drv.Row.RowState == DataRowState.Deleted) && (drv[0].ToString().Trim() != string.Empty))
                    {
                        if (drv[0].ToString().Trim() == row[0].ToString().Trim())
                            count++;
                    }

                }
                if (count > 1)
                {
                    _SUB_dataset.Tables["dataclasses"].ColumnChanged -= new DataColumnChangeEventHandler(C_TabPage_DataClasses_ColumnChanged);
                    row[0] = string.Empty;//wenn zwei Elemente gleich (SONST NIX !!!!)
                    _SUB_dataset.Tables["dataclasses"].ColumnChanged += new DataColumnChangeEventHandler(C_TabPage_DataClasses_ColumnChanged);
                    MessageBox.Show("A DataClass with the same name already exists in this Table!",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// Define names in column 1 must be unique in the same trimmed, case-sensitive way.
        /// </summary>
        public void Table_Defines_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            if (e.Column.ToString() == "name")
            {
                CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];
                DataRowView row = (DataRowView)mine.Current;
                int count = 0;
                DataView dv = (DataView)mine.List;
                foreach (DataRowView drv in dv)
                {
                    if (!(drv.Row.RowState == DataRowState.Deleted) && (drv[1].ToString().Trim() != string.Empty))
                    {
                        if (drv[1].ToString().Trim() == row[1].ToString().Trim())
                            count++;
                    }

                }
                if (count > 1)
                {
                    // The handler stays attached here. The nested ColumnChanged raised by this
                    // write sees an empty name, and empty names are never counted, so that call
                    // finds count 0 and stops.
                    row[1] = string.Empty;//wenn zwei Elemente gleich (SONST NIX !!!!)
                    MessageBox.Show("A define with the same name already exists in this Table!",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }


        /// <summary>
        /// In cmd_def, choosing a subsystem clears object and attribute, and choosing an object
        /// clears attribute, so a row never keeps a choice from a list that no longer applies. A
        /// change to any of the three then prunes access rights that no longer match a command.
        /// </summary>
        public void Table_CMD_DEF_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ToString() == "subsystem")
            {
                CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];

                // An empty list has no current row, so the handler returns before reading Current.
                if (mine.Count == 0)
                    return;
                DataRowView row = (DataRowView)mine.Current;

                _SUB_dataset.Tables["cmd_def"].ColumnChanged -= new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                row["object"] = string.Empty;
                row["attribute"] = string.Empty;
                _SUB_dataset.Tables["cmd_def"].ColumnChanged += new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                delAccessRights();
                return;
            }
            else if (e.Column.ToString() == "object")
            {
                CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];

                if (mine.Count == 0)
                    return;
                DataRowView row = (DataRowView)mine.Current;

                _SUB_dataset.Tables["cmd_def"].ColumnChanged -= new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                row["attribute"] = string.Empty;
                _SUB_dataset.Tables["cmd_def"].ColumnChanged += new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                delAccessRights();
                return;
            }
            else if (e.Column.ToString() == "attribute")
            {
                delAccessRights();
                return;
            }

            else if (e.Column.ToString() == "order" || e.Column.ToString() == "slotCode")
            {
                // The order and slotCode columns must hold 16-bit integers. "12" passes, while "x"
                // or "40000" (past 32767) is blanked with an error. Empty cells are allowed. The
                // parsed number is not kept; only the check matters.
                CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];

                if (mine.Count == 0)
                    return;
                DataRowView row = (DataRowView)mine.Current;

                if (row[e.Column.ToString()].ToString().Trim() == string.Empty)
                    return;

                try
                {
                    int zahl = Convert.ToInt16(row[e.Column.ToString()].ToString().Trim());
                }
                catch
                {
                    MessageBox.Show(e.Column.ToString() + " is not a number!",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _SUB_dataset.Tables["cmd_def"].ColumnChanged -= new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                    row[e.Column.ToString()] = string.Empty;
                    _SUB_dataset.Tables["cmd_def"].ColumnChanged += new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                }
                return;
            }
        }


        /// <summary>
        /// A cmd_name command must parse as Int32 and be no greater than 65535. For example,
        /// "70000" gets the range message and "abc" gets the not-a-number message; either way the
        /// cell is blanked with the handler detached.
        /// </summary>
        private void C_TabPage_CMD_NAME_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ToString() == "command")
            {
                CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];

                if (mine.Count == 0)
                    return;
                DataRowView row = (DataRowView)mine.Current;
                try
                {
                    int zahl = Convert.ToInt32(row[e.Column.ToString()].ToString().Trim());
                    if (zahl > 65535)
                    {
                        MessageBox.Show("Accpetable command numbers: --> 0-65535 !", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        _SUB_dataset.Tables["cmd_name"].ColumnChanged -= new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
                        row[e.Column.ToString()] = string.Empty;
                        _SUB_dataset.Tables["cmd_name"].ColumnChanged += new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
                        return;
                    }
                    // The duplicate test compares column 0 as trimmed text, not as numbers, so "7"
                    // and "07" count as different commands.
                    int count = 0;
                    DataView dv = (DataView)mine.List;
                    foreach (DataRowView drv in dv)
                    {
                        if (drv.Row.RowState != DataRowState.Deleted && (drv[0].ToString().Trim() != string.Empty))
                        {
                            if (drv[0].ToString().Trim() == row[0].ToString().Trim())
                                count++;
                        }

                    }
                    if (count > 1)
                    {
                        _SUB_dataset.Tables["cmd_name"].ColumnChanged -= new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
                        row[0] = string.Empty;
                        _SUB_dataset.Tables["cmd_name"].ColumnChanged += new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
                        MessageBox.Show("The same command already exists in this Table!",
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Command is not a number!",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _SUB_dataset.Tables["cmd_name"].ColumnChanged -= new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
                    row[e.Column.ToString()] = string.Empty;
                    _SUB_dataset.Tables["cmd_name"].ColumnChanged += new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
                }
            }
        }

        /// <summary>
        /// Each live hart_arm row is kept only while some live cmd_def row has the same trimmed
        /// object, subsystem and attribute. The others are deleted and listed in one information
        /// message. For example, an arm for subsystem "Meas", object "Flow", attribute "2" survives
        /// only while a command row reads Meas/Flow/2.
        /// </summary>
        private void delAccessRights()
        {
            string all_arms = string.Empty;
            bool exists = false;
            for (int k = 0; k < _SUB_dataset.Tables["hart_arm"].Rows.Count; k++)
            {
                if (_SUB_dataset.Tables["hart_arm"].Rows[k].RowState != DataRowState.Deleted)
                {
                    for (int i = 0; i < _SUB_dataset.Tables["cmd_def"].Rows.Count; i++)
                    {
                        if (_SUB_dataset.Tables["cmd_def"].Rows[i].RowState != DataRowState.Deleted)
                        {
                            if (_SUB_dataset.Tables["hart_arm"].Rows[k]["Target Object Name"].ToString().Trim() == _SUB_dataset.Tables["cmd_def"].Rows[i]["object"].ToString().Trim()
                                && _SUB_dataset.Tables["hart_arm"].Rows[k]["Target Subsystem Name"].ToString().Trim() == _SUB_dataset.Tables["cmd_def"].Rows[i]["subsystem"].ToString().Trim()
                                && _SUB_dataset.Tables["hart_arm"].Rows[k]["Target Attribute Index"].ToString().Trim() == _SUB_dataset.Tables["cmd_def"].Rows[i]["attribute"].ToString().Trim())
                            {
                                exists = true;
                                break;
                            }
                        }
                    }
                    // exists is reset after every arm row, so each arm row is judged on its own
                    // match.
                    if (!exists)
                    {
                        all_arms += "-" + _SUB_dataset.Tables["hart_arm"].Rows[k]["Target Object Name"] + "' Subsystem: '" + _SUB_dataset.Tables["hart_arm"].Rows[k]["Target Subsystem Name"];
                        _SUB_dataset.Tables["hart_arm"].Rows[k].Delete();
                    }
                    exists = false;
                }
            }

            if (all_arms != string.Empty)
                MessageBox.Show("Access Rights for the following Object: '" + all_arms + "' was removed!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion Table- & Column Changed

        #region Update

        /// <summary>
        /// Rebuilds the dataClass combo as a blank entry, the seven built-in class names, then each
        /// non-empty data class from the dataclasses table. The grid must be showing "objects",
        /// since only that style has a dataClass combo. Under any other DataMember the style lookup
        /// gives null and the ComboBox access throws.
        /// </summary>
        public void UpdateDataClassCombo()
        {
            DataGridColumnStyle dgcs = this._datagrid.TableStyles[_datagrid.DataMember].GridColumnStyles["dataClass"];
            DataGridComboBoxColumn cols = (DataGridComboBoxColumn)dgcs;
            cols.ComboBox.Items.Clear();
            cols.ComboBox.Items.AddRange(
                new object[] { "",
                    "CONSTANT","DYNAMIC","STATIC_CYCLIC","STATIC_RARE",
                    "STATIC_FREQUENT_NO_DEFAULT","STATIC_FREQUENT_CONSTANT_DEFAULT","STATIC_FREQUENT_STATIC_DEFAULT"});
            foreach (DataRow row in _SUB_dataset.Tables["dataclasses"].Rows)
            {
                if (row.RowState != DataRowState.Deleted && (row[0].ToString().Trim() != string.Empty))
                    cols.ComboBox.Items.Add(row[0].ToString().Trim());
            }

            //'Falsche Einträge entfernen
            bool exists = false;
            // A new DataView shows current rows by default, so deleted objects rows are never
            // visited and no RowState test is needed. Any dataClass value missing from the rebuilt
            // list is blanked; for example, a class removed from the dataclasses table disappears
            // from every object that used it.
            DataView dv = new DataView(_SUB_dataset.Tables["objects"]);
            foreach (DataRowView drv in dv)
            {
                if (drv["dataClass"].ToString().Trim() != string.Empty)
                {
                    foreach (string cur in cols.ComboBox.Items)
                    {
                        if (cur == drv["dataClass"].ToString().Trim())
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                        drv["dataClass"] = string.Empty;
                    else
                        exists = false;
                }
            }
        }



        /// <summary>
        /// Rebuilds the command combo from column 0 of cmd_name, skipping blanks and repeats, then
        /// blanks any cmd_def.command value that is no longer listed. The grid must be showing
        /// cmd_def for the "command" style lookup to succeed.
        /// </summary>
        public void UpdateHartCommand()
        {
            DataGridColumnStyle dgcs = _datagrid.TableStyles[_datagrid.DataMember].GridColumnStyles["command"];
            DataGridComboBoxColumn cols = (DataGridComboBoxColumn)dgcs;
            cols.ComboBox.Items.Clear();
            foreach (DataRow row in _SUB_dataset.Tables["cmd_name"].Rows)
            {
                if (row.RowState != DataRowState.Deleted && (row[0].ToString().Trim() != string.Empty))
                {
                    if (!cols.ComboBox.Items.Contains(row[0].ToString().Trim()))
                        cols.ComboBox.Items.Add(row[0].ToString().Trim());
                }
            }

            //'Falsche Einträge entfernen
            bool exists = false;
            DataView dv = new DataView(_SUB_dataset.Tables["cmd_def"]);
            foreach (DataRowView drv in dv)
            {
                if (drv["command"].ToString().Trim() != string.Empty)
                {
                    foreach (string cur in cols.ComboBox.Items)
                    {
                        if (cur == drv["command"].ToString().Trim())
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                        drv["command"] = string.Empty;
                    else
                        exists = false;
                }
            }
        }
        #endregion Update

        #region System

        /// <summary>
        /// Builds the hover tooltip for cmd_def rows (access rights) or objects rows (attached
        /// values). hitRow_ToolTip keeps the work to one rebuild per row entered.
        /// </summary>
        private void _datagrid_MouseMove(object sender, MouseEventArgs e)
        {

            DataGrid.HitTestInfo hti = _datagrid.HitTest(new Point(e.X, e.Y));
            CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];
            // dv.Count equals the index of the empty append row at the bottom of the grid, so
            // hti.Row == dv.Count means the pointer is on that row.
            DataView dv = (DataView)mine.List;
            string entry;
            int i;
            ArrayList list;


            // arms header
            if (_datagrid.DataMember == "cmd_def" || _datagrid.DataMember == "cmd_name")
            {
                // A rebuild happens only for a data cell of a real row other than the one already
                // shown. The inner DataMember test leaves cmd_name with the hide logic below only.
                if (hti.Type == System.Windows.Forms.DataGrid.HitTestType.Cell && hti.Row != hitRow_ToolTip && hti.Row != -1 && hti.Row != dv.Count && _datagrid.DataMember == "cmd_def")
                {
                    hitRow_ToolTip = hti.Row;
                    if (toolTips != null && toolTips.Active)
                        toolTips.Active = false;

                    // Grid columns 2, 3 and 4 are read as subsystem, object and attribute. These
                    // indexes count grid column styles, which AddTableStyles adds in the table's
                    // column order.
                    string sub = _datagrid[hti.Row, 2].ToString();
                    string obj = _datagrid[hti.Row, 3].ToString();
                    string att = _datagrid[hti.Row, 4].ToString();
                    string bas_Text = string.Empty;
                    string std_Text = string.Empty;
                    string adv_Text = string.Empty;
                    string svc_Text = string.Empty;

                    if (obj != string.Empty && sub != string.Empty)
                    {
                        // The Bas, Std, Adv and Svc codes of all matching arm rows are
                        // concatenated. With one match, "RW" becomes "    Read-Write" and an empty
                        // code becomes "    -->NOT SET<--". Two matches give something like
                        // "RORW", which hits no case and is shown as it is.
                        for (i = 0; i < _SUB_dataset.Tables["hart_arm"].Rows.Count; i++)
                        {
                            if (_SUB_dataset.Tables["hart_arm"].Rows[i].RowState != DataRowState.Deleted)
                            {
                                if (_SUB_dataset.Tables["hart_arm"].Rows[i]["Target Subsystem Name"].ToString().Trim() == sub && _SUB_dataset.Tables["hart_arm"].Rows[i]["Target Object Name"].ToString().Trim() == obj
                                    && _SUB_dataset.Tables["hart_arm"].Rows[i]["Target Attribute Index"].ToString().Trim() == att)
                                {
                                    bas_Text += _SUB_dataset.Tables["hart_arm"].Rows[i]["Bas"].ToString().Trim();
                                    std_Text += _SUB_dataset.Tables["hart_arm"].Rows[i]["Std"].ToString().Trim();
                                    adv_Text += _SUB_dataset.Tables["hart_arm"].Rows[i]["Adv"].ToString().Trim();
                                    svc_Text += _SUB_dataset.Tables["hart_arm"].Rows[i]["Svc"].ToString().Trim();
                                }
                            }
                        }
                        list = new ArrayList();
                        list.Add(bas_Text); list.Add(std_Text); list.Add(adv_Text); list.Add(svc_Text);

                        for (i = 0; i < list.Count; i++)
                        {
                            switch (list[i].ToString().Trim())
                            {
                                case "NA":
                                    list[i] = "    Not Access";
                                    break;
                                case "RO":
                                    list[i] = "    Read Only";
                                    break;
                                case "WO":
                                    list[i] = "    Write Only";
                                    break;
                                case "RW":
                                    list[i] = "    Read-Write";
                                    break;
                                case "":
                                    list[i] = "    -->NOT SET<--";
                                    break;
                                default:
                                    break;
                            }
                        }

                        toolTips.SetToolTip(_datagrid, "Access Rights for Object: " + obj + "\n-->Basic         : " + list[0] + "\n-->Standart   : " + list[1] +
                                "\n-->Advanced : " + list[2] + "\n-->Service     : " + list[3]);
                        toolTips.Active = true;
                    }

                }
                // Moving onto the append row, a column header or a row header hides the tooltip
                // and forgets the row, so returning to the same row builds it again.
                if (hti.Row == dv.Count || hti.Type == System.Windows.Forms.DataGrid.HitTestType.ColumnHeader || hti.Type == System.Windows.Forms.DataGrid.HitTestType.RowHeader)
                {
                    hitRow_ToolTip = -1;
                    toolTips.Active = false;
                }
            }
            else
            {
                // For objects, the hovered row's grid column 0 is the object name. It is looked up
                // in objects, defaults, descriptors and display, matched trimmed and
                // case-sensitive.
                if (hti.Type == System.Windows.Forms.DataGrid.HitTestType.Cell && hti.Row != hitRow_ToolTip && hti.Row != -1 && hti.Row != dv.Count && _datagrid.DataMember == "objects")
                {
                    hitRow_ToolTip = hti.Row;
                    if (toolTips != null && toolTips.Active)
                        toolTips.Active = false;

                    entry = _datagrid[hti.Row, 0].ToString();
                    if (entry != string.Empty)
                    {
                        string brief_Text = string.Empty;
                        string default_Text = string.Empty;
                        string descriptor_Text = string.Empty;
                        string display_Text = string.Empty;
                        // If several live rows share the name, the last one's briefDescription
                        // wins. An empty result is shown as NOT SET.
                        for (i = 0; i < _SUB_dataset.Tables["objects"].Rows.Count; i++)
                        {
                            if (_SUB_dataset.Tables["objects"].Rows[i].RowState != DataRowState.Deleted)
                            {
                                if (_SUB_dataset.Tables["objects"].Rows[i]["object"].ToString().Trim() == entry)
                                    brief_Text = _SUB_dataset.Tables["objects"].Rows[i]["briefDescription"].ToString();
                            }
                        }
                        if (brief_Text == string.Empty)
                            brief_Text = "    -->NOT SET<--";


                        // Each default and descriptor adds a line "[attribute]: value"; each
                        // display row adds "[attribute]: displayFormat, definition". For example,
                        // a default with attribute "0" and value "5" adds "[0]: 5".
                        for (i = 0; i < _SUB_dataset.Tables["defaults"].Rows.Count; i++)
                        {
                            if (_SUB_dataset.Tables["defaults"].Rows[i].RowState != DataRowState.Deleted)
                            {
                                if (_SUB_dataset.Tables["defaults"].Rows[i]["object"].ToString().Trim() == entry)
                                    default_Text += "\n           [" + _SUB_dataset.Tables["defaults"].Rows[i]["attribute"].ToString().Trim() + "]: " + _SUB_dataset.Tables["defaults"].Rows[i]["value"].ToString().Trim();
                            }
                        }
                        if (default_Text == string.Empty)
                            default_Text = "      -->NOT SET<--";

                        for (i = 0; i < _SUB_dataset.Tables["descriptors"].Rows.Count; i++)
                        {
                            if (_SUB_dataset.Tables["descriptors"].Rows[i].RowState != DataRowState.Deleted)
                            {
                                if (_SUB_dataset.Tables["descriptors"].Rows[i]["object"].ToString().Trim() == entry)
                                    descriptor_Text += "\n           [" + _SUB_dataset.Tables["descriptors"].Rows[i]["attribute"].ToString().Trim() + "]: " + _SUB_dataset.Tables["descriptors"].Rows[i]["value"].ToString().Trim();
                            }
                        }
                        if (descriptor_Text == string.Empty)
                            descriptor_Text = " -->NOT SET<--";

                        for (i = 0; i < _SUB_dataset.Tables["display"].Rows.Count; i++)
                        {
                            if (_SUB_dataset.Tables["display"].Rows[i].RowState != DataRowState.Deleted)
                            {
                                if (_SUB_dataset.Tables["display"].Rows[i]["object"].ToString().Trim() == entry)
                                    display_Text += "\n           [" + _SUB_dataset.Tables["display"].Rows[i]["attribute"].ToString().Trim() + "]: " + _SUB_dataset.Tables["display"].Rows[i]["displayFormat"].ToString().Trim() + ", " +
                                        _SUB_dataset.Tables["display"].Rows[i]["definition"].ToString().Trim();
                            }
                        }
                        if (display_Text == string.Empty)
                            display_Text = "      -->NOT SET<--";

                        toolTips.SetToolTip(_datagrid, "Object: " + entry + "\n-->BriefDescription: " + brief_Text + "\n-->Default Values: " + default_Text +
                                                            "\n-->Descriptor Values: " + descriptor_Text + "\n-->Display Values: " + display_Text);
                        toolTips.Active = true;
                    }

                }
                if (hti.Row == dv.Count || hti.Type == System.Windows.Forms.DataGrid.HitTestType.ColumnHeader || hti.Type == System.Windows.Forms.DataGrid.HitTestType.RowHeader)
                {
                    hitRow_ToolTip = -1;
                    toolTips.Active = false;
                }
            }
        }

        /// <summary>
        /// Gives the grid focus when it scrolls.
        /// </summary>
        private void _datagrid_Scroll(object sender, EventArgs e)
        {
            this._datagrid.Focus();
        }
        /// <summary>
        /// e.g. "objects" gives "objects" and "objects.descriptors" gives "descriptors". Only the
        /// right button does anything more.
        /// </summary>
        private void _datagrid_MouseDown(object sender, MouseEventArgs e)
        {
            string data = this._datagrid.DataMember.ToString().Trim();
            string[] dataSplit = data.Split('.');
            _current_DT = dataSplit[dataSplit.Length - 1].ToString();

            switch (e.Button)
            {
                case MouseButtons.Right:
                    {
                        DataGrid.HitTestInfo hti = this._datagrid.HitTest(e.X, e.Y);
                        // Row -1 means the click hit no data row, such as a header or empty space.
                        // Clearing the menu there means nothing pops up.
                        if (hti.Row == -1)
                        {
                            this._datagrid.ContextMenu = null;
                            break;
                        }
                        this._datagrid.ContextMenu = contextMenu1;

                        // Items are shared between clicks, so each right-click first makes all of
                        // them visible and enabled, then hides and disables per table and row
                        // below.
                        foreach (MenuItem mnu in contextMenu1.MenuItems)
                        {
                            mnu.Enabled = true;
                            mnu.Visible = true;
                        }
                        CurrencyManager mine = (CurrencyManager)this._datagrid.BindingContext[this._datagrid.DataSource, this._datagrid.DataMember];

                        // With no rows at all, every item is hidden.
                        if (mine.List.Count == 0)
                        {
                            foreach (MenuItem mnu in contextMenu1.MenuItems)
                                mnu.Visible = false;
                            break;
                        }
                        DataRowView row = (DataRowView)mine.Current;

                        // For these four tables only the separator-free pair New Row and Delete
                        // Entry remain, at positions 6 and 7.
                        if (this._datagrid.DataMember == "dataclasses" || this._datagrid.DataMember == "methods" || this._datagrid.DataMember == "defines" || this._datagrid.DataMember == "cmd_name")
                        {
                            contextMenu1.MenuItems[0].Visible = false;
                            contextMenu1.MenuItems[1].Visible = false;
                            contextMenu1.MenuItems[2].Visible = false;
                            contextMenu1.MenuItems[3].Visible = false;
                            contextMenu1.MenuItems[4].Visible = false;
                            contextMenu1.MenuItems[5].Visible = false;
                        }
                        else if (this._datagrid.DataMember == "cmd_def")
                        {
                            contextMenu1.MenuItems[0].Visible = false;
                            contextMenu1.MenuItems[1].Visible = false;
                            contextMenu1.MenuItems[2].Visible = false;
                            contextMenu1.MenuItems[3].Visible = false;

                            // cmd_def keeps Set Access Rights (item 4) visible, but enabled only
                            // when the row has both a subsystem and an object.
                            string sub = row.Row["subsystem"].ToString().Trim(), obj = row.Row["object"].ToString().Trim();
                            if (sub == string.Empty || obj == string.Empty)
                            {
                                contextMenu1.MenuItems[4].Enabled = false;
                            }

                        }
                        else
                        {
                            // All other tables take this branch. It reads the object,
                            // T_DATA_OBJECT and objectCount columns, so any table reaching it must
                            // have those columns.
                            contextMenu1.MenuItems[4].Visible = false;
                            _selectedObject = row.Row["object"].ToString().Trim();
                            string t_data_obj = row.Row["T_DATA_OBJECT"].ToString().Trim();
                            string obj_count = row.Row["objectCount"].ToString().Trim();
                            // Without an object name, items 0 to 4 are disabled. With a name but
                            // no type or count, only Brief Description stays enabled. Otherwise
                            // the descriptor item needs a non-empty DescriptorType list and the
                            // defaults item needs HasType to return true, while the display item
                            // stays enabled.
                            if (_selectedObject == string.Empty)
                            {
                                contextMenu1.MenuItems[0].Enabled = false;
                                contextMenu1.MenuItems[1].Enabled = false;
                                contextMenu1.MenuItems[2].Enabled = false;
                                contextMenu1.MenuItems[3].Enabled = false;
                                contextMenu1.MenuItems[4].Enabled = false;
                            }
                            else
                            {
                                if (t_data_obj == string.Empty || obj_count == string.Empty)
                                {
                                    contextMenu1.MenuItems[1].Enabled = false;
                                    contextMenu1.MenuItems[2].Enabled = false;
                                    contextMenu1.MenuItems[3].Enabled = false;
                                    contextMenu1.MenuItems[4].Enabled = false;
                                }
                                else
                                {
                                    ArrayList descriptors = S_Search.DescriptorType(_T_DATA_OBJ_DS, _SUB_dataset, t_data_obj);
                                    if (descriptors.Count == 0) contextMenu1.MenuItems[2].Enabled = false;

                                    if (!S_Search.HasType(_T_DATA_OBJ_DS, _SUB_dataset, t_data_obj)) contextMenu1.MenuItems[1].Enabled = false;
                                }
                            }
                        }
                        break;
                    }




            }
        }

        /// <summary>
        /// For cmd_def only, refills the subsystem, object and attribute combos so they offer
        /// choices valid for the current row.
        /// </summary>
        public void _datagrid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_datagrid.DataMember == "cmd_def")
            {
                DataGridColumnStyle dgcs = _datagrid.TableStyles[_datagrid.DataMember].GridColumnStyles["subsystem"];
                DataGridComboBoxColumn cols = (DataGridComboBoxColumn)dgcs;
                cols.ComboBox.Items.Clear();
                // The subsystem list is rebuilt from project_ET.SubSystemList keys on every cell
                // change, so subsystems added since the last change appear.
                foreach (string key_subsystem in project_ET.SubSystemList.Keys)
                {
                    cols.ComboBox.Items.Add(key_subsystem);
                }

                CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];
                if (mine.Count == 0) return;
                DataRowView row = (DataRowView)mine.Current;

                string sub = row["subsystem"].ToString().Trim(), obj = row["object"].ToString().Trim();
                bool found = false;
                int obj_count = 0;

                // The row's subsystem is matched ignoring case, and the key's own spelling is then
                // used for the SubSystemList lookup. For example, "meas" finds key "Meas".
                foreach (string key_subsystem in cols.ComboBox.Items)
                {
                    if (key_subsystem.ToString().Trim().ToUpper() == sub.ToUpper())
                    {
                        sub = key_subsystem.ToString().Trim();
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    // Collects the chosen subsystem's live, non-empty object names for the object
                    // combo.
                    DataTable foundcols = new DataTable();
                    foundcols.Columns.Add("object", typeof(string));

                    C_DataSet ds_sub = (C_DataSet)project_ET.SubSystemList[sub];
                    foreach (DataRow dr in ds_sub.Tables["objects"].Rows)
                    {
                        if (dr.RowState != DataRowState.Deleted && dr[0].ToString().Trim() != string.Empty)
                        {
                            foundcols.Rows.Add(new object[] { dr[0].ToString().Trim() });
                            if (dr[0].ToString().Trim() == obj && dr[4].ToString().Trim() != string.Empty)
                            {
                                // Column 4 of an object row is read as its objectCount. An empty
                                // value is skipped, since Convert.ToInt16 would throw on it; the
                                // object then gets no index list, as a count of 1.
                                obj_count = Convert.ToInt16(dr[4]);
                            }
                        }
                    }

                    dgcs = _datagrid.TableStyles[_datagrid.DataMember].GridColumnStyles["object"];
                    cols = (DataGridComboBoxColumn)dgcs;
                    cols.ComboBox.Items.Clear();
                    foreach (DataRow dr in foundcols.Rows)
                    {
                        cols.ComboBox.Items.Add(dr[0].ToString().Trim());
                    }
                    cols.ComboBox.Enabled = true;

                    // The attribute list depends on the object's type. A structure type gives a
                    // blank entry plus the structure's entries. Otherwise an objectCount above 1
                    // gives a blank entry plus the indexes; for example, 3 gives "", "0", "1",
                    // "2". Any other case gives an empty list. If no object is chosen, or its type
                    // is empty, the attribute combo is left as it was.
                    if (obj != string.Empty)
                    {
                        string dataObject = string.Empty;
                        for (int i = 0; i < ds_sub.Tables["objects"].Rows.Count; i++)
                        {
                            if (ds_sub.Tables["objects"].Rows[i].RowState != DataRowState.Deleted)
                            {
                                if (ds_sub.Tables["objects"].Rows[i]["object"].ToString().Trim() == obj)
                                {
                                    dataObject = ds_sub.Tables["objects"].Rows[i]["T_Data_Object"].ToString().Trim();
                                    break;
                                }
                            }
                        }
                        if (dataObject != string.Empty)
                        {
                            //Hole structure types
                            ArrayList structure = S_Search.StructureType(project_ET.T_DATA_OBJ_DS, ds_sub, dataObject);
                            if (structure.Count != 0)
                            {
                                dgcs = _datagrid.TableStyles[_datagrid.DataMember].GridColumnStyles["attribute"];
                                cols = (DataGridComboBoxColumn)dgcs;
                                cols.ComboBox.Items.Clear();

                                cols.ComboBox.Items.Add("");
                                foreach (string key_attribute in structure)
                                {
                                    cols.ComboBox.Items.Add(key_attribute);
                                }
                            }
                            else
                            {
                                if (obj_count > 1)
                                {
                                    dgcs = _datagrid.TableStyles[_datagrid.DataMember].GridColumnStyles["attribute"];
                                    cols = (DataGridComboBoxColumn)dgcs;
                                    cols.ComboBox.Items.Clear();
                                    cols.ComboBox.Items.Add("");
                                    for (int i = 0; i < obj_count; i++)
                                    {
                                        cols.ComboBox.Items.Add(i.ToString());
                                    }
                                }
                                else
                                {
                                    dgcs = _datagrid.TableStyles[_datagrid.DataMember].GridColumnStyles["attribute"];
                                    cols = (DataGridComboBoxColumn)dgcs;
                                    cols.ComboBox.Items.Clear();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An unknown subsystem empties the object combo.
                    dgcs = _datagrid.TableStyles[_datagrid.DataMember].GridColumnStyles["object"];
                    cols = (DataGridComboBoxColumn)dgcs;
                    cols.ComboBox.Items.Clear();
                }
            }
        }


        #endregion System


        #region ContextMenus
        /// <summary>
        /// Each dialog item passes the grid's current row view, the relevant datasets and an X
        /// screen coordinate derived from the page location. ShowDialog blocks until the dialog
        /// closes.
        /// </summary>
        private void mnuItem_briefDescription_Click(object sender, EventArgs e)
        {
            CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];
            DataRowView drv = (DataRowView)mine.Current;
            F_Object_BriefDescription f_BriefDescr = new F_Object_BriefDescription(ref drv, ref _SUB_dataset, this.PointToScreen(this.Location).X);
            f_BriefDescr.ShowDialog();
        }


        private void mnuItem_defaults_Click(object sender, EventArgs e)
        {
            CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];
            DataRowView drv = (DataRowView)mine.Current;
            F_Object_Defaults f_Defaults = new F_Object_Defaults(ref drv, ref _T_DATA_OBJ_DS, ref _SUB_dataset, this.PointToScreen(this.Location).X);
            f_Defaults.ShowDialog();
        }


        private void mnuItem_descriptors_Click(object sender, EventArgs e)
        {
            CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];
            DataRowView drv = (DataRowView)mine.Current;
            F_Object_Descriptors f_Descriptors = new F_Object_Descriptors(ref drv, ref _T_DATA_OBJ_DS, ref _SUB_dataset, this.PointToScreen(this.Location).X);
            f_Descriptors.ShowDialog();
        }
        private void mnuItem_display_Click(object sender, EventArgs e)
        {
            CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];
            DataRowView drv = (DataRowView)mine.Current;
            F_Object_Displays f_Displays = new F_Object_Displays(ref drv, ref _T_DATA_OBJ_DS, ref _SUB_dataset, this.PointToScreen(this.Location).X);
            f_Displays.ShowDialog();
        }

        private void mnuItem_AccessRights_Click(object sender, EventArgs e)
        {
            CurrencyManager mine = (CurrencyManager)_datagrid.BindingContext[_datagrid.DataSource, _datagrid.DataMember];
            DataRowView drv = (DataRowView)mine.Current;
            // Unlike the object dialogs, the access rights dialog gets the subsystem dataset
            // without ref and no type dataset.
            F_Hart_Arms f_Arms = new F_Hart_Arms(ref drv, _SUB_dataset, this.PointToScreen(this.Location).X);
            f_Arms.ShowDialog();
        }


        /// <summary>
        /// Adds a row at the current index. For tables with watchers, the watchers are off while
        /// the row is inserted, so the blank new row does not trigger duplicate checks, reference
        /// cleanup or messages.
        /// </summary>
        private void mnuItem_newEntry_Click(object sender, EventArgs e)
        {
            if (this._datagrid.DataMember == "objects")
            {
                _SUB_dataset.Tables["objects"].ColumnChanged -= new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);

                #region Deactivation
                // Relations and all constraints are removed, so the row is inserted while no
                // relation or constraint on objects.object exists.
                _SUB_dataset.Relations.Clear();
                _SUB_dataset.EnforceConstraints = false;
                foreach (C_DataTable dt in _SUB_dataset.Tables)
                    dt.Constraints.Clear();

                _datagrid.NewRowAtCurrentIndex();

                #endregion Deactivation

                #region ReActivation
                // The three relations are rebuilt from objects.object to the object column of
                // descriptors, defaults and display, each named after its child table. When added
                // to the dataset, each relation creates a unique constraint on the parent column
                // and a foreign key on the child.
                DataColumn parentColumn = _SUB_dataset.Tables["objects"].Columns["object"];
                DataColumn childColumn = _SUB_dataset.Tables["descriptors"].Columns["object"];
                DataRelation relation = new DataRelation("descriptors", parentColumn, childColumn);
                _SUB_dataset.Relations.Add(relation);

                parentColumn = _SUB_dataset.Tables["objects"].Columns["object"];
                childColumn = _SUB_dataset.Tables["defaults"].Columns["object"];
                relation = new DataRelation("defaults", parentColumn, childColumn);
                _SUB_dataset.Relations.Add(relation);

                parentColumn = _SUB_dataset.Tables["objects"].Columns["object"];
                childColumn = _SUB_dataset.Tables["display"].Columns["object"];
                relation = new DataRelation("display", parentColumn, childColumn);
                _SUB_dataset.Relations.Add(relation);

                #endregion ReActivation
                _SUB_dataset.Tables["objects"].ColumnChanged += new DataColumnChangeEventHandler(Table_Objects_ColumnChanged);

                return;
            }

            if (this._datagrid.DataMember == "defines")
            {
                // All three defines handlers are detached, so the new blank row raises neither
                // duplicate checks nor reference cleanup.
                _SUB_dataset.Tables["defines"].ColumnChanged -= new DataColumnChangeEventHandler(Table_Defines_ColumnChanged);
                _SUB_dataset.Tables["defines"].ColumnChanging -= new DataColumnChangeEventHandler(C_TabPage_Defines_ColumnChanging);
                _SUB_dataset.Tables["defines"].RowDeleting -= new DataRowChangeEventHandler(C_TabPage_Defines_RowDeleting);

                _datagrid.NewRowAtCurrentIndex();

                _SUB_dataset.Tables["defines"].ColumnChanged += new DataColumnChangeEventHandler(Table_Defines_ColumnChanged);
                _SUB_dataset.Tables["defines"].ColumnChanging += new DataColumnChangeEventHandler(C_TabPage_Defines_ColumnChanging);
                _SUB_dataset.Tables["defines"].RowDeleting += new DataRowChangeEventHandler(C_TabPage_Defines_RowDeleting);
                return;
            }

            if (this._datagrid.DataMember == "cmd_def")
            {
                // cmd_def and cmd_name insert with their own validators detached, for the same
                // reason.
                _SUB_dataset.Tables["cmd_def"].ColumnChanged -= new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                _datagrid.NewRowAtCurrentIndex();
                _SUB_dataset.Tables["cmd_def"].ColumnChanged += new DataColumnChangeEventHandler(Table_CMD_DEF_ColumnChanged);
                return;
            }

            if (this._datagrid.DataMember == "cmd_name")
            {
                _SUB_dataset.Tables["cmd_name"].ColumnChanged -= new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
                _datagrid.NewRowAtCurrentIndex();
                _SUB_dataset.Tables["cmd_name"].ColumnChanged += new DataColumnChangeEventHandler(C_TabPage_CMD_NAME_ColumnChanged);
                return;
            }


            // Other tables have no handler to suspend, so the row is inserted directly.
            this._datagrid.NewRowAtCurrentIndex();
        }


        private void mnuItem_deleteEntry_Click(object sender, EventArgs e)
        {
            MenuItem mnu = (MenuItem)sender;
            // The grid is focused before its current row is deleted.
            _datagrid.Focus();
            _datagrid.DelteCurrentRow();
        }
        #endregion ContextMenus



        #region TableStyles
        /// <summary>
        /// Creates one table style per table, keyed by table name. Named table/column pairs get
        /// combo columns, objects.briefDescription gets no column, and everything else gets a text
        /// column. Every table must be a C_DataTable for the foreach cast to succeed.
        /// </summary>
        public void AddTableStyles()
        {
            DataGridTableStyle ts;
            DataGridTextBoxColumn textColumn;
            DataGridComboBoxColumn comboCol;


            foreach (C_DataTable dt in this._SUB_dataset.Tables)//In each table
            {
                //Create a new table style and assign some properties with tekst tranertics
                ts = new DataGridTableStyle();
                // These settings apply to every table: 20-pixel rows, light yellow alternate rows,
                // and no sorting.
                ts.PreferredRowHeight = 20;
                ts.AlternatingBackColor = Color.LightYellow;
                ts.MappingName = dt.TableName;
                ts.AllowSorting = false;

                //Add the column struture to the table
                foreach (DataColumn dc in dt.Columns)
                {
                    if (dc.ColumnName == "dataClass" && dt.TableName == "objects")
                    {
                        // The initial dataClass list is the blank entry, the built-in names and
                        // the non-empty data classes with repeats skipped. UpdateDataClassCombo
                        // rebuilds it later.
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.ComboBox.Items.AddRange(      //'minimale Auswahlmöglichkeiten
                            new object[]{  "",
                                          "CONSTANT","DYNAMIC","STATIC_CYCLIC","STATIC_RARE",
                                          "STATIC_FREQUENT_NO_DEFAULT","STATIC_FREQUENT_CONSTANT_DEFAULT","STATIC_FREQUENT_STATIC_DEFAULT"});

                        foreach (DataRow row in _SUB_dataset.Tables["dataclasses"].Rows)
                        {
                            if (row.RowState != DataRowState.Deleted && (row[0].ToString().Trim() != string.Empty))
                            {
                                if (!comboCol.ComboBox.Items.Contains(row[0].ToString().Trim()))
                                    comboCol.ComboBox.Items.Add(row[0].ToString().Trim());
                            }
                        }

                        comboCol.MappingName = "dataClass";
                        comboCol.HeaderText = "dataClass";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;

                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "T_DATA_OBJECT" && dt.TableName == "objects")
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        DataTable dt_temp = new DataTable();
                        dt_temp.TableName = "T_DATA_OBJECT";
                        dt_temp.Columns.Add("T_DATA_OBJECT", typeof(string));


                        // T_DATA_OBJECT choices are column 0 of the project's constructor table,
                        // followed by the subsystem's own constructor rows when that table exists,
                        // with repeats dropped.
                        foreach (DataRow row in _T_DATA_OBJ_DS.Tables["constructor"].Rows)
                        {
                            if (!comboCol.ComboBox.Items.Contains(row[0].ToString().Trim()))
                                comboCol.ComboBox.Items.Add(row[0].ToString().Trim());
                        }

                        if (_SUB_dataset.Tables.Contains("constructor"))
                        {
                            foreach (DataRow row in _SUB_dataset.Tables["constructor"].Rows)
                            {
                                if (!comboCol.ComboBox.Items.Contains(row[0].ToString().Trim()))
                                    comboCol.ComboBox.Items.Add(row[0].ToString().Trim());
                            }
                        }

                        comboCol.MappingName = "T_DATA_OBJECT";
                        comboCol.HeaderText = "T_DATA_OBJECT";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;

                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "Type" && dt.TableName == "methods")
                    {
                        comboCol = new DataGridComboBoxColumn(true);
                        // Type choices for methods come from basicType in the project's datatypes
                        // table, with repeats dropped.
                        foreach (DataRow row in _T_DATA_OBJ_DS.Tables["datatypes"].Rows)
                        {
                            if (!comboCol.ComboBox.Items.Contains(row["basicType"].ToString().Trim()))
                                comboCol.ComboBox.Items.Add(row["basicType"].ToString().Trim());
                        }


                        comboCol.MappingName = "Type";
                        comboCol.HeaderText = "Type";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;

                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "direction" && dt.TableName == "objects")
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.ComboBox.Items.AddRange(      //'minimale Auswahlmöglichkeiten
                            new object[]{"INPUT","OUTPUT",
                                          "CONTAINED", "INOUT"});

                        comboCol.MappingName = "direction";
                        comboCol.HeaderText = "direction";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;

                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "briefDescription" && dt.TableName == "objects")
                    {
                        // briefDescription gets no grid column. It is edited through the Brief
                        // Description dialog and shown in the tooltip, and grid column indexes
                        // after it shift left by one.
                        continue;
                    }
                    else if (dc.ColumnName == "storageQualifier" && dt.TableName == "objects")   //storageQualifier
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.ComboBox.Items.AddRange(      //'minimale Auswahlmöglichkeiten
                            new object[]{  "",
                                          "RAM","NON_VOLATILE","ROM",
                                          "READONLY_RAM","READONLY_NOV"});

                        comboCol.MappingName = "storageQualifier";
                        comboCol.HeaderText = "storageQualifier";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;

                        ts.GridColumnStyles.Add(comboCol);
                    }

                    else if (dc.ColumnName == "referenceDataClass" && dt.TableName == "dataclasses")
                    {
                        // referenceDataClass offers only the seven built-in class names, without a
                        // blank entry and without user data classes.
                        comboCol = new DataGridComboBoxColumn(true);
                        comboCol.ComboBox.Items.AddRange(      //'minimale Auswahlmöglichkeiten
                            new object[]{
                                          "CONSTANT","DYNAMIC","STATIC_CYCLIC","STATIC_RARE",
                                          "STATIC_FREQUENT_NO_DEFAULT","STATIC_FREQUENT_CONSTANT_DEFAULT","STATIC_FREQUENT_STATIC_DEFAULT"});

                        comboCol.MappingName = "referenceDataClass";
                        comboCol.HeaderText = "referenceDataClass";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;

                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "function" && dt.TableName == "cmd_name")
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.ComboBox.Items.AddRange(
                            new object[]{"READ","WRITE"});

                        comboCol.MappingName = "function";
                        comboCol.HeaderText = "function";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "configChanged" && dt.TableName == "cmd_name")
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.ComboBox.Items.AddRange(
                            new object[] { "YES", "NO" });

                        comboCol.MappingName = "configChanged";
                        comboCol.HeaderText = "configChanged";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "command" && dt.TableName == "cmd_def")
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        // The initial command choices are taken from cmd_name column 0.
                        // UpdateHartCommand later rebuilds them without repeats.
                        foreach (DataRow row in _SUB_dataset.Tables["cmd_name"].Rows)
                        {
                            if (row.RowState != DataRowState.Deleted && (row[0].ToString().Trim() != string.Empty))
                                comboCol.ComboBox.Items.Add(row[0].ToString().Trim());
                        }

                        comboCol.MappingName = "command";
                        comboCol.HeaderText = "command";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "conversion" && dt.TableName == "cmd_def")
                    {
                        comboCol = new DataGridComboBoxColumn(true);
                        comboCol.ComboBox.Items.AddRange(
                            new object[] { "NONE", "PASC_ASC", "UNIT" });

                        comboCol.MappingName = "conversion";
                        comboCol.HeaderText = "conversion";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }
                    else if (dc.ColumnName == "subsystem" && dt.TableName == "cmd_def")
                    {
                        // The initial subsystem choices are the project's keys. CurrentCellChanged
                        // refills them on each cell change.
                        comboCol = new DataGridComboBoxColumn(false);
                        foreach (string key_subsystem in project_ET.SubSystemList.Keys)
                        {
                            comboCol.ComboBox.Items.Add(key_subsystem);
                        }

                        comboCol.MappingName = "subsystem";
                        comboCol.HeaderText = "subsystem";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }

                    else if (dc.ColumnName == "object" && dt.TableName == "cmd_def")
                    {
                        // The object and attribute combos start empty. CurrentCellChanged fills
                        // them for the current row.
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.MappingName = "object";
                        comboCol.HeaderText = "object";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }

                    else if (dc.ColumnName == "attribute" && dt.TableName == "cmd_def")
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.MappingName = "attribute";
                        comboCol.HeaderText = "attribute";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }


                    else if (dc.ColumnName == "isslot" && dt.TableName == "cmd_def")
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.ComboBox.Items.AddRange(
                            new object[] { "YES", "NO" });

                        comboCol.MappingName = "isslot";
                        comboCol.HeaderText = "isslot";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }

                    else if (dc.ColumnName == "type" && dt.TableName == "cmd_def")
                    {
                        comboCol = new DataGridComboBoxColumn(false);
                        comboCol.ComboBox.Items.AddRange(
                            new object[] { "REQ+RES", "REQUEST", "RESPOND", "SLOT" });

                        comboCol.MappingName = "type";
                        comboCol.HeaderText = "type";
                        comboCol.Alignment = HorizontalAlignment.Left;
                        comboCol.NullText = string.Empty;
                        comboCol.Width = 100;
                        ts.GridColumnStyles.Add(comboCol);
                    }


                    else
                    {
                        // Any column not named above becomes a plain text column headed by its
                        // column name.
                        textColumn = new DataGridTextBoxColumn();
                        textColumn.MappingName = dc.ColumnName;
                        textColumn.HeaderText = dc.ColumnName;
                        textColumn.NullText = string.Empty;
                        ts.GridColumnStyles.Add(textColumn);
                    }
                }
                // MappingName equals the table name, which is what the
                // TableStyles[_datagrid.DataMember] lookups elsewhere rely on.
                this._datagrid.TableStyles.Add(ts);
            }
        }
        #endregion TableStyles
    }
}

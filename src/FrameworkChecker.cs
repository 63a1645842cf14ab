/*
 * Extends the ADO.NET DataTable and DataSet types with per-table file details (name, path, module,
 * revisions, a comment and a change flag) and with a subsystem name and path.
 * DataGridComboBoxColumn lays a combo box over a DataGrid cell while it is edited. Its event
 * handlers set flags that Commit later reads to write the chosen or typed text back to the row.
 * F_ShowRevision takes a C_DataSet, shows the subsystem values from its "main" table and lists one
 * row per table. It lets the user edit per-table comments and two subsystem values, and writes
 * those edits back into the data set, raising CsvTableHasChanges, when the form closes.
 * S_RecycleBin sends a single path to the recycle bin through the shell's SHFileOperation.
 */
using System; 
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Data;
using System.Drawing;
using Thread = System.Threading.Thread;


namespace EntryTool
{
    /// <summary>
    /// A DataTable carrying extra per-table values beside its rows; F_ShowRevision reads
    /// CsvFileName, CsvModule, CsvModuleRevision and CsvFileRevision for its list, and edits
    /// CsvCommentString, setting CsvTableHasChanges to true when it does.
    /// </summary>
    public class C_DataTable : System.Data.DataTable   
    {
        private bool _CsvTableHasChanges = false;
        private string _CsvFileName = "";
        private string _CsvCommentString = "";
        private string _CsvModule = "";
        private string _CsvModuleRevision = "";
        private int _CsvFileRevision = 0;
        private string _CsvFilePath;

        public bool CsvTableHasChanges
        {
            get
            {
                return _CsvTableHasChanges;
            }
            set
            {
                _CsvTableHasChanges = value;
            }
        }
        public string CsvFilePath
        {
            get
            {
                return _CsvFilePath;
            }
            set
            {
                _CsvFilePath = value;
            }
        }
        public string CsvFileName
        {
            get
            {
                return _CsvFileName;
            }
            set
            {
                _CsvFileName = value;
            }
        }
        public string CsvCommentString
        {
            get
            {
                return _CsvCommentString;
            }
            set
            {
                _CsvCommentString = value;
            }
        }
        public string CsvModule
        {
            get
            {
                return _CsvModule;
            }
            set
            {
                _CsvModule = value;
            }
        }
        public string CsvModuleRevision
        {
            get
            {
                return _CsvModuleRevision;
            }
            set
            {
                _CsvModuleRevision = value;
            }
        }
        public int CsvFileRevision
        {
            get
            {
                return _CsvFileRevision;
            }
            set
            {
                _CsvFileRevision = value;
            }
        }
    }
    /// <summary>
    /// A DataSet with a subsystem name and path; F_ShowRevision shows SubSystemPath as is and
    /// compares SubSystemName with the "main" table's SubsystemName row.
    /// </summary>
    public class C_DataSet : System.Data.DataSet
    {
        private string _SubSystemPath;
        private string _SubSystemName;

        public string SubSystemPath
        {
            get
            {
                return _SubSystemPath;
            }
            set
            {
                _SubSystemPath = value;
            }
        }
        public string SubSystemName
        {
            get
            {
                return _SubSystemName;
            }
            set
            {
                _SubSystemName = value;
            }
        }
    }

    public class DataGridComboBoxColumn : DataGridTextBoxColumn
    {
        private int currentRow;

        // Set up the combo box
        public C_ComboBox ComboBox = null;

        public bool writeable = false;

        /// <summary>
        /// Set by the combo box event handlers and read and cleared by Commit; when both are set,
        /// Commit takes the select branch and leaves the write flag set.
        /// </summary>
        private bool inEditModeSelect = false;
        private bool inEditModeWrite = false;

        // When this is true, we won't do the processing in the SelectedItemChanged Event Handler because we're just setting the stuff up.
        // We don't want to be committing to the database during this time.
        private bool dontHandleSelectedItemChanged = false;


        /// <summary>
        /// Saved by Edit together with currentRow so Commit can write typed text to the row that
        /// was being edited.
        /// </summary>
        private CurrencyManager currencyManager = null;

        // Constructor
        public DataGridComboBoxColumn(bool _writeable)
        {
            writeable = _writeable;
            
            ComboBox = new C_ComboBox(); 

            // Set the ComboBox handlers so we can know what's happening with this bad boy

            // The Leave Event is the only one that seems to work for this
            ComboBox.Leave += new EventHandler(ComboBoxLeaveHandler);

            ComboBox.KeyDown += new KeyEventHandler(ComboBox_KeyDown);

            ComboBox.SelectionChangeCommitted += new EventHandler(ComboBoxSelectionChangeCommittedHandler);

            ComboBox.SelectedIndexChanged += new EventHandler(ComboBoxSelectedIndexChangedHandler);


            // An editable column gets a DropDown box and an Enter handler, which hooks TextChanged
            // so typing is tracked; a read-only column gets a DropDownList, where only list items
            // can be chosen.
            if (writeable)
            {
                ComboBox.DropDownStyle = ComboBoxStyle.DropDown;

                ComboBox.Enter += new EventHandler(ComboBox_Enter);
            }
            else
                ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        protected override void Edit(CurrencyManager source, int rowNum,
            Rectangle bounds, bool Readonly, string instantText,
            bool cellIsVisible)
        {
            // The base Edit positions the grid's own text box first, and its parent, location and
            // size are then copied to place the combo box over the cell.
            base.Edit(source, rowNum,
                bounds, Readonly, instantText,
                cellIsVisible);

            // Save values locally
            this.currentRow = rowNum;
            this.currencyManager = source;

            // Set up combo box, setting owner to same as owner as textbox
            ComboBox.Parent = this.TextBox.Parent;

            // Bounding rectangle
            Point ptLocation = TextBox.Location;
            // Moving up and left by 3 and widening by 3 lines the combo box up with the cell
            // border; a text box at (50, 40) that is 100 wide gives a combo box at (47, 37) that
            // is 103 wide, keeping the combo box's own height.
            ptLocation.X -= 3;
            ptLocation.Y -= 3;

            ComboBox.Location = ptLocation;

            ComboBox.Size = new Size(TextBox.Size.Width + 3, ComboBox.Size.Height);

            // Setting SelectedIndex or Text below can raise SelectedIndexChanged; with this flag
            // set, that handler does not mark the cell as edited, and the flag is cleared again
            // straight after.
            dontHandleSelectedItemChanged = true;

            // If the combobox is a readonly one then find the value and set the combobox to that
            if (!writeable)
                if (TextBox.Text.Trim() == String.Empty)
                    ComboBox.SelectedIndex = -1;
                else
                    ComboBox.Text = TextBox.Text;

            dontHandleSelectedItemChanged = false;

            // put it on edit mode
            // Hide the existing text box
            TextBox.Visible = false;

            // Show and size the combo box
            ComboBox.Visible = true;

            // Pop to front
            ComboBox.BringToFront();

            // Set Focus
            ComboBox.Focus();

            // These handlers are removed before they are added on every Edit, so each is
            // subscribed once. Hiding the combo box when the grid scrolls or resizes keeps it from
            // floating over the wrong cell.
            DataGridTableStyle.DataGrid.Scroll -= new System.EventHandler(HandleScroll);
            DataGridTableStyle.DataGrid.SizeChanged -= new System.EventHandler(DataGrid_SizeChanged);
            DataGridTableStyle.DataGrid.Scroll += new System.EventHandler(HandleScroll);
            DataGridTableStyle.DataGrid.SizeChanged += new System.EventHandler(DataGrid_SizeChanged);
        }

        // Called when the value in the combo box needs to be displayed!
        protected override bool Commit(CurrencyManager dataSource,
            int rowNum)
        {
            // Commit the value only if the user selects a item in the combobox
            if (inEditModeSelect)
            {
                // Clearing the flag before writing means each selection is written once; a Commit
                // with neither flag set writes nothing but still returns true, so the grid accepts
                // the cell.
                inEditModeSelect = false;
                // A selection is written to the row and manager that the grid passes to Commit.
                SetColumnValueAtRow(dataSource, rowNum, ComboBox.Text);
            }
            else if (inEditModeWrite)
            {
				inEditModeWrite = false;
                // Typed text is written to the row and manager saved by the last Edit, not to the
                // arguments of this call.
                SetColumnValueAtRow(currencyManager, currentRow, ComboBox.Text);
            }

            return true;
        }

        private void HandleScroll(object sender, EventArgs e)
        {
            if (ComboBox.Visible)
            {
                ComboBox.Hide();
            }
        }

        private void DataGrid_SizeChanged(object sender, EventArgs e)
        {
            if (ComboBox.Visible)
            {
                ComboBox.Hide();
            }
        }

        // This happens when a user expicitly changes index after skipping the drop down
        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return is handled like picking an item: the flag makes Commit write the current
            // text, and ColumnStartedEditing tells the grid the cell was edited so that it will
            // call Commit later.
            if (e.KeyData == Keys.Return)
            {
                inEditModeSelect = true;
                ColumnStartedEditing(sender as Control);
            }
        }

        // These happens when a user changes index by selecting an item from the drop down
        private void ComboBoxSelectedIndexChangedHandler(object sender, EventArgs e)
        {
            // Changes made by Edit itself are skipped here; only changes made while the guard is
            // off count as user selections.
            if (!dontHandleSelectedItemChanged)
            {
                inEditModeSelect = true;
                ColumnStartedEditing(sender as Control);
            }
        }

        // Got to use these two event handlers because the combobox doesn't fire the SelectedItemChanged event (!), although 
        // it does fire it on SelectionChangeCommitted
        private void ComboBoxSelectionChangeCommittedHandler(object sender, EventArgs e)
        {
            // The index is read before ColumnStartedEditing and written back after it, so the item
            // the user committed stays selected in the box.
            int storedSelectedIndex = ComboBox.SelectedIndex;
            inEditModeSelect = true;
            ColumnStartedEditing(sender as Control);
            ComboBox.SelectedIndex = storedSelectedIndex;
        }

        void ComboBox_Enter(object sender, EventArgs e)
        {
            // TextChanged is unhooked while the cell text is copied in, so the copy does not set
            // inEditModeWrite; removing it first also stops repeated Enter events from hooking it
            // twice.
            ComboBox.TextChanged -= new System.EventHandler(ComboBox_TextChanged);

            if(TextBox.Text == string.Empty)
            {
                ComboBox.Text = string.Empty;
            }

            ComboBox.Text = TextBox.Text;
            ComboBox.TextChanged += new System.EventHandler(ComboBox_TextChanged);
        }

        private void ComboBoxLeaveHandler(object sender, EventArgs e)
        {
            // A pending selection triggers a repaint of the column before the box is hidden, so
            // the cell draws its updated value.
            if (inEditModeSelect)
                Invalidate();

            ComboBox.Hide();
        }

        public void ComboBox_TextChanged(object sender, EventArgs e)
        {
            // Only editable columns reach this handler, because only their Enter handler hooks it.
            inEditModeWrite = true;
            ColumnStartedEditing(sender as Control);

        }
    }


    public class F_ShowRevision : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ColumnHeader colModule;
        private System.Windows.Forms.ColumnHeader colModuleRev;
        private System.Windows.Forms.ColumnHeader colFileRev;
        private System.Windows.Forms.ListView listViewRev;
        private System.Windows.Forms.RichTextBox richTxtBoxComment;
        private System.Windows.Forms.Panel panelViewSubInfo;
        private System.Windows.Forms.Label labelSubName;
        private System.Windows.Forms.Label labelSubNameShow;
        private System.Windows.Forms.Label labelShortSubName;
        private System.Windows.Forms.Label labelFrameVer;
        private System.Windows.Forms.Label labelSubPath;
        private System.Windows.Forms.Label labelSubPathShow;
        private System.Windows.Forms.Label labelSubInfo;
        private System.Windows.Forms.Panel panelViewFileView;
        private System.Windows.Forms.Label labelFileInfo;
        private System.Windows.Forms.Panel panelFileComments;
        private System.Windows.Forms.Label labelFileComments;
        private C_DataTable current_DT;
        private C_DataSet revDS;
        private System.Windows.Forms.TextBox textBoxShortSubName;
        private System.Windows.Forms.TextBox textBoxFrameVerShow;
        private System.ComponentModel.Container components = null;
        private bool eventControll = false;

        /// <summary>
        /// Fills the subsystem fields from the "main" table by matching each non-deleted row's
        /// trimmed "name" against three keys and taking the trimmed "value"; unmatched names are
        /// ignored.
        /// </summary>
        public F_ShowRevision(C_DataSet c_ds)
        {
            InitializeComponent();
            listViewRev.Select();
            revDS = c_ds;

            for (int i = 0; i < c_ds.Tables["main"].Rows.Count; i++)
            {
                if (c_ds.Tables["main"].Rows[i].RowState != DataRowState.Deleted)
                {
                    if (c_ds.Tables["main"].Rows[i]["name"].ToString().Trim() == "SubsystemName")
                    {
                        // In both branches the label ends up showing c_ds.SubSystemName, because
                        // the first branch runs only when the trimmed row value equals it.
                        if (revDS.Tables["main"].Rows[i]["value"].ToString().Trim() == c_ds.SubSystemName)
                            labelSubNameShow.Text = revDS.Tables["main"].Rows[i]["value"].ToString().Trim();
                        else
                            labelSubNameShow.Text = c_ds.SubSystemName;
                    }
                    else if (c_ds.Tables["main"].Rows[i]["name"].ToString().Trim() == "ShortSubsystemName")
                    {
                            textBoxShortSubName.Text = revDS.Tables["main"].Rows[i]["value"].ToString().Trim();
                    }
                    else if (c_ds.Tables["main"].Rows[i]["name"].ToString().Trim() == "FrameworkVersion")
                    {
                        textBoxFrameVerShow.Text = revDS.Tables["main"].Rows[i]["value"].ToString().Trim();
                    }
                }
            }

            labelSubPathShow.Text = revDS.SubSystemPath;

            // When the first table does not hold exactly three rows, every live row of "main" is
            // deleted and AcceptChanges removes them for good, leaving it empty; the Closing
            // handler then rebuilds the three rows from the form fields.
            if (c_ds.Tables[0].Rows.Count != 3)
            {
                for (int i = 0; i < c_ds.Tables[0].Rows.Count; i++)
                {
                    if (c_ds.Tables["main"].Rows[i].RowState != DataRowState.Deleted)
                        c_ds.Tables["main"].Rows[i].Delete();
                }
                c_ds.Tables["main"].AcceptChanges();
            }

            // The cast requires every table in the set to be a C_DataTable. Items are added in
            // table order, so a list index is also a table index, which the selection handler
            // relies on.
            foreach (C_DataTable dataTab in c_ds.Tables)
            {
                string[] subitems = new string[] { dataTab.CsvModule, dataTab.CsvModuleRevision, dataTab.CsvFileRevision.ToString() };
                listViewRev.Items.Add(dataTab.CsvFileName).SubItems.AddRange(subitems);
            }
            // Stays null until the first selection; the Closing handler checks for this before
            // saving a comment.
            current_DT = null;
            listViewRev.SelectedIndexChanged += new EventHandler(this.listViewRev_SelectedIndexChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.F_ShowRevision_Closing);
        }


        private void listViewRev_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // In a single-select list, moving the selection raises this event twice, once as the
            // old item is deselected and once as the new one is selected. The flag alternates: the
            // first call saves the comment box into the table being left, the second loads the new
            // table. For example, selecting item 0 loads table 0; then clicking item 2 saves table
            // 0's comment and loads table 2.
            if (eventControll)
            {
                eventControll = false;
                if (current_DT.CsvCommentString != richTxtBoxComment.Text)
                {

                    current_DT.CsvCommentString = richTxtBoxComment.Text;
                    current_DT.CsvTableHasChanges = true;
                }
            }
            else
            {
                // Uses the focused item's index to pick the table, and sets eventControll so the
                // next event saves back into this table.
                this.current_DT = (C_DataTable)revDS.Tables[listViewRev.FocusedItem.Index];
                this.richTxtBoxComment.Text = current_DT.CsvCommentString;
                eventControll = true;
                labelFileComments.Text = "File Comments for Table : " + current_DT.TableName;
            }
        }

        private void F_ShowRevision_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty first table is refilled in the fixed order SubsystemName,
            // ShortSubsystemName, FrameworkVersion, so that rows 1 and 2 hold the two editable
            // values compared below.
            if (revDS.Tables[0].Rows.Count ==0)
            {
                revDS.Tables[0].Rows.Add(new object[] { "SubsystemName", labelSubNameShow.Text });
                revDS.Tables[0].Rows.Add(new object[] { "ShortSubsystemName", textBoxShortSubName.Text });
                revDS.Tables[0].Rows.Add(new object[] { "FrameworkVersion", textBoxFrameVerShow.Text });
            }

            if (current_DT!=null)
                if (current_DT.CsvCommentString != richTxtBoxComment.Text)
                {

                    current_DT.CsvCommentString = richTxtBoxComment.Text;
                    current_DT.CsvTableHasChanges = true;
                }

            // Column 1 of rows 1 and 2 holds the value for ShortSubsystemName and
            // FrameworkVersion; a changed text box is written back and the first table is flagged
            // as changed.
            if (textBoxShortSubName.Text != revDS.Tables[0].Rows[1][1].ToString())
            {
                revDS.Tables[0].Rows[1][1] =textBoxShortSubName.Text;
                current_DT = (C_DataTable)revDS.Tables[0];
                current_DT.CsvTableHasChanges = true;
            }

            if (textBoxFrameVerShow.Text != revDS.Tables[0].Rows[2][1].ToString())
            {
                revDS.Tables[0].Rows[2][1] = textBoxFrameVerShow.Text;
                   current_DT = (C_DataTable)revDS.Tables[0];
                    current_DT.CsvTableHasChanges = true;
             }
                
        }


        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.listViewRev = new System.Windows.Forms.ListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colModule = new System.Windows.Forms.ColumnHeader();
            this.colModuleRev = new System.Windows.Forms.ColumnHeader();
            this.colFileRev = new System.Windows.Forms.ColumnHeader();
            this.richTxtBoxComment = new System.Windows.Forms.RichTextBox();
            this.labelSubInfo = new System.Windows.Forms.Label();
            this.panelViewSubInfo = new System.Windows.Forms.Panel();
            this.textBoxFrameVerShow = new System.Windows.Forms.TextBox();
            this.textBoxShortSubName = new System.Windows.Forms.TextBox();
            this.labelSubPathShow = new System.Windows.Forms.Label();
            this.labelSubPath = new System.Windows.Forms.Label();
            this.labelFrameVer = new System.Windows.Forms.Label();
            this.labelShortSubName = new System.Windows.Forms.Label();
            this.labelSubNameShow = new System.Windows.Forms.Label();
            this.labelSubName = new System.Windows.Forms.Label();
            this.panelViewFileView = new System.Windows.Forms.Panel();
            this.labelFileInfo = new System.Windows.Forms.Label();
            this.panelFileComments = new System.Windows.Forms.Panel();
            this.labelFileComments = new System.Windows.Forms.Label();
            this.panelViewSubInfo.SuspendLayout();
            this.panelViewFileView.SuspendLayout();
            this.panelFileComments.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewRev
            // 
            this.listViewRev.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewRev.BackColor = System.Drawing.SystemColors.Info;
            this.listViewRev.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName,
            this.colModule,
            this.colModuleRev,
            this.colFileRev});
            this.listViewRev.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listViewRev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewRev.FullRowSelect = true;
            this.listViewRev.GridLines = true;
            this.listViewRev.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewRev.Location = new System.Drawing.Point(0, 32);
            this.listViewRev.MultiSelect = false;
            this.listViewRev.Name = "listViewRev";
            this.listViewRev.Size = new System.Drawing.Size(538, 136);
            this.listViewRev.TabIndex = 0;
            this.listViewRev.View = System.Windows.Forms.View.Details;
            // 
            // colFileName
            // 
            this.colFileName.Text = "FileName";
            this.colFileName.Width = 249;
            // 
            // colModule
            // 
            this.colModule.Text = "Module";
            this.colModule.Width = 74;
            // 
            // colModuleRev
            // 
            this.colModuleRev.Text = "ModuleRevison";
            this.colModuleRev.Width = 101;
            // 
            // colFileRev
            // 
            this.colFileRev.Text = "FileRevision";
            this.colFileRev.Width = 89;
            // 
            // richTxtBoxComment
            // 
            this.richTxtBoxComment.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.richTxtBoxComment.Location = new System.Drawing.Point(0, 32);
            this.richTxtBoxComment.Name = "richTxtBoxComment";
            this.richTxtBoxComment.Size = new System.Drawing.Size(538, 168);
            this.richTxtBoxComment.TabIndex = 2;
            this.richTxtBoxComment.Text = "";
            // 
            // labelSubInfo
            // 
            this.labelSubInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubInfo.Location = new System.Drawing.Point(8, 8);
            this.labelSubInfo.Name = "labelSubInfo";
            this.labelSubInfo.Size = new System.Drawing.Size(168, 16);
            this.labelSubInfo.TabIndex = 3;
            this.labelSubInfo.Text = "Subsystem Informations:";
            // 
            // panelViewSubInfo
            // 
            this.panelViewSubInfo.Controls.Add(this.textBoxFrameVerShow);
            this.panelViewSubInfo.Controls.Add(this.textBoxShortSubName);
            this.panelViewSubInfo.Controls.Add(this.labelSubPathShow);
            this.panelViewSubInfo.Controls.Add(this.labelSubPath);
            this.panelViewSubInfo.Controls.Add(this.labelFrameVer);
            this.panelViewSubInfo.Controls.Add(this.labelShortSubName);
            this.panelViewSubInfo.Controls.Add(this.labelSubNameShow);
            this.panelViewSubInfo.Controls.Add(this.labelSubName);
            this.panelViewSubInfo.Controls.Add(this.labelSubInfo);
            this.panelViewSubInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelViewSubInfo.Location = new System.Drawing.Point(0, 0);
            this.panelViewSubInfo.Name = "panelViewSubInfo";
            this.panelViewSubInfo.Size = new System.Drawing.Size(538, 184);
            this.panelViewSubInfo.TabIndex = 4;
            // 
            // textBoxFrameVerShow
            // 
            this.textBoxFrameVerShow.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxFrameVerShow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxFrameVerShow.Location = new System.Drawing.Point(248, 80);
            this.textBoxFrameVerShow.Name = "textBoxFrameVerShow";
            this.textBoxFrameVerShow.Size = new System.Drawing.Size(264, 20);
            this.textBoxFrameVerShow.TabIndex = 13;
            this.textBoxFrameVerShow.Text = "";
            // 
            // textBoxShortSubName
            // 
            this.textBoxShortSubName.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxShortSubName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxShortSubName.Location = new System.Drawing.Point(248, 56);
            this.textBoxShortSubName.Name = "textBoxShortSubName";
            this.textBoxShortSubName.Size = new System.Drawing.Size(264, 20);
            this.textBoxShortSubName.TabIndex = 12;
            this.textBoxShortSubName.Text = "";
            // 
            // labelSubPathShow
            // 
            this.labelSubPathShow.BackColor = System.Drawing.SystemColors.Info;
            this.labelSubPathShow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelSubPathShow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubPathShow.Location = new System.Drawing.Point(248, 104);
            this.labelSubPathShow.Name = "labelSubPathShow";
            this.labelSubPathShow.Size = new System.Drawing.Size(264, 64);
            this.labelSubPathShow.TabIndex = 11;
            this.labelSubPathShow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSubPath
            // 
            this.labelSubPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubPath.Location = new System.Drawing.Point(64, 104);
            this.labelSubPath.Name = "labelSubPath";
            this.labelSubPath.Size = new System.Drawing.Size(150, 18);
            this.labelSubPath.TabIndex = 10;
            this.labelSubPath.Text = "Subsystempath:";
            this.labelSubPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFrameVer
            // 
            this.labelFrameVer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFrameVer.Location = new System.Drawing.Point(64, 80);
            this.labelFrameVer.Name = "labelFrameVer";
            this.labelFrameVer.Size = new System.Drawing.Size(150, 18);
            this.labelFrameVer.TabIndex = 8;
            this.labelFrameVer.Text = "Framework Version:";
            this.labelFrameVer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelShortSubName
            // 
            this.labelShortSubName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShortSubName.Location = new System.Drawing.Point(64, 56);
            this.labelShortSubName.Name = "labelShortSubName";
            this.labelShortSubName.Size = new System.Drawing.Size(150, 18);
            this.labelShortSubName.TabIndex = 6;
            this.labelShortSubName.Text = "Short Subsystemname:";
            this.labelShortSubName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSubNameShow
            // 
            this.labelSubNameShow.BackColor = System.Drawing.SystemColors.Info;
            this.labelSubNameShow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelSubNameShow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubNameShow.Location = new System.Drawing.Point(248, 32);
            this.labelSubNameShow.Name = "labelSubNameShow";
            this.labelSubNameShow.Size = new System.Drawing.Size(264, 20);
            this.labelSubNameShow.TabIndex = 5;
            this.labelSubNameShow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSubName
            // 
            this.labelSubName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubName.Location = new System.Drawing.Point(64, 32);
            this.labelSubName.Name = "labelSubName";
            this.labelSubName.Size = new System.Drawing.Size(150, 18);
            this.labelSubName.TabIndex = 4;
            this.labelSubName.Text = "Subsystemname:";
            this.labelSubName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelViewFileView
            // 
            this.panelViewFileView.Controls.Add(this.labelFileInfo);
            this.panelViewFileView.Controls.Add(this.listViewRev);
            this.panelViewFileView.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelViewFileView.Location = new System.Drawing.Point(0, 184);
            this.panelViewFileView.Name = "panelViewFileView";
            this.panelViewFileView.Size = new System.Drawing.Size(538, 168);
            this.panelViewFileView.TabIndex = 5;
            // 
            // labelFileInfo
            // 
            this.labelFileInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileInfo.Location = new System.Drawing.Point(8, 8);
            this.labelFileInfo.Name = "labelFileInfo";
            this.labelFileInfo.Size = new System.Drawing.Size(168, 16);
            this.labelFileInfo.TabIndex = 4;
            this.labelFileInfo.Text = "File Informations:";
            // 
            // panelFileComments
            // 
            this.panelFileComments.Controls.Add(this.labelFileComments);
            this.panelFileComments.Controls.Add(this.richTxtBoxComment);
            this.panelFileComments.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFileComments.Location = new System.Drawing.Point(0, 354);
            this.panelFileComments.Name = "panelFileComments";
            this.panelFileComments.Size = new System.Drawing.Size(538, 200);
            this.panelFileComments.TabIndex = 6;
            // 
            // labelFileComments
            // 
            this.labelFileComments.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileComments.Location = new System.Drawing.Point(0, 8);
            this.labelFileComments.Name = "labelFileComments";
            this.labelFileComments.Size = new System.Drawing.Size(480, 16);
            this.labelFileComments.TabIndex = 5;
            this.labelFileComments.Text = "File Comments:";
            // 
            // F_ShowRevision
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(538, 554);
            this.Controls.Add(this.panelFileComments);
            this.Controls.Add(this.panelViewFileView);
            this.Controls.Add(this.panelViewSubInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "F_ShowRevision";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Subsystem Informations";
            this.panelViewSubInfo.ResumeLayout(false);
            this.panelViewFileView.ResumeLayout(false);
            this.panelFileComments.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    // Shell File Operation Commands
    public class S_RecycleBin
    {
        /// <summary>
        /// Sequential layout with automatic character set matches the field order and string width
        /// expected by SHFileOperation.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;   // must be null or ptr
            //to window 

            public int wFunc;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string pFrom; // Terminated by passes *TWICE*

            [MarshalAs(UnmanagedType.LPTStr)]
            public string pTo;  // Same as pFrom

            public short fFlags;

            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted; // Hard to believe but True on action aborted



            public IntPtr hNameMappings; // Do not use this member
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszProgressTitle;
        }
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        static extern int SHFileOperation(ref SHFILEOPSTRUCT fileOp);

        const int DELETE = 0x0003;
        const int ALLOWUNDO = 0x40;
        const int NOCONFIRMATION = 16;


        public static bool AddToRecycleBin(string file)
        {
            SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();

            // The source is a list of null-terminated paths ended by an empty entry; appending two
            // nulls ends both the single path and the list.
            fileop.pFrom = file + "\0\0";
            // Undo sends the file to the recycle bin instead of deleting it outright, and
            // no-confirmation suppresses the shell's prompt; 0x40 | 16 gives the combined flags
            // 0x50.
            fileop.fFlags = ALLOWUNDO | NOCONFIRMATION;
            fileop.wFunc = DELETE;
            int ret = SHFileOperation(ref fileop);
            // SHFileOperation returns 0 on success, so any other code yields false;
            // fAnyOperationsAborted is not read.
            return ret == 0;
        }
    }
}

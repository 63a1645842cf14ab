/*
 * Holds the state of one open project: its name and folder, the generator executables under its
 * generators folder, the shared T_DATA_OBJ tables, and a sorted list of open subsystem datasets
 * keyed by name. SetProjectData reads the shared tables, derives the paths, raises
 * ProjectStatusChanged, then reads, validates and opens each project subfolder through SubControl,
 * and finally records the project in oP.xml. SubControl adds, opens, deletes or switches
 * subsystems, keeps HartStatus in step with a subsystem named HART, and raises SubEvent for
 * listeners. Each Execute method saves everything, runs its generator hidden and waits for it to
 * finish; a version mismatch in the generator's output can lead to re-stamping table versions.
 * CloseProject returns every field to the constructor's empty state.
 */
#region Using Directives

using System;
using System.Xml;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;

#endregion

namespace EntryTool
{
    public class C_ProjectET
    {
        #region EventHandlers

        #region SubEvents

        /// <summary>
        /// Backing delegate for SubEvent. SubControl invokes it directly, so a handler must be
        /// attached before any ADD, accepted OPEN, DELETE or CHANGE_CURRENT call.
        /// </summary>
        private SubEventHandler _SubEvent;

        /// <summary>
        /// The explicit accessors combine handlers into _SubEvent, which lets SubControl call the
        /// private delegate instead of the event.
        /// </summary>
        public event SubEventHandler SubEvent
        {
            add
            {
                _SubEvent += value;
            }
            remove
            {
                _SubEvent -= value;
            }
        }

        /// <summary>
        /// Applies one subsystem change and then passes the dataset and the state to SubEvent
        /// listeners. Each state has its own block and subState holds one value, so at most one
        /// block runs; any other state does nothing. HART detection ignores case, so "Hart" or
        /// "hart" also toggles HartStatus, and HartStatusChanged fires before SubEvent.
        /// </summary>
        public void SubControl(C_DataSet subSystem, SUB_STATE subState)
        {
            SubEventArgs subEventArgs = new SubEventArgs(ref subSystem, subState);

            // ADD makes no duplicate check. SortedList.Add throws ArgumentException for a name
            // that is already a key, so callers must pass a name that is not open yet.
            if (subState == SUB_STATE.ADD)
            {
                if (subSystem.SubSystemName.ToUpper() == "HART".ToUpper())
                    this.HartStatus = true;

                this._SubSystem_List.Add(subSystem.SubSystemName, subSystem);
                _SubEvent(this, subEventArgs);
            }

            if (subState == SUB_STATE.OPEN)
            {
                if (subSystem.SubSystemName.ToUpper() == "HART".ToUpper())
                    this.HartStatus = true;

                // The duplicate test compares each open dataset's SubSystemName exactly. On a
                // match an error box is shown, and neither the list nor the listeners change.
                bool subIsOpen = false;
                foreach (C_DataSet subDs in this._SubSystem_List.Values)
                    if (subDs.SubSystemName == subSystem.SubSystemName) subIsOpen = true;

                if (subIsOpen)
                {
                    subIsOpen = false;
                    MessageBox.Show("SubSystem is already open!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // This branch runs only when no open dataset's SubSystemName equals the
                    // incoming name.
                    this._SubSystem_List.Add(subSystem.SubSystemName, subSystem);
                    _SubEvent(this, subEventArgs);
                }
            }

            // SortedList.Remove ignores a name that is not present. The folder goes to
            // S_RecycleBin only if it exists. Example: project "C:\P" with name "Hart" sends
            // "C:\P\Hart" and then "C:\P\ARM"; ARM is sent only when the HART folder itself
            // exists.
            if (subState == SUB_STATE.DELETE)
            {
                if (subSystem.SubSystemName.ToUpper() == "HART".ToUpper())
                    this.HartStatus = false;

                this._SubSystem_List.Remove(subSystem.SubSystemName);
                if (Directory.Exists(this._ProjectPath + @"\" + subSystem.SubSystemName))
                {
                    S_RecycleBin.AddToRecycleBin(this._ProjectPath + @"\" + subSystem.SubSystemName);
                    if (subSystem.SubSystemName.ToUpper() == "HART".ToUpper())
                        S_RecycleBin.AddToRecycleBin(this._ProjectPath + @"\ARM");
                }
                _SubEvent(this, subEventArgs);
            }

            // CHANGE_CURRENT leaves the list and HartStatus unchanged and only forwards the
            // dataset to listeners.
            if (subState == SUB_STATE.CHANGE_CURRENT)
            {
                _SubEvent(this, subEventArgs);
            }
        }

        #endregion

        #region ProjectStatus

        public event EventHandler ProjectStatusChanged;
        private bool _ProjectStatus = false;

        /// <summary>
        /// SetProjectData sets this true and CloseProject sets it false. The setter raises
        /// ProjectStatusChanged only when the value actually flips, so setting true twice notifies
        /// once.
        /// </summary>
        public bool ProjectStatus
        {
            get { return _ProjectStatus; }
            set
            {
                if (_ProjectStatus != value)
                {
                    _ProjectStatus = value;
                    ET_ProjectStatus(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Raises ProjectStatusChanged only when handlers are attached; with none, the change
        /// passes silently.
        /// </summary>
        protected void ET_ProjectStatus(EventArgs e)
        {
            if (ProjectStatusChanged != null)
            {
                ProjectStatusChanged(this, e);
            }
        }

        #endregion

        #region HartStatus

        public event EventHandler HartStatusChanged;
        private bool _HartStatus = false;

        /// <summary>
        /// SubControl sets this on ADD and OPEN of a HART subsystem and clears it on DELETE;
        /// CloseProject also clears it. HartStatusChanged fires only on a real change, so a
        /// rejected second OPEN of HART raises nothing.
        /// </summary>
        public bool HartStatus
        {
            get { return _HartStatus; }
            set
            {
                if (_HartStatus != value)
                {
                    _HartStatus = value;
                    ET_HartStatus(EventArgs.Empty);
                }
            }
        }

        protected void ET_HartStatus(EventArgs e)
        {
            if (HartStatusChanged != null)
            {
                HartStatusChanged(this, e);
            }
        }

        #endregion

        #endregion

        #region Constructor/Destructores

        /// <summary>
        /// Starts with an empty list and an empty dataset instead of null, so CloseProject and
        /// HasProjectChanges work before any project is loaded. SetProjectData relies on this when
        /// a failed read calls CloseProject.
        /// </summary>
        public C_ProjectET()
        {
            this._SubSystem_List = new SortedList();
            this._T_DATA_OBJ_DS = new C_DataSet();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the project.
        /// </summary>
        public string ProjectName
        {
            get { return this._ProjectName; }
        }

        /// <summary>
        /// Path to the project.
        /// </summary>
        public string ProjectPath
        {
            get { return this._ProjectPath; }
        }
        
        /// <summary>
        /// Path to the SubSystem code generator!
        /// </summary>
        public string SubGenPath
        {
            get { return this._SubGenPath; }
        }

        /// <summary>
        /// Path to the HartSystem code generator!
        /// </summary>
        public string HartGenPath
        {
            get { return this._HartGenPath; }
        }

        /// <summary>
        /// Path to the ARM code generator!
        /// </summary>
        public string ArmGenPath
        {
            get { return this._ArmGenPath; }
        }

        /// <summary>
        /// Holds all TData Object Entrys!
        /// Needed for Comboboxes.
        /// </summary>
        public C_DataSet T_DATA_OBJ_DS
        {
            get { return this._T_DATA_OBJ_DS; }
            // Replacing this dataset changes the names that _Control_CSV_TableObjects accepts for
            // T_DATA_OBJECT and the dataset that SaveProject writes last.
            set { this._T_DATA_OBJ_DS = value; }
        }

        /// <summary>
        /// List of all SubSystems currently open in the Project.
        /// </summary>
        public SortedList SubSystemList
        {
            // Returns the live list, not a copy. Entries are C_DataSet values keyed by
            // SubSystemName; ExecuteHartGen and ExecuteArmGen look up the exact key "Hart".
            get { return this._SubSystem_List; }
        }
        #endregion

        #region Methodes

        /// <overload>
        /// Method to set the Projekt Information and load the T_DATA_OBJ - CSVs.
        /// </overload>
        /// <summary>
        /// Method to set the Projekt Information and load the T_DATA_OBJ - CSVs!
        /// </summary>
        public void SetProjectData(string PN, string PP)
        {
            // The shared tables are read first. A null result closes any open project, leaving the
            // name, paths and flags empty, and nothing else is read.
            C_DataSet dS = S_SubIO.T_Data_OBJ_Reader(PP);
            if (dS == null)
            {
                CloseProject();
            }
            else
            {
                this._T_DATA_OBJ_DS = dS;
                this._ProjectName = PN;
                this._ProjectPath = PP;
                // Generator paths carry no extension, and the Execute methods test for the path
                // plus ".exe". Example: PP "C:\P" gives "C:\P\generators\subgen", checked as
                // "C:\P\generators\subgen.exe".
                this._SubGenPath = PP + @"\generators\subgen";
                this._HartGenPath = PP + @"\generators\hartgen";
                this._ArmGenPath = PP + @"\generators\arm_gen";

                // ProjectStatusChanged is raised before any subfolder of this project is read.
                // loadAllCsv_Files needs _ProjectPath and _T_DATA_OBJ_DS, which is why both are
                // assigned above.
                this.ProjectStatus = true;

                // Call the function that reads the CSV!
                this.loadAllCsv_Files();
                // The project is recorded in oP.xml only after its subsystems have been read and
                // opened.
                this.SaveOpendPropjectInfo();
            }
        }

        /// <summary>
        /// The shared dataset is emptied in place rather than replaced, so anyone holding
        /// T_DATA_OBJ_DS sees its tables disappear. The status events fire only for flags that were
        /// true.
        /// </summary>
        public void CloseProject()
        {
            this._SubSystem_List.Clear();
            this._T_DATA_OBJ_DS.Tables.Clear();
            this._ProjectName = String.Empty;
            this._ProjectPath = String.Empty;
            this._SubGenPath = String.Empty;
            this._HartGenPath = String.Empty;
            this._ArmGenPath = String.Empty;
            this.ProjectStatus = false;
            this.HartStatus = false;
        }

        /// <summary>
        /// Scans the open subsystems and returns on the first table flagged by CsvTableHasChanges
        /// or the first row whose state is anything but Unchanged. The shared T_DATA_OBJ tables are
        /// not inspected, and with no subsystem open the result is false.
        /// </summary>
        public bool HasProjectChanges()
        {
            foreach (C_DataSet subDataset in this._SubSystem_List.Values)
                foreach (C_DataTable sheet in subDataset.Tables)
                {
                    if (sheet.CsvTableHasChanges) return true;

                    for (int ii = 0; ii < sheet.Rows.Count; ii++)
                    {
                        if (sheet.Rows[ii].RowState == DataRowState.Added ||
                            sheet.Rows[ii].RowState == DataRowState.Modified ||
                            sheet.Rows[ii].RowState == DataRowState.Deleted ||
                            sheet.Rows[ii].RowState == DataRowState.Detached)
                        {
                            return true;
                        }
                    }
                }
            return false;
        }

        /// <summary>
        /// Runs the subsystem generator for the open subsystem keyed by generateSUB, which must
        /// name an entry in the list because its path and name build the arguments. The generator
        /// output is shown in a box, except when it reports a version mismatch.
        /// </summary>
        public void ExecuteSubGen(string generateSUB)
        {
            if (File.Exists(this._SubGenPath + ".exe"))
            {
                C_DataSet actualSubDataset = (C_DataSet)this._SubSystem_List[generateSUB];

                // Saving first writes every open subsystem and the shared tables without a
                // confirmation box, so the generator reads the CSVs as they are currently edited.
                this.SaveProject(false);

                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = this._SubGenPath;
                // Passes the quoted subsystem folder and the quoted CSV file name. Example: path
                // "C:\P\Sub1" and name "Sub1" give "C:\P\Sub1" "Sub1.csv".
                info.Arguments = @"""" + actualSubDataset.SubSystemPath + @""" """
                                   + actualSubDataset.SubSystemName + @".csv""";
                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.UseShellExecute = false;
                info.RedirectStandardError = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardInput = true;
                info.CreateNoWindow = true;

                Process process = new Process();
                process.StartInfo = info;
                process.Start();
                // Standard error is read in the background while standard output is read to the
                // end, so a generator that fills either pipe does not block; both are read before
                // WaitForExit, so the call blocks until the generator finishes.
                System.Threading.Tasks.Task<string> errorReader = process.StandardError.ReadToEndAsync();
                string out1 = process.StandardOutput.ReadToEnd();
                string out2 = errorReader.Result;
                process.WaitForExit();
                process.Close();

                // The mismatch is found by searching standard output for this exact text; standard
                // error plays no part in the decision.
                int versMis = out1.IndexOf("ERROR (203): version mismatch");
                if (versMis != -1)
                {
                    DialogResult dr1 = MessageBox.Show(out1 + "\n\nShould the Entry Tool Update the SubGen Version Number?",
                                                     "Subsystem Code Generator", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                    if (dr1 == DialogResult.Yes)
                    {
                        // CSV 'SubGenVersion' update not supported anymore, thy Project Version instead.
                        string newSubGenVersion = S_SubIO.SubGenVersion(this.ProjectPath);
                        // On Yes, every table of this subsystem except cmd_def, cmd_name and
                        // hart_arm (which ExecuteHartGen stamps), plus every shared T_DATA_OBJ
                        // table, gets module "SubGen" and the version S_SubIO reads from the
                        // project, and is flagged changed. Nothing is saved or rerun here, but
                        // HasProjectChanges now reports the subsystem as changed. On No the method
                        // returns without any further message.
                        foreach (C_DataTable sheet in actualSubDataset.Tables)
                            if (sheet.TableName != "cmd_def" && sheet.TableName != "cmd_name" && sheet.TableName != "hart_arm")
                            {
                                Console.WriteLine(sheet.TableName);
                                sheet.CsvModule = "SubGen";
                                sheet.CsvModuleRevision = newSubGenVersion;
                                sheet.CsvTableHasChanges = true;
                            }
                        foreach (C_DataTable sheet in this._T_DATA_OBJ_DS.Tables)
                        {
                            sheet.CsvModule = "SubGen";
                            sheet.CsvModuleRevision = newSubGenVersion;
                            sheet.CsvTableHasChanges = true;
                        }
                    }
                    else
                        return;
                }
                else
                    MessageBox.Show(out1, "Subsystem Code Generator", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show("The SubSystem Code Generator 'subgen' does not exist!\nCould not generated Subsystem C-Code!",
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Follows the same save, run and mismatch flow as ExecuteSubGen for the Hart generator,
        /// whose only argument is the quoted folder of the "Hart" entry. That entry and its
        /// cmd_def, cmd_name and hart_arm tables must exist.
        /// </summary>
        public void ExecuteHartGen()
        {
            if (File.Exists(this._HartGenPath + ".exe"))
            {
                this.SaveProject(false);

                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = this._HartGenPath;
                info.Arguments = @"""" + ((C_DataSet)this._SubSystem_List["Hart"]).SubSystemPath + @"""";
                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.UseShellExecute = false;
                info.RedirectStandardError = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardInput = true;
                info.CreateNoWindow = true;

                Process process = new Process();
                process.StartInfo = info;
                process.Start();
                System.Threading.Tasks.Task<string> errorReader = process.StandardError.ReadToEndAsync();
                string out1 = process.StandardOutput.ReadToEnd();
                string out2 = errorReader.Result;
                process.WaitForExit();
                process.Close();

                int versMis = out1.IndexOf("ERROR (203): version mismatch");
                if (versMis != -1)
                {
                    DialogResult dr1 = MessageBox.Show(out1 + "\n\nShould the Entry Tool Update the HartGen Version Number?",
                                                    "Subsystem Code Generator", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                    if (dr1 == DialogResult.Yes)
                    {
                        // CSV 'SubGenVersion' update not supported anymore, thy Project Version instead.
                        string newHartGenVersion = S_SubIO.HartGenVersion(this.ProjectPath);
                        // On Yes, cmd_def and cmd_name take module "HartGen" with the version read
                        // from the project. hart_arm instead gets the fixed module "arm" and the
                        // literal revision "01". All three are flagged changed, and nothing is
                        // saved here.
                        C_DataTable sheet_cmd_def = (C_DataTable)((C_DataSet)this._SubSystem_List["Hart"]).Tables["cmd_def"];
                        C_DataTable sheet_cmd_name = (C_DataTable)((C_DataSet)this._SubSystem_List["Hart"]).Tables["cmd_name"];
                        C_DataTable sheet_hart_arm = (C_DataTable)((C_DataSet)this._SubSystem_List["Hart"]).Tables["hart_arm"];
                        sheet_cmd_def.CsvModule = "HartGen";
                        sheet_cmd_def.CsvModuleRevision = newHartGenVersion;
                        sheet_cmd_def.CsvTableHasChanges = true;

                        sheet_cmd_name.CsvModule = "HartGen";
                        sheet_cmd_name.CsvModuleRevision = newHartGenVersion;
                        sheet_cmd_name.CsvTableHasChanges = true;

                        sheet_hart_arm.CsvModule = "arm";
                        sheet_hart_arm.CsvModuleRevision = "01";
                        sheet_hart_arm.CsvTableHasChanges = true;
                    }
                    else
                        return;
                }
                else
                    MessageBox.Show(out1, "HartGen Code Generator", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show("The Hart Code Generator 'hartgen' does not exist!\nCould not generated C-Code!",
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Passes the hart_arm CSV path in quotes; the generator output is read but not shown.
        /// </summary>
        public void ExecuteArmGen()
        {
            // As with the other generators, the project is saved before the run and the call waits
            // until the process exits; no version check follows.
            if (File.Exists(this._ArmGenPath + ".exe"))
            {
                this.SaveProject(false);

                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = this._ArmGenPath;
                string hartArmCSV = ((C_DataTable)((C_DataSet)this._SubSystem_List["Hart"]).Tables["hart_arm"]).CsvFilePath;
                info.Arguments = @"""" + hartArmCSV + @"""";
                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.UseShellExecute = false;
                info.RedirectStandardError = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardInput = true;
                info.CreateNoWindow = true;

                Process process = new Process();
                process.StartInfo = info;
                process.Start();
                System.Threading.Tasks.Task<string> errorReader = process.StandardError.ReadToEndAsync();
                string out1 = process.StandardOutput.ReadToEnd();
                string out2 = errorReader.Result;
                process.WaitForExit();
                process.Close();
            }
            else
                MessageBox.Show("The Arm Code Generator 'arm_gen' does not exist!\nCould not generated C-Code!",
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Reads every folder directly under the project path as a subsystem, validates it, opens
        /// it through SubControl, and finally shows all collected messages in one modal dialog. The
        /// folder name is the text after the last slash or backslash, so "C:\P\Sub1" gives "Sub1".
        /// A folder named HART in any case, ignoring surrounding spaces, is read by HART_ARM_Reader
        /// from the project path; every other folder is read by SubsystemReader from its own path.
        /// </summary>
        public void loadAllCsv_Files()
        {
            string[] subDirs = Directory.GetDirectories(this._ProjectPath);
            string logInfo = String.Empty;
            string allMsgInfo = String.Empty;
            foreach (string str in subDirs)
            {
                C_DataSet subCDs = new C_DataSet();

                int lastIndexSlash = str.LastIndexOfAny(new char[] { '\\', '/' });
                string subSystemName = str.Remove(0, lastIndexSlash + 1);
                if (subSystemName.Trim().ToUpper() == "HART".ToUpper())
                    subCDs = S_SubIO.HART_ARM_Reader(this._ProjectPath, out logInfo, false);
                else
                    subCDs = S_SubIO.SubsystemReader(str, out logInfo, false);

                // Validation runs before OPEN, so values it blanks are already gone from the
                // dataset that listeners receive. A null dataset is neither validated nor opened,
                // but its reader log is still reported.
                if (subCDs != null)
                {
                    logInfo += this._Control_CSV_TableObjects(subCDs);
                    this.SubControl(subCDs, SUB_STATE.OPEN);
                }

                // logInfo is overwritten by each reader call, so a folder contributes only its own
                // messages. For subsystem "Sub1" the block is headed "[SUBSYSTEM:   ->SUB1<- ]:";
                // a null dataset's log is added without a header.
                if (logInfo != String.Empty)
                {
                    if (subCDs == null)
                    {
                        allMsgInfo += logInfo + "\n\n";
                    }
                    else
                    {
                        allMsgInfo += @"[SUBSYSTEM:   ->" + subCDs.SubSystemName.ToUpper() + @"<- ]:" + "\n" + logInfo + "\n\n";
                    }
                }
            }

            if (allMsgInfo != String.Empty)
            {
                F_Show_Msg showMessage = new F_Show_Msg(allMsgInfo);
                showMessage.ShowDialog();
            }
        }
        #region Checking the combobox entrys
        // Checking "Direction" "T_Data OBJ" "Data Class" "Storage Qualifier".
        public string _Control_CSV_TableObjects(C_DataSet c_ds)
        {
            // Checks the "objects" table, which must exist with direction, T_DATA_OBJECT,
            // dataClass and storageQualifier columns, and also cmd_def and cmd_name when present.
            // Each non-blank value is trimmed and compared case-sensitively with the allowed
            // values; a miss is blanked in the row and adds one warning line. Example: "input"
            // fails against "INPUT" and is cleared, while " INPUT " passes and keeps its spaces.
            // The warnings are returned, or an empty string when everything passes.
            string logInfo = String.Empty;
            C_DataTable sheet = (C_DataTable)c_ds.Tables["objects"];
            // combList is shared by every check and cleared after each one, so one column's
            // allowed values never leak into the next.
            ArrayList combList = new ArrayList();
            DataView dv = new DataView(sheet);
            foreach (DataRowView dataV in dv)
            {
                // Checking "Direction"
                if (dataV["direction"].ToString().Trim() != String.Empty)
                {
                    combList.AddRange(new string[] { "INPUT", "OUTPUT", "CONTAINED", "INOUT" });
                    if (!combList.Contains(dataV["direction"].ToString().Trim()))
                    {
                        logInfo = logInfo + "[WARNING] -> Value: '" + dataV["direction"].ToString() +
                                            "' for Column: 'direction'\nin Table: '" + sheet.CsvFileName +
                                            "' is not identical with the entrys in the ComboBox! - Value removed\n";
                        dataV["direction"] = String.Empty;
                    }
                    combList.Clear();
                }

                // Checking "T_Data OBJ"
                if (dataV["T_DATA_OBJECT"].ToString().Trim() != String.Empty)
                {
                    // Allowed names are the first-column values of the shared "constructor" table,
                    // which must exist, plus those of the subsystem's own "constructor" table when
                    // it has one. A repeated name is added only once.
                    foreach (DataRow row in this._T_DATA_OBJ_DS.Tables["constructor"].Rows)
                        if (!combList.Contains(row[0].ToString().Trim()))
                            combList.Add(row[0].ToString().Trim());

                    if (c_ds.Tables.Contains("constructor"))
                        foreach (DataRow row in c_ds.Tables["constructor"].Rows)
                            if (!combList.Contains(row[0].ToString().Trim()))
                                combList.Add(row[0].ToString().Trim());

                    if (!combList.Contains(dataV["T_DATA_OBJECT"].ToString().Trim()))
                    {
                        logInfo = logInfo + "[WARNING] -> Value: '" + dataV["T_DATA_OBJECT"].ToString() +
                                            "' for Column: 'T_DATA_OBJECT'\nin Table:'" + sheet.CsvFileName +
                                            "' is not identical with the entrys in the ComboBox! - Value removed\n";
                        dataV["T_DATA_OBJECT"] = String.Empty;
                    }
                    combList.Clear();
                }

                // Checking "Data Class"
                if (dataV["dataClass"].ToString().Trim() != String.Empty)
                {
                    combList.AddRange(new string[] { "CONSTANT", "DYNAMIC", "STATIC_CYCLIC", "STATIC_RARE", "STATIC_FREQUENT_NO_DEFAULT", "STATIC_FREQUENT_CONSTANT_DEFAULT", "STATIC_FREQUENT_STATIC_DEFAULT" });
                    // The seven fixed classes are joined by the first column of the subsystem's
                    // "dataclasses" table, which must exist whenever a row has a dataClass. A
                    // deleted row is skipped before row[0] is read, because reading a deleted
                    // row's current value throws; blank entries are skipped too.
                    foreach (DataRow row in c_ds.Tables["dataclasses"].Rows)
                        if (row.RowState == DataRowState.Deleted || row[0].ToString().Trim() == String.Empty)
                            continue;
                        else if (!combList.Contains(row[0].ToString().Trim()))
                                combList.Add(row[0].ToString().Trim());

                    if (!combList.Contains(dataV["dataClass"].ToString().Trim()))
                    {
                        logInfo = logInfo + "[WARNING] -> Value: '" + dataV["dataClass"].ToString() +
                                            "' for Column: 'dataClass'\nin Table:'" + sheet.CsvFileName +
                                            "' is not identical with the entrys in the ComboBox! - Value removed\n";
                        dataV["dataClass"] = String.Empty;
                    }
                    combList.Clear();
                }

                // Checking "Storage Qualifier"
                if (dataV["storageQualifier"].ToString().Trim() != String.Empty)
                {
                    combList.AddRange(new string[] { "RAM", "NON_VOLATILE", "ROM", "READONLY_RAM", "READONLY_NOV" });
                    if (!combList.Contains(dataV["storageQualifier"].ToString().Trim()))
                    {
                        logInfo = logInfo + "[WARNING] -> Value: '" + dataV["storageQualifier"].ToString() +
                                            "' for Column: 'storageQualifier'\nin Table:'" + sheet.CsvFileName +
                                            "' is not identical with the entrys in the ComboBox! - Value removed\n";
                        dataV["storageQualifier"] = String.Empty;
                    }
                    combList.Clear();
                }
            }

            // cmd_def rows are checked only when the table exists. A non-blank command also needs
            // a cmd_name table, whose non-deleted, non-blank first-column values are the allowed
            // commands.
            if (c_ds.Tables.Contains("cmd_def"))
            {
                sheet = (C_DataTable)c_ds.Tables["cmd_def"];
                DataView dv1 = new DataView(sheet);
                foreach (DataRowView dataV in dv1)
                {
                    // Checking "SL" of sheet "cmd_def"
                    if (dataV["isslot"].ToString().Trim() != String.Empty)
                    {
                        combList.AddRange(new string[] { "YES", "NO" });
                        if (!combList.Contains(dataV["isslot"].ToString().Trim()))
                        {
                            logInfo = logInfo + "[WARNING] -> Value: '" + dataV["isslot"].ToString() +
                                                "' for Column: 'isslot'\nin Table:'" + sheet.CsvFileName +
                                                "' is not identical with the entrys in the ComboBox! - Value removed\n";
                            dataV["isslot"] = String.Empty;
                        }
                        combList.Clear();
                    }

                    // Checking "Message Type" of sheet "cmd_def"
                    if (dataV["type"].ToString().Trim() != String.Empty)
                    {
                        combList.AddRange(new string[] { "REQ+RES", "REQUEST", "RESPOND", "SLOT" });
                        if (!combList.Contains(dataV["type"].ToString().Trim()))
                        {
                            logInfo = logInfo + "[WARNING] -> Value: '" + dataV["type"].ToString() +
                                                "' for Column: 'type'\nin Table:'" + sheet.CsvFileName +
                                                "' is not identical with the entrys in the ComboBox! - Value removed\n";
                            dataV["type"] = String.Empty;
                        }
                        combList.Clear();
                    }

                    // Checking "Command" of sheet "cmd_def"
                    if (dataV["command"].ToString().Trim() != String.Empty)
                    {
                        foreach (DataRow row in c_ds.Tables["cmd_name"].Rows)
                            if (row.RowState == DataRowState.Deleted || row[0].ToString().Trim() == String.Empty)
                                continue;
                            else if (!combList.Contains(row[0].ToString().Trim()))
                                    combList.Add(row[0].ToString().Trim());

                        if (!combList.Contains(dataV["command"].ToString().Trim()))
                        {
                            logInfo = logInfo + "[WARNING] -> Value: '" + dataV["command"].ToString() +
                                                "' for Column: 'command'\nin Table:'" + sheet.CsvFileName +
                                                "' is not identical with the entrys in the ComboBox! - Value removed\n";
                            dataV["command"] = String.Empty;
                        }
                        combList.Clear();
                    }

                }
            }

            // configChanged must be exactly YES or NO, and function must be exactly READ or WRITE,
            // after trimming.
            if (c_ds.Tables.Contains("cmd_name"))
            {
                sheet = (C_DataTable)c_ds.Tables["cmd_name"];
                DataView dv1 = new DataView(sheet);
                foreach (DataRowView dataV in dv1)
                {
                    // Checking "Config Changed" of sheet "cmd_name"
                    if (dataV["configChanged"].ToString().Trim() != String.Empty)
                    {
                        combList.AddRange(new string[] { "YES", "NO" });
                        if (!combList.Contains(dataV["configChanged"].ToString().Trim()))
                        {
                            logInfo = logInfo + "[WARNING] -> Value: '" + dataV["configChanged"].ToString() +
                                                "' for Column: 'configChanged'\nin Table:'" + sheet.CsvFileName +
                                                "' is not identical with the entrys in the ComboBox! - Value removed\n";
                            dataV["configChanged"] = String.Empty;
                        }
                        combList.Clear();
                    }

                    // Checking "Function" of sheet "cmd_name"
                    if (dataV["function"].ToString().Trim() != String.Empty)
                    {
                        combList.AddRange(new string[] { "READ", "WRITE" });
                        if (!combList.Contains(dataV["function"].ToString().Trim()))
                        {
                            logInfo = logInfo + "[WARNING] -> Value: '" + dataV["function"].ToString() +
                                                "' for Column: 'function'\nin Table:'" + sheet.CsvFileName +
                                                "' is not identical with the entrys in the ComboBox! - Value removed\n";
                            dataV["function"] = String.Empty;
                        }
                        combList.Clear();
                    }
                }
            }


            // Each warning ends with a newline; loadAllCsv_Files appends this text to the reader
            // log of the same subsystem.
            return logInfo;
        }

        #endregion

        /// <summary>
        /// Writes every open subsystem and then the shared T_DATA_OBJ tables; showMessageBox is
        /// false when a generator run saves first. "Project saved!" is shown only when every table
        /// could be written.
        /// </summary>
        public void SaveProject(bool showMessageBox)
        {
            // The &= operator does not short-circuit, so every dataset is still written after an
            // earlier write returns false. The shared dataset is written even when no subsystem is
            // open.
            bool saved = true;
            if (this._SubSystem_List.Count != 0)
            {
                foreach (C_DataSet c_ds in this._SubSystem_List.Values)
                    saved &= S_SubIO.SubsystemWriter(c_ds);
            }

            saved &= S_SubIO.SubsystemWriter(this._T_DATA_OBJ_DS);

            if (showMessageBox && saved)
                MessageBox.Show("Project saved!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Records the project in oP.xml in the current working directory: a Projects root with one
        /// Project element per path, carrying Name and Path attributes. An entry is matched by
        /// exact Path; a matching entry keeps its stored Name, and otherwise a new entry is
        /// appended. The file is rewritten on every call, even when nothing was added.
        /// </summary>
        private void SaveOpendPropjectInfo()
        {
            string fileName = "oP.xml";
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, no external resources are fetched while oP.xml is loaded.
            xmlDoc.XmlResolver = null;

            #region XML Document
            XmlNode xmlNode;
            XmlElement xmlProject;
            XmlElement xmlProjektName;
            XmlElement xmlProjektPath;
            if (File.Exists(fileName))
            {
                xmlDoc.Load(fileName);
                xmlNode = null;
                foreach (XmlElement project in xmlDoc.SelectNodes("Projects/Project"))
                    if (project.GetAttribute("Path") == this._ProjectPath)
                    {
                        xmlNode = project;
                        break;
                    }

                if (xmlNode == null)
                {
                    xmlProject = xmlDoc.CreateElement("Project");
                    xmlProjektName = xmlDoc.CreateElement("Name");
                    xmlProjektPath = xmlDoc.CreateElement("Path");

                    xmlProject.SetAttribute("Name", this._ProjectName);
                    xmlProject.SetAttribute("Path", this._ProjectPath);
                    xmlDoc.DocumentElement.AppendChild(xmlProject);
                }
            }
            else
            {
                // When the file is missing, a fresh document gets the XML declaration and an empty
                // Projects root before its first entry.
                XmlDeclaration xmldecl;
                xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmlDoc.AppendChild(xmldecl);

                XmlElement xmlPs;
                xmlPs = xmlDoc.CreateElement("Projects");
                xmlDoc.AppendChild(xmlPs);

                xmlProject = xmlDoc.CreateElement("Project");
                xmlProjektName = xmlDoc.CreateElement("Name");
                xmlProjektPath = xmlDoc.CreateElement("Path");

                xmlProject.SetAttribute("Name", this._ProjectName);
                xmlProject.SetAttribute("Path", this._ProjectPath);
                xmlDoc.DocumentElement.AppendChild(xmlProject);
            }
            #endregion

            // A null encoding makes XmlTextWriter write UTF-8, and creating the writer replaces
            // any existing oP.xml.
            XmlTextWriter textWriter = new XmlTextWriter(fileName, null);
            textWriter.Formatting = Formatting.Indented;
            xmlDoc.WriteContentTo(textWriter);
            textWriter.Flush();
            textWriter.Close();
        }

        #endregion //Methods

        #region Fields

        /// <summary>
        /// Private field that holds the Project Name.
        /// </summary>
        private string _ProjectName;

        /// <summary>
        /// Private field that holds the Project Path.
        /// </summary>
        private string _ProjectPath;

        /// <summary>
        /// Private field that holds the Sub Generators Path.
        /// </summary>
        private string _SubGenPath;

        /// <summary>
        /// Private field that holds the Hart Generators Path.
        /// </summary>
        private string _HartGenPath;

        /// <summary>
        /// Private field that holds the ARM Generators Path.
        /// </summary>
        private string _ArmGenPath;

        /// <summary>
        /// Private field that holds the T_Data_Objects that are needed for the Combobox entrys.
        /// </summary>
        private C_DataSet _T_DATA_OBJ_DS;

        /// <summary>
        /// Private field that holds the SubSystem List in the Project.
        /// </summary>
        private SortedList _SubSystem_List;
        #endregion

        /// <summary>
        /// Signature used by SubEvent; SubControl passes this project instance as the sender.
        /// </summary>
        public delegate void SubEventHandler(object sender, SubEventArgs e);
    }
}

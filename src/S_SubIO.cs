/*
 * Loads a subsystem's semicolon-separated definition files into C_DataSet string tables, writes
 * changed tables back, and asks the code generator executables for their version text.
 * HART_ARM_Reader and SubsystemReader build the file paths, pass each file to CSV_TableReader,
 * fill in missing optional files with tables from S_SubTemplates, and relate the objects table to
 * descriptors, defaults and display through their "object" column. SubsystemWriter writes tables
 * in the layout CSV_TableReader parses: a header whose first field is a reserved column, marker
 * lines for module, module revision and file revision, comment lines, then data rows whose first
 * field is empty. Reading and writing share two things: each table's CsvTableHasChanges flag and
 * its row states. Because the readers accept all changes at the end, a later save writes only
 * tables edited afterwards or flagged while reading. Errors reach the user through message boxes
 * and, for two readers, through a message out string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace EntryTool
{
    /// <summary>
    /// All members are static and the class keeps no fields, so every call works only on the paths
    /// and data sets passed to it.
    /// </summary>
    public class S_SubIO
    {
        #region SubSystem_Functions

        /// <summary>
        /// Runs PP\generators\subgen with no arguments and returns the third space-separated token
        /// of everything it prints, trimmed; for an output "w1 w2 w3 w4" that is "w3". When
        /// subgen.exe is absent under PP, it shows an error box and returns an empty string, and
        /// the readers then pass that empty string to the template builders as the version.
        /// </summary>
        public static string SubGenVersion(string PP)
        {
            string GeneratorName = PP + "\\generators\\subgen";

            if (File.Exists(GeneratorName + ".exe") == true)
            {
                ProcessStartInfo psi = new ProcessStartInfo();

                psi.FileName = GeneratorName;
                // Redirecting standard output requires UseShellExecute to be false, and
                // CreateNoWindow keeps a console window from appearing while the generator runs.
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardInput = true;
                psi.CreateNoWindow = true;

                Process P = new Process();
                P.StartInfo = psi;
                P.Start();

                // The whole output is read before WaitForExit, because waiting first could block
                // both processes once the child fills the pipe buffer.
                string StreamBuffer = P.StandardOutput.ReadToEnd();
                // The split is on single spaces only, so a double space yields an empty token and
                // shifts the index; the line break that ends the last token is removed by the Trim
                // on return.
                string[] TextLine = StreamBuffer.Split(' ');

                P.WaitForExit();
                P.Close();

                return TextLine[2].Trim();
            }
            else
            {
                MessageBox.Show("The SubSystem Code Generator 'subgen' does not exist!\nCould not entry the actual SubGen Version!\n", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same as SubGenVersion, but only the first output line of hartgen is parsed.
        /// </summary>
        public static string HartGenVersion(string PP)
        {

            string GeneratorName = PP + "\\generators\\hartgen";

            if (File.Exists(GeneratorName + ".exe") == true)
            {
                ProcessStartInfo psi = new ProcessStartInfo();

                psi.FileName = GeneratorName;
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardInput = true;
                psi.CreateNoWindow = true;

                Process P = new Process();
                P.StartInfo = psi;
                P.Start();

                // ReadLine already drops the line break, so index 2 is the third word of the first
                // line; later lines are never looked at.
                string StreamBuffer = P.StandardOutput.ReadLine();
                string[] TextLine = StreamBuffer.Split(' ');

                P.WaitForExit();
                P.Close();
                return TextLine[2].Trim();
            }
            else
            {
                MessageBox.Show("The Hart Code Generator 'hartgen' does not exist!\n", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;

            }

        }

        /// <summary>
        /// Loads the three t_data_obj files from PP\T_DATA_OBJ\Definition into tables named
        /// constructor, datatypes and descriptors. Unlike the other readers, no file here may be
        /// missing and no templates are used: the first file that is absent or cannot be opened
        /// ends the load with an error box and null.
        /// </summary>
        public static C_DataSet T_Data_OBJ_Reader(string PP)
        {
            TableReturnCode _TableReturnCode; string[] TableSource, TableNames, CsvFileNames = new string[3] { "t_data_obj_constructor.csv", "t_data_obj_datatypes.csv", "t_data_obj_descriptors.csv" };

            string Message = string.Empty;
            C_DataSet DS = new C_DataSet();
            // TableSource, TableNames and CsvFileNames are parallel arrays, so index i must name
            // the same file in all three.
            TableSource = new string[3] { PP + "\\T_DATA_OBJ\\Definition\\t_data_obj_constructor.csv",
                                          PP + "\\T_DATA_OBJ\\Definition\\t_data_obj_datatypes.csv",
                                          PP + "\\T_DATA_OBJ\\Definition\\t_data_obj_descriptors.csv" };

            TableNames = new string[3] { "constructor", "datatypes", "descriptors" };
            CsvFileNames = new string[3] { "t_data_obj_constructor.csv", "t_data_obj_datatypes.csv", "t_data_obj_descriptors.csv" };

            DS.SubSystemName = "t_data_obj";
            DS.SubSystemPath = PP + "\\T_DATA_OBJ";

            for (int i = 0; i < TableSource.Length; i++)
            {
                // CSV_TableReader returns null only together with NotExists or CouldNotOpen, so
                // whenever DT is null one of the two branches below returns.
                C_DataTable DT = CSV_TableReader(TableNames[i], CsvFileNames[i], TableSource[i], out _TableReturnCode);

                if (DT != null)
                    DS.Tables.Add(DT);
                else
                {
                    if (_TableReturnCode == TableReturnCode.CouldNotOpen)
                    {
                        MessageBox.Show("Could not open the File: \n" + TableSource[i] + "\nMaybe this File is already open! (Opening Project failed!)", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    if (_TableReturnCode == TableReturnCode.NotExists)
                    {
                        MessageBox.Show("Could not find the File: \n" + TableSource[i] + "\nMaybe this File is already open! (Opening Project failed!)", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }
            }//for
            // Every loaded row is marked unchanged, so SubsystemWriter writes these tables only
            // after later edits or when CSV_TableReader set CsvTableHasChanges.
            DS.AcceptChanges();
            return DS;

        }

        /// <summary>
        /// Loads the Hart subsystem: ten files from PP\Hart\Definition and hart_arm.csv from
        /// PP\ARM\Definition, then the optional t_data_obj files, then the relations. A file that
        /// cannot be opened aborts with null and an [ERROR] text in message. A missing file is
        /// replaced by a template table and listed in an [INFORMATION] text. showAllErrors only
        /// decides whether boxes appear besides message; the box CSV_TableReader shows for skipped
        /// rows appears in either case.
        /// </summary>
        public static C_DataSet HART_ARM_Reader(string PP, out string message, bool showAllErrors)
        {
            message = string.Empty;
            TableReturnCode _TableReturnCode; string[] TableSource, TableNames, CsvFileNames = new string[11] { "Hart.csv", "Hart_objects.csv", "Hart_defaults.csv", "Hart_defines.csv", "Hart_display.csv", "Hart_descriptors.csv", "Hart_dataclasses.csv", "Hart_methods.csv", "Hart_Cmd_Definition.csv", "Hart_Cmd_Name.csv", "hart_arm.csv" };
            string Message = string.Empty;

            C_DataSet DS = new C_DataSet();

            TableSource = new string[11] { PP + "\\Hart\\Definition\\Hart.csv", 
                                           PP + "\\Hart\\Definition\\Hart_objects.csv",
                                           PP + "\\Hart\\Definition\\Hart_defaults.csv",
                                           PP + "\\Hart\\Definition\\Hart_defines.csv",
                                           PP + "\\Hart\\Definition\\Hart_display.csv",
                                           PP + "\\Hart\\Definition\\Hart_descriptors.csv", 
                                           PP + "\\Hart\\Definition\\Hart_dataclasses.csv",
                                           PP + "\\Hart\\Definition\\Hart_methods.csv",
                                           PP + "\\Hart\\Definition\\Hart_Cmd_Definition.csv",
                                           PP + "\\Hart\\Definition\\Hart_Cmd_Name.csv",                                           
                                           PP + "\\ARM\\Definition\\hart_arm.csv" };
                                           

            // The switch below picks the template by index, so the order of these parallel arrays
            // must stay as it is: index 8 is Hart_Cmd_Definition.csv, 9 is Hart_Cmd_Name.csv, and
            // 10 is hart_arm.csv.
            TableNames = new string[11] { "main", "objects", "defaults", "defines", "display", "descriptors", "dataclasses", "methods", "cmd_def", "cmd_name", "hart_arm" };
            CsvFileNames = new string[11] { "Hart.csv", "Hart_objects.csv", "Hart_defaults.csv", "Hart_defines.csv", "Hart_display.csv", "Hart_descriptors.csv", "Hart_dataclasses.csv", "Hart_methods.csv", "Hart_Cmd_Definition.csv", "Hart_Cmd_Name.csv", "hart_arm.csv" };

            DS.SubSystemName = "Hart";
            DS.SubSystemPath = PP + "\\Hart";
           
            // Both generators are queried before any file is read, so a missing generator shows
            // its own error box even when every file exists; SubGenVers is handed to the generic
            // template builders.
            string SubGenVers = SubGenVersion(PP);
            string HartGenVers = HartGenVersion(PP);

            // Read the CSV-Definitions ---------------------------------------------------------------------
            for (int i = 0; i < TableSource.Length; i++)
            {
                C_DataTable DT = CSV_TableReader(TableNames[i], CsvFileNames[i], TableSource[i], out _TableReturnCode);

                if (DT != null)
                    DS.Tables.Add(DT);
                else
                {

                    if (_TableReturnCode == TableReturnCode.CouldNotOpen)
                    {
                        if (showAllErrors == true)
                        {
                            MessageBox.Show("Could not open the File: \n" + TableSource[i] + "\nMaybe this File is already open! (Opening Project failed!)", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        message = "[ERROR] -> Opening Subsystem: 'Hart' failed! - Could not open the File: '" + CsvFileNames[i] + "'. Maybe this File is already open!";
                        return null;
                    }
                    if (_TableReturnCode == TableReturnCode.NotExists)
                    {
                        // Missing names are collected one per line; with two missing files this
                        // gives "\n -> Hart_display.csv\n -> hart_arm.csv", which is reused in
                        // both the box and message.
                        Message = Message + "\n -> " + CsvFileNames[i];

                        switch (i)
                        {
                            case 0://"Hart.csv";
                                DS.Tables.Add(S_SubTemplates.subsystem_main(PP, "Hart", SubGenVers, "Hart", SubGenVers));
                                break;
                            case 1://"Hart_objects.csv";
                                DS.Tables.Add(S_SubTemplates.subsystem_objects(PP, "Hart", SubGenVers));
                                break;
                            case 2://"Hart_defaults.csv";
                                DS.Tables.Add(S_SubTemplates.subsystem_defaults(PP, "Hart", SubGenVers));
                                break;
                            case 3://"Hart_defines.csv";
                                DS.Tables.Add(S_SubTemplates.subsystem_defines(PP, "Hart", SubGenVers));
                                break;
                            case 4://"Hart_display.csv";
                                DS.Tables.Add(S_SubTemplates.subsystem_display(PP, "Hart", SubGenVers));
                                break;
                            case 5://"Hart_descriptors.csv";
                                DS.Tables.Add(S_SubTemplates.subsystem_descriptors(PP, "Hart", SubGenVers));
                                break;
                            case 6://"Hart_dataclasses.csv";
                                DS.Tables.Add(S_SubTemplates.subsystem_dataclasses(PP, "Hart", SubGenVers));
                                break;
                            case 7://"Hart_methods.csv";
                                DS.Tables.Add(S_SubTemplates.subsystem_methods(PP, "Hart", SubGenVers));
                                break;
                            case 8://"Hart_Cmd_Definition.csv";
                                // The command and ARM templates take only the project path, not
                                // the subsystem name and version that the generic builders above
                                // receive.
                                DS.Tables.Add(S_SubTemplates.DT_Hart_cmd_def(PP));
                                break;
                            case 9://"Hart_Cmd_Name.csv";
                                DS.Tables.Add(S_SubTemplates.DT_Hart_cmd_name(PP));
                                break;
                            case 10://"hart_arm.csv";
                                DS.Tables.Add(S_SubTemplates.hart_arm(PP));
                                break;
                            
                        }
                    }
                }

            }
            
            // Missing Info
            if (Message != string.Empty)
            {
                if (showAllErrors == true)
                {
                    MessageBox.Show("Files : " + Message + "\nnot found for Hart system - generating new.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // This overwrites message, but the [ERROR] path has already returned by now, so
                // the caller sees at most one of the two texts.
                message = "[INFORMATION] -> Missing Files :  - generating new" + Message +"\n";
            }
            else DS.AcceptChanges();

            // Read the "T_DATA_OBJ.CSV"-Definitions ---------------------------------------------------------------------
            TableSource = new string[3] { PP + "\\Hart\\Definition\\t_data_obj_constructor.csv",
                                          PP + "\\Hart\\Definition\\t_data_obj_datatypes.csv",
                                          PP + "\\Hart\\Definition\\t_data_obj_descriptors.csv" };

            // The third table is named "descriptors_obj" because a DataSet refuses a second table
            // named "descriptors", and the Hart descriptors table is already in the set.
            TableNames = new string[3] { "constructor", "datatypes", "descriptors_obj" };
            CsvFileNames = new string[3] { "t_data_obj_constructor.csv", "t_data_obj_datatypes.csv", "t_data_obj_descriptors.csv" };

            // These three files are optional: a file that is missing or cannot be opened is passed
            // over with no box and no change to message.
            for (int i = 0; i < TableSource.Length; i++)
            {
                C_DataTable DT = CSV_TableReader(TableNames[i], CsvFileNames[i], TableSource[i], out _TableReturnCode);

                if (DT != null)
                {
                    DS.Tables.Add(DT);
                    DS.AcceptChanges();
                }
            }

            // Each DataRelation added below also creates a unique constraint on objects.object and
            // a foreign key on the child column. With constraint checking off, duplicate object
            // names or child rows naming an unknown object do not make Relations.Add throw.
            DS.EnforceConstraints = false;

            #region relations

            // The objects, descriptors, defaults and display tables come from the loop above,
            // either read or generated, and each must have an "object" column; every relation is
            // named after its child table.
            System.Data.DataColumn parentColumn0 = DS.Tables["objects"].Columns["object"];
            System.Data.DataColumn childColumn0 = DS.Tables["descriptors"].Columns["object"];
            System.Data.DataRelation relation0 = new System.Data.DataRelation("descriptors", parentColumn0, childColumn0);
            DS.Relations.Add(relation0);

            System.Data.DataColumn parentColumn1 = DS.Tables["objects"].Columns["object"];
            System.Data.DataColumn childColumn1 = DS.Tables["defaults"].Columns["object"];
            System.Data.DataRelation relation1 = new System.Data.DataRelation("defaults", parentColumn1, childColumn1);
            DS.Relations.Add(relation1);

            System.Data.DataColumn parentColumn2 = DS.Tables["objects"].Columns["object"];
            System.Data.DataColumn childColumn2 = DS.Tables["display"].Columns["object"];
            System.Data.DataRelation relation2 = new System.Data.DataRelation("display", parentColumn2, childColumn2);
            DS.Relations.Add(relation2);

            // This final accept covers every table, including generated ones, so right after
            // loading no row counts as changed.
            DS.AcceptChanges();

            return DS;
            #endregion

        }       
        #endregion
 
        /// <summary>
        /// Loads any subsystem from its folder, whose last path segment is taken as the subsystem
        /// name; each file is expected as Definition\&lt;name&gt;&lt;suffix&gt;. The main (".csv")
        /// and objects files are required, the six other suffixes are built from templates when
        /// missing, and the t_data_obj files are optional. It returns null when the Definition
        /// folder is missing, when a file cannot be opened, or when main or objects is missing.
        /// </summary>
        public static C_DataSet SubsystemReader(string SubSystemPath, out string message, bool showAllErrors)   
        {
            C_DataSet DS = new C_DataSet();
            // Inserting at Length simply appends, so "C:\Proj\Motor" gives
            // "C:\Proj\Motor\Definition".
            string ConfigFolderString = SubSystemPath.Insert(SubSystemPath.Length, "\\Definition");
            string SubsystemName = string.Empty;


            string[] CsvFileTypes = new string[8] { ".csv", "_objects.csv", "_defaults.csv", "_defines.csv", "_display.csv", "_descriptors.csv", "_dataclasses.csv", "_methods.csv" };
            string Message = string.Empty;
            message = string.Empty;

            if (Directory.Exists(ConfigFolderString) == true)
            {
                // The name is everything after the last back or forward slash, so "C:\Proj\Motor"
                // gives "Motor". A path ending in a slash leaves the name empty and is rejected
                // below, just as a path without a Definition folder is.
                int Start = SubSystemPath.LastIndexOfAny(new char[] { '\\', '/' });
                SubsystemName = SubSystemPath.Remove(0, Start + 1);               
            }

            if (SubsystemName == string.Empty)
            {
                int Start = (SubSystemPath.LastIndexOfAny(new char[] { '\\', '/' }));
                SubSystemPath.Remove(0, Start + 1);
                // On this path message stays empty, so without showAllErrors the caller gets only
                // null.
                message = string.Empty;
                
                if (showAllErrors == true)
                {
                    MessageBox.Show("Could not open the following Subsystem :" + SubSystemPath.Remove(0, Start + 1) + "\nMaybe the Subsystem or the Definition folder don't exist!\n", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                return null;
            }
            else
            {
                DS.SubSystemPath = SubSystemPath;
                DS.SubSystemName = SubsystemName;
                DS.DataSetName = "SubSystem : " + DS.SubSystemName;

                // CodePath is the parent folder, where generators\subgen is looked up. For
                // "C:\Proj\Motor", LastIndexOf gives 8, and Remove(7, 6) cuts "\Motor" to leave
                // "C:\Proj". This works because the name was taken from the end of the path.
                int Start1 = SubSystemPath.LastIndexOf(SubsystemName);
                string CodePath = SubSystemPath.Remove(Start1 - 1, SubsystemName.Length + 1);
                string SubGenVers = SubGenVersion(CodePath);
                TableReturnCode _TableReturnCode;
               
                DataColumn parentColumn;
                DataColumn childColumn;
                DataColumn parentColumn1;
                DataColumn childColumn1;
                DataColumn parentColumn2;
                DataColumn childColumn2;
                DataRelation relation;
                DataRelation relation1;
                DataRelation relation2;

                //Read csv-files ...
                for (int i = 0; i < CsvFileTypes.Length; i++)
                {
                    string SubsystemCsvDefinition = ConfigFolderString + "\\" + SubsystemName + CsvFileTypes[i]; //fileName
                    // Table names come from the suffixes: ".csv" becomes "" and then "main", while
                    // "_objects.csv" becomes "objects". The subsystem name never appears in a
                    // table name, so relations and lookups work the same for every subsystem.
                    string Code_typeName = CsvFileTypes[i].Replace(".csv", string.Empty);//typeName        
                    Code_typeName = Code_typeName.Replace("_", string.Empty);

                    if (Code_typeName == string.Empty) Code_typeName = "main";

                    // The bare file name, such as "Motor_objects.csv", is kept on the table for
                    // messages, while SubsystemCsvDefinition holds the full path that is read and
                    // later written.
                    string CsvFileName = SubsystemName + CsvFileTypes[i];//FileName in the Data_Grid

                    C_DataTable DT = CSV_TableReader(Code_typeName, CsvFileName, SubsystemCsvDefinition, out _TableReturnCode);
                    if (DT != null)
                        DS.Tables.Add(DT);
                    else
                    {
                        
                        if (_TableReturnCode == TableReturnCode.CouldNotOpen)
                        {
                            if (showAllErrors == true)
                            {
                                MessageBox.Show("Opening Subsystem :'" + SubsystemName + "' failed! - Could not open the File: '" + SubsystemCsvDefinition + "'\nMaybe this File is already open!\n ", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            message = "[ERROR] -> Opening Subsystem:'" + SubsystemName + "' failed! - Could not open the File: '" + CsvFileName + "'. Maybe this File is already open!";
                            return null;
                        }
                        if (_TableReturnCode == TableReturnCode.NotExists)
                        {
                                           
                            // Only these six tables may be generated. A missing main or objects
                            // file falls to the else branch and ends the load with null, leaving
                            // message empty.
                            if (Code_typeName == "dataclasses" ||
                                Code_typeName == "defaults" ||
                                Code_typeName == "defines" ||
                                Code_typeName == "display" ||
                                Code_typeName == "descriptors" ||
                                Code_typeName == "methods")
                            {

                                Message = Message + "\n -> " + CsvFileName;
                                string nType = Code_typeName;

                                switch (nType)
                                {
                                    case "dataclasses":
                                        // Templates get the parent folder CodePath and the
                                        // subsystem name, the same arguments HART_ARM_Reader
                                        // passes for Hart.
                                        DT = S_SubTemplates.subsystem_dataclasses(CodePath, SubsystemName, SubGenVers);
                                            DS.Tables.Add(DT);
                                        break;

                                    case "defaults":
                                       DT = S_SubTemplates.subsystem_defaults(CodePath, SubsystemName, SubGenVers);
                                       DS.Tables.Add(DT);
                                        break;

                                    case "defines":
                                       DT = S_SubTemplates.subsystem_defines(CodePath, SubsystemName, SubGenVers);
                                       DS.Tables.Add(DT);
                                        break;

                                    case "display":
                                       DT = S_SubTemplates.subsystem_display(CodePath, SubsystemName, SubGenVers);
                                       DS.Tables.Add(DT);
                                        break;

                                    case "descriptors":
                                       DT = S_SubTemplates.subsystem_descriptors(CodePath, SubsystemName, SubGenVers);
                                       DS.Tables.Add(DT);
                                         break;

                                    case "methods":
                                       DT = S_SubTemplates.subsystem_methods(CodePath, SubsystemName, SubGenVers);
                                       DS.Tables.Add(DT);
                                        break;

                                }
                            }
                            else
                            {
                                if (showAllErrors == true)
                                {
                                    MessageBox.Show("Missing the 'main' File : " + CsvFileName + "\nCan't open SubSystem", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                return null;
                            }
                        }
                    }
                }

                // When files were generated, the [INFORMATION] text listing them is the only
                // message a successful load returns; otherwise message stays empty.
                if (Message != string.Empty)
                {
                    if (showAllErrors == true)
                    {
                        MessageBox.Show("Files : " + Message + "\nnot found in this Subsystem - generating new.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    message = "[INFORMATION] -> Missing Files :  - generating new" + Message +"\n";
                }

                // The t_data_obj files are read from this subsystem's own Definition folder; as
                // for Hart, the third table is named descriptors_obj so that it does not clash
                // with descriptors.
                string[] TableSource, TableNames, CsvFileNames = new string[3] { "t_data_obj_constructor.csv", "t_data_obj_datatypes.csv", "t_data_obj_descriptors.csv" };
                TableSource = new string[3] { SubSystemPath + "\\Definition\\t_data_obj_constructor.csv", SubSystemPath + "\\Definition\\t_data_obj_datatypes.csv", SubSystemPath + "\\Definition\\t_data_obj_descriptors.csv" };

                TableNames = new string[3] { "constructor", "datatypes", "descriptors_obj" };
                CsvFileNames = new string[3] { "t_data_obj_constructor.csv", "t_data_obj_datatypes.csv", "t_data_obj_descriptors.csv" };

                for (int i = 0; i < TableSource.Length; i++)
                {
                    C_DataTable DT = CSV_TableReader(TableNames[i], CsvFileNames[i], TableSource[i], out _TableReturnCode);

                    if (DT != null)
                    {
                        DS.Tables.Add(DT);
                    }
                }

                // Constraint checking is turned off for the same reason as in HART_ARM_Reader, so
                // duplicate or unmatched object values do not make the relations below fail.
                DS.EnforceConstraints = false;

                #region relations

                // The descriptors, defaults and display tables exist here, because they were
                // either read or generated above, and objects exists because a missing objects
                // file has already returned null.
                parentColumn = DS.Tables["objects"].Columns["object"];
                childColumn = DS.Tables["descriptors"].Columns["object"];
                relation = new DataRelation("descriptors", parentColumn, childColumn);
                DS.Relations.Add(relation);
                
                parentColumn1 = DS.Tables["objects"].Columns["object"];
                childColumn1 = DS.Tables["defaults"].Columns["object"];
                relation1 = new DataRelation("defaults", parentColumn1, childColumn1);
                DS.Relations.Add(relation1);

                parentColumn2 = DS.Tables["objects"].Columns["object"];
                childColumn2 = DS.Tables["display"].Columns["object"];
                relation2 = new DataRelation("display", parentColumn2, childColumn2);
                DS.Relations.Add(relation2);
                         
                // Every row, including the generated and padding rows, is accepted, so
                // SubsystemWriter will write only tables edited after this or flagged through
                // CsvTableHasChanges.
                DS.AcceptChanges();

                return DS;
                #endregion
            }
        }

        /// <summary>
        /// Parses one semicolon-separated file, read as windows-1252, into a C_DataTable of string
        /// columns. The first line names the columns. After that, a line whose first field is blank
        /// is a data row, and any other line is a ##Module, ##ModuleRevision or ##FileRevision
        /// marker or comment text. It returns null with NotExists or CouldNotOpen; otherwise it
        /// returns the table with NoErrors.
        /// </summary>
        public static C_DataTable CSV_TableReader(string tableName, string _csvFileName, string _csvFilePath, out TableReturnCode returnCode)
        {
            bool NotDelete;
            C_DataTable DT = new C_DataTable();
            DT.TableName = tableName;
            DT.CsvFileName = _csvFileName;
            DT.CsvFilePath = _csvFilePath;
            DataRow row;
            string[] csvRowArray;
            bool FoundErrors;

            // Checking for the file before opening it lets callers tell an absent file, which they
            // may generate, from one that cannot be opened, which aborts the load.
            if (File.Exists(_csvFilePath) == false)
            {
                returnCode = TableReturnCode.NotExists;
                return null;
            }
            else
            {
                StreamReader fileReader;
                try
                {
                    // Any exception while opening, such as a file held by another program, is
                    // reported as CouldNotOpen.
                    fileReader = new StreamReader(DT.CsvFilePath, Encoding.GetEncoding("windows-1252"));
                }
                catch
                {
                    returnCode = TableReturnCode.CouldNotOpen;
                    return null;
                }

                string line = null;

                // Read the Columns
                line = fileReader.ReadLine();
                // A header field named Reserved, in any case, is the leading column the writer
                // adds, and it is skipped; all other names become string columns in order, so
                // "reserved;object;value" gives the columns object and value.
                csvRowArray = line.Split(';');

                foreach (string val in csvRowArray)
                {
                    if (val.ToUpper().Trim() == "Reserved".ToUpper().Trim())
                    {
                    }
                    else
                        DT.Columns.Add(val.Trim(), Type.GetType("System.String"));
                }
   
                FoundErrors = false;

                // Insert the Data
                while ((line = fileReader.ReadLine()) != null)
                {
                    csvRowArray = line.Split(';');

                    // NotDelete stays true only when every field is exactly empty, as in a blank
                    // line or ";;;"; such a line is skipped and flagged. A field holding only
                    // spaces counts as filled.
                    NotDelete = true;
                    foreach (string val in csvRowArray)
                    {
                        if (val != string.Empty)
                        {
                             NotDelete = false;
                            break;
                        }
                    }

                    if (NotDelete == true)
                    {
                        FoundErrors = true;
                        continue;
                    }
                    // A non-blank first field marks a marker or comment line; SubsystemWriter
                    // starts every data row with ";", so its first field is blank.
                    if (csvRowArray[0].Trim() != string.Empty)
                    {
                        // Lines shorter than the "##Module " prefix cannot be markers and are kept
                        // as comment text. Only leading blanks are cut for these tests, so the line
                        // "##Module " of an empty module name is still read as the module.
                        if (csvRowArray[0].TrimStart().Length >= "##Module ".Length)
                        {
                            // IndexOf with a count equal to the prefix length can only match at
                            // position 0, so this is a starts-with test. A later marker of the
                            // same kind overwrites an earlier one.
                            if (csvRowArray[0].TrimStart().IndexOf("##Module ", 0, "##Module ".Length) != -1)
                                DT.CsvModule = csvRowArray[0].Remove(0, "##Module ".Length).Trim();
                            else
                            {
                                // The line is selected by "##ModuleR", but the 16 characters of
                                // "##ModuleRevision" are cut from the trimmed field, so
                                // "##ModuleRevision 2.1" gives "2.1".
                                if (csvRowArray[0].TrimStart().IndexOf("##ModuleR", 0, "##ModuleR".Length) != -1)
                                    DT.CsvModuleRevision = csvRowArray[0].Trim().Remove(0, "##ModuleRevision".Length).Trim();
                                else
                                {
                                    // In the same way, "##FileRevision 7" gives 7; the remainder
                                    // must be an integer text for Convert.ToInt32.
                                    if (csvRowArray[0].TrimStart().IndexOf("##FileRev", 0, "##FileRev".Length) != -1)
                                        DT.CsvFileRevision = Convert.ToInt32(csvRowArray[0].Trim().Remove(0, "##FileRevision".Length).Trim());
                                    else//comment
                                    {                                        
                                        // Only the first field of a comment line is kept; the
                                        // padding semicolons that the writer appends are dropped.
                                        // Each comment ends with "\n" so that the writer can split
                                        // the comments again.
                                        DT.CsvCommentString = DT.CsvCommentString + csvRowArray[0].Trim() + "\n";
                                    }
                                }
                            }
                        }
                        else{//comment
                                DT.CsvCommentString = DT.CsvCommentString + csvRowArray[0].Trim() + "\n";
                            }
                    }
                    else
                    {
                        // Field i goes to column i-1, skipping the blank lead field, so ";A;1"
                        // under the columns object and value gives "A" and "1". A line with fewer
                        // fields leaves the last columns DBNull.
                        row = DT.NewRow();
                        for (int i = 1; i < csvRowArray.Length; i++)
                        {
                            
                            row[i - 1] = csvRowArray[i].Trim();
                        }

                        DT.Rows.Add(row);
                    }
                }

                // Tables outside this list, such as objects, defines, dataclasses, methods,
                // cmd_def and cmd_name, are topped up with blank rows to 50: 12 read rows get 38
                // more, and 60 rows get none. The writer leaves rows without text out of the file,
                // so this padding is never saved.
                if (DT.TableName != "main" && DT.TableName != "defaults" && DT.TableName != "descriptors" && DT.TableName != "display"
                    && DT.TableName != "constructor" && DT.TableName != "datatypes" && DT.TableName != "descriptors_obj" && DT.TableName != "hart_arm")
                {
                    for (int i = DT.Rows.Count; i < 50; i++)
                    {
                        row = DT.NewRow();
                        DT.Rows.Add(row);
                    }
                }

                fileReader.Close();

                if (FoundErrors == true)
                {
                    // Flagging the table makes the next SubsystemWriter call rewrite the file, and
                    // the skipped lines are then gone from it.
                    DT.CsvTableHasChanges = true;
                    MessageBox.Show("Some Rows in File: " + DT.CsvFileName 
                    + "\nare not defined as in the CSV File Specification\nThis Rows will not be read!\n", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                // A file revision of 0 also forces a rewrite, and the writer raises the revision
                // to 1 when it does so.
                if (DT.CsvFileRevision == 0)
                    DT.CsvTableHasChanges = true;               

               


                returnCode = TableReturnCode.NoErrors;
                return DT;
            }
        }

        /// <summary>
        /// Writes back every table that has changed rows or is flagged as changed, and raises its
        /// file revision each time. Unchanged tables keep their files untouched. Returns false when
        /// a table could not be written.
        /// </summary>
        public static bool SubsystemWriter(C_DataSet ds)
        {
            bool RowEmpty;

            // StreamWriter does not create folders, so the Definition folder is made before any
            // table is written into it.
            if (ds.Tables.Count != 0)
            {
                if (Directory.Exists(ds.SubSystemPath + "\\Definition") == false)
                    Directory.CreateDirectory(ds.SubSystemPath + "\\Definition");
            }
            
            // Hart also needs ARM\Definition, because HART_ARM_Reader points hart_arm.csv there.
            // The name test ignores case, but Replace changes every "\Hart" in the path and is
            // case-sensitive.
            if (ds.SubSystemName.ToUpper() == "HART".ToUpper())
            {
               string TmpPath = ds.SubSystemPath.Replace("\\Hart", "\\ARM");

               if (Directory.Exists(TmpPath + "\\Definition") == false)
                    Directory.CreateDirectory(TmpPath + "\\Definition");
            }


            foreach (C_DataTable dt in ds.Tables)
            {
                // In these three tables, rows whose object is blank are removed before saving.
                // Rows that are already deleted are skipped, since reading a field of a deleted
                // row throws.
                if (dt.TableName == "defaults" || dt.TableName == "descriptors" || dt.TableName == "display")
                {
                    ArrayList deleteRows = new ArrayList();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i].RowState != DataRowState.Deleted)
                        {
                            if (dt.Rows[i]["object"].ToString().Trim() == string.Empty)

                                deleteRows.Add(i);
                        }
                    }
                    for (int i = 0; i < deleteRows.Count; i++)
                    {
                        // AcceptChanges first turns an Added row into Unchanged, so that Delete
                        // marks it Deleted and leaves it in Rows. Deleting an Added row directly
                        // would remove it and shift every later index stored in deleteRows.
                        dt.Rows[(int)deleteRows[i]].AcceptChanges();
                        dt.Rows[(int)deleteRows[i]].Delete();
                    }
                }


                bool isChanged = false;
                // One row in any state other than Unchanged, such as a row deleted just above, is
                // enough to mark the table as changed.
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (dt.Rows[j].RowState == DataRowState.Added ||
                        dt.Rows[j].RowState == DataRowState.Modified ||
                        dt.Rows[j].RowState == DataRowState.Deleted ||
                        dt.Rows[j].RowState == DataRowState.Detached)
                    {
                        isChanged = true;
                        break;
                    }
                    else
                        isChanged = false;

                }

                if (dt.CsvTableHasChanges || isChanged)
                {
                    // Accepting before writing removes Deleted rows from Rows, so the loop below
                    // never reads the Current version of a deleted row, which would throw.
                    dt.AcceptChanges();

                    dt.CsvTableHasChanges = false;

                    if (File.Exists(dt.CsvFilePath) == true)
                    {
                        // Resetting the attributes clears read-only, so the StreamWriter can
                        // overwrite an existing file.
                        File.SetAttributes(dt.CsvFilePath, FileAttributes.Normal);
                    }

                    StreamWriter fileWriter;
                    try
                    {
                        // The file is written in windows-1252, the encoding CSV_TableReader reads
                        // it with, so characters outside ASCII come back as written.
                        fileWriter = new StreamWriter(dt.CsvFilePath, false, Encoding.GetEncoding("windows-1252"));
                    }
                    catch
                    {
                        MessageBox.Show("Couldn't write : " + dt.CsvFileName + "\nMaybe this file is Write-Protected or already open!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // A single table that cannot be opened stops the whole save; tables later
                        // in the set are not written in this call. The table stays marked as
                        // changed, so the next save writes it.
                        dt.CsvTableHasChanges = true;
                        return false;
                    }
                    
                    string rowString = "";
                    // The header starts with the reserved field that CSV_TableReader skips.
                    // rowString gets one ";" per column, so marker and comment lines have as many
                    // fields as the header: with the columns a, b and c, the lines are
                    // "reserved;a;b;c" and "##Module X;;;".
                    string headings = "reserved;";

                    string sepString = ";";

                    foreach (DataColumn column in dt.Columns)
                    {
                        headings += column.ColumnName.ToString().Trim();
                        headings += sepString;
                        rowString += sepString;
                    }if (headings != string.Empty)
                        headings = headings.Remove(headings.Length - 1, 1);
                    fileWriter.WriteLine(headings);
                    headings = "";
                    fileWriter.WriteLine("##Module " + dt.CsvModule.Trim() + rowString);
                    fileWriter.WriteLine("##ModuleRevision " + dt.CsvModuleRevision.Trim() + rowString);

                    // The new revision is kept on the table, so revision 4 is written as 5 and the
                    // next save writes 6.
                    dt.CsvFileRevision = dt.CsvFileRevision + 1;
                    fileWriter.WriteLine("##FileRevision " + dt.CsvFileRevision.ToString() + rowString);

                    if (dt.CsvCommentString.Trim() != "")
                    {
                        // Pieces are split at the "\n" that CSV_TableReader appended after each
                        // comment; blank pieces, such as the one after the last "\n", are not
                        // written.
                        string[] tokens = dt.CsvCommentString.Split('\n');
                        foreach (string stmp in tokens)
                        {
                            if (stmp.Trim() != "")
                                fileWriter.WriteLine(stmp + rowString);
                        }
                    }
                    

                    foreach (DataRow row in dt.Rows)
                    {

                        // RowEmpty turns true as soon as one column holds text, and only such rows
                        // are written; rows with every column blank, such as padding rows, are
                        // left out.
                        RowEmpty = false;

                        foreach (DataColumn column in dt.Columns)
                        {
                            if (row[column, DataRowVersion.Current].ToString().Trim() != string.Empty)
                            {
                                RowEmpty = true;
                                break;
                            }
                        }
                        if (RowEmpty == true)
                        {
                            // Each line starts with the empty reserved field that CSV_TableReader
                            // uses to tell data rows from markers. Line breaks and semicolons are
                            // removed from the values because either would split a value on
                            // reading, so the values "A" and "x;y" are written as ";A;xy".
                            rowString = sepString;
                            string tmpString = string.Empty;
                            foreach (DataColumn column in dt.Columns)
                            {                                
                                tmpString = row[column, DataRowVersion.Current].ToString().Trim();     
                                                          
                                tmpString = tmpString.Replace("\n", "");
                                tmpString = tmpString.Replace(";", string.Empty);                           

                                rowString += tmpString;
                                rowString += sepString;
                            }if (rowString != string.Empty)
                                rowString = rowString.Remove(rowString.Length - 1, 1);
                            
                            fileWriter.WriteLine(rowString.Trim());
                            rowString = string.Empty;
                        }

                    }
                    fileWriter.Close();
                }
            }
            // This is reached only after the loop, so the result is true also when no table needed
            // writing.
            return true;
        }      
      
    }
}//namespace

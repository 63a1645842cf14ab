/*
 * Tests saving a project opened from a sample folder and reading its CSV tables back. Each test
 * builds a Sample, changes a DataSet cell or a file on disk, and saves through the main form's
 * menu handler or SaveProject. It then checks the written files, the text collected in
 * sample.Dialogs and the change flags. The last test shows that S_Search looks up data object
 * types in the project's tables before the subsystem's. Every Sample is disposed by its using
 * block.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Xunit;

namespace EntryTool.Tests
{
    /// <summary>Save Project through S_SubIO.SubsystemWriter, and what CSV_TableReader reads back.</summary>
    public class SaveTests
    {
        /// <summary>
        /// Editing one cell flags only the objects table as changed, so only that file is
        /// rewritten, with its revision raised to 2.
        /// </summary>
        [Fact]
        public void SaveWritesTheChangedTablesWithTheNextRevisionAndNoBlankRows()
        {
            using (Sample sample = new Sample().Open())
            {
                // The defines table is never edited; its bytes are kept to prove that an unchanged
                // table is not written.
                string objects = sample.FilePath(@"Pump\Definition\Pump_objects.csv");
                string defines = sample.FilePath(@"Pump\Definition\Pump_defines.csv");
                byte[] definesBefore = File.ReadAllBytes(defines);
                // Changing the row in the in-memory DataSet is what marks the table as having
                // changes for the save.
                sample.Sub("Pump").Tables["objects"].Rows[0]["briefDescription"] = "Pump speed";

                // Call invokes the private menu handler by name with a null sender and null
                // arguments, as a menu click would.
                Sample.Call(sample.Main, "mnuFileSaveProject_Click", null, null);

                Assert.Equal("Project saved!", sample.Dialogs.Text);
                string[] lines = File.ReadAllLines(objects);
                // Index 3 is the revision row, padded with seven semicolons to the eight fields of
                // the object rows.
                Assert.Equal("##FileRevision 2;;;;;;;", lines[3]);
                Assert.Equal(";speed;Pump speed;OUTPUT;T_UINT16;1;DYNAMIC;RAM", lines[4]);
                // Eight lines in all shows that no blank rows were written after the data.
                Assert.Equal(8, lines.Length);
                Assert.Equal(definesBefore, File.ReadAllBytes(defines));
                Assert.False(sample.Project.HasProjectChanges());

                // A second save with nothing changed leaves the revision at 2, so the revision
                // only rises when a table changed.
                sample.Project.SaveProject(false);
                Assert.Equal("##FileRevision 2;;;;;;;", File.ReadAllLines(objects)[3]);
            }
        }

        /// <summary>
        /// A write that fails must leave the table flagged as changed, so that the next save writes
        /// it again.
        /// </summary>
        [Fact]
        public void ATableThatCouldNotBeWrittenIsWrittenAtTheNextSave()
        {
            using (Sample sample = new Sample().Open())
            {
                // A folder in the file's place cannot be opened for writing, as a locked file.
                string objects = sample.FilePath(@"Pump\Definition\Pump_objects.csv");
                File.Delete(objects);
                Directory.CreateDirectory(objects);
                sample.Sub("Pump").Tables["objects"].Rows[0]["briefDescription"] = "Pump speed";

                Sample.Call(sample.Main, "mnuFileSaveProject_Click", null, null);
                // The failure is reported with the file name, and the success message is not
                // shown.
                Assert.Contains("Couldn't write : Pump_objects.csv", sample.Dialogs.Text);
                Assert.DoesNotContain("Project saved!", sample.Dialogs.Text);

                // With the folder gone the path can be written, and the edit still pending is
                // saved.
                Directory.Delete(objects);
                sample.Project.SaveProject(false);
                Assert.Contains(";speed;Pump speed;OUTPUT", File.ReadAllText(objects));
            }
        }

        /// <summary>
        /// Calls the reader directly, without opening the project.
        /// </summary>
        [Fact]
        public void TheReaderMarksAFileWithABlankLineOrWithoutFileRevisionAsChanged()
        {
            using (Sample sample = new Sample())
            {
                string path = sample.FilePath(@"Pump\Definition\Pump_methods.csv");
                // Appends a line of empty fields and then a real row; the blank line raises the
                // specification warning, but reading goes on and still returns NoErrors.
                File.AppendAllText(path, ";;;;;\n;Pump_Stop;;;;Stops the pump\n");
                TableReturnCode code;
                C_DataTable methods = S_SubIO.CSV_TableReader("methods", "Pump_methods.csv", path, out code);
                Assert.Equal(TableReturnCode.NoErrors, code);
                Assert.Contains("are not defined as in the CSV File Specification", sample.Dialogs.Text);
                // The flag makes the next save rewrite the file in the specified form.
                Assert.True(methods.CsvTableHasChanges);
                Assert.Equal("Pump_Stop", methods.Rows[1]["methodName"]);
                Assert.Equal(50, methods.Rows.Count);

                // With its revision line removed, the dataclasses file reads as revision 0 and is
                // flagged as changed.
                sample.Replace(@"Pump\Definition\Pump_dataclasses.csv", "##FileRevision 1;;\n", "");
                C_DataTable dataclasses = S_SubIO.CSV_TableReader("dataclasses", "Pump_dataclasses.csv", sample.FilePath(@"Pump\Definition\Pump_dataclasses.csv"), out code);
                Assert.True(dataclasses.CsvTableHasChanges);
                Assert.Equal(0, dataclasses.CsvFileRevision);

                // A file that does not exist is reported through the return code as NotExists.
                S_SubIO.CSV_TableReader("missing", "Pump_missing.csv", sample.FilePath(@"Pump\Definition\Pump_missing.csv"), out code);
                Assert.Equal(TableReturnCode.NotExists, code);
            }
        }

        /// <summary>
        /// The degree sign is outside ASCII, so the value must keep its encoding through the
        /// written file.
        /// </summary>
        [Fact]
        public void TextBeyondAsciiSurvivesSaveCloseAndOpen()
        {
            using (Sample sample = new Sample().Open())
            {
                sample.Sub("Pump").Tables["objects"].Rows[3]["briefDescription"] = "Temperatur in °C";
                sample.Project.SaveProject(false);
                sample.Project.CloseProject();
                // Closing and setting the project data again reloads the tables from disk, so the
                // asserted value comes from the saved file.
                sample.Project.SetProjectData("Framework", sample.Path);

                Assert.Equal("Temperatur in °C", sample.Sub("Pump").Tables["objects"].Rows[3]["briefDescription"]);
            }
        }

        [Fact]
        public void SearchFindsTypesInTheProjectTablesBeforeTheSubsystemOnes()
        {
            using (Sample sample = new Sample())
            {
                // The files are changed before Open so that the project reads them; T_HIDDEN is
                // added to the project table with _IGNORE as its type and descriptor.
                File.AppendAllText(sample.FilePath(@"T_DATA_OBJ\Definition\t_data_obj_constructor.csv"), ";T_HIDDEN;_IGNORE;_IGNORE\n");
                // The subsystem gets its own constructor table: T_UINT16 is _IGNORE, and T_STATE
                // uses structure STATE with descriptor STATE_DESC, whose attributes are listed in
                // the datatypes file.
                File.WriteAllText(sample.FilePath(@"Pump\Definition\t_data_obj_constructor.csv"),
                                  "reserved;T_DATA_OBJECT;type;descriptorType\n;T_UINT16;_IGNORE;_IGNORE\n;T_STATE;STATE;STATE_DESC\n");
                File.WriteAllText(sample.FilePath(@"Pump\Definition\t_data_obj_datatypes.csv"),
                                  "reserved;type;attribute;basicType\n;STATE;running;bool\n;STATE;fault;bool\n;STATE_DESC;maxRuns;uint32\n;CONFIG;extra;uint8\n");
                sample.Open();
                C_DataSet main = sample.Project.T_DATA_OBJ_DS, pump = sample.Sub("Pump");

                // T_FLOAT gives true, the _IGNORE rows for T_HIDDEN and T_UINT16 give false, and a
                // name found in neither table gives true.
                Assert.True(S_Search.HasType(main, pump, "T_FLOAT"));
                Assert.False(S_Search.HasType(main, pump, "T_HIDDEN"));
                Assert.False(S_Search.HasType(main, pump, "T_UINT16"));
                Assert.True(S_Search.HasType(main, pump, "T_NOWHERE"));

                // The subsystem's CONFIG row "extra" is not in the result, so the attributes of
                // T_CONFIG come from the project's tables.
                Assert.Equal(new[] { "mode", "limit" }, S_Search.StructureType(main, pump, "T_CONFIG").Cast<string>());
                // T_STATE is found only in the subsystem, so its attributes come from the
                // subsystem's STATE rows, in file order.
                Assert.Equal(new[] { "running", "fault" }, S_Search.StructureType(main, pump, "T_STATE").Cast<string>());
                Assert.Empty(S_Search.StructureType(main, pump, "T_FLOAT"));

                // Each descriptor entry is formatted as the attribute name followed by its basic
                // type in brackets.
                Assert.Equal(new[] { "minValue (float)", "maxValue (float)" }, S_Search.DescriptorType(main, pump, "T_FLOAT_RANGE").Cast<string>());
                Assert.Equal(new[] { "maxRuns (uint32)" }, S_Search.DescriptorType(main, pump, "T_STATE").Cast<string>());
                Assert.Empty(S_Search.DescriptorType(main, pump, "T_UINT16"));
            }
        }
    }
}

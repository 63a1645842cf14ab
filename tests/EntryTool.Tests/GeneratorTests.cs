/*
 * Runs the external generators and the HART command describer over a freshly opened sample
 * project, as the menus do. Generator reports reach the tests through the message boxes collected
 * in sample.Dialogs.Text. The tests also read the files the generators and the describer write.
 * Some tests swap in a shell script that floods standard error before printing its report, to
 * check that the report still arrives when a generator produces that much diagnostic output.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace EntryTool.Tests
{
    /// <summary>The code generators and the HART command describer, run as the menus run them.</summary>
    public class GeneratorTests
    {
        /// <summary>
        /// Puts a generator in place of the named one that writes many diagnostics to standard
        /// error before its report; it reports "blocked" when nobody reads them within 10 s.
        /// </summary>
        static void WithManyDiagnostics(Sample sample, string generator)
        {
            // FilePath turns the backslashes into forward slashes, so the script replaces the
            // generator in the copied sample.
            string path = sample.FilePath(@"generators\" + generator);
            // The script writes 200000 bytes to standard error under a 10 s timeout. If nothing
            // drains that pipe, head blocks once the pipe buffer is full, timeout ends it, and the
            // script prints "blocked" instead of "report".
            File.WriteAllText(path, "#!/bin/sh\nif timeout 10 head -c 200000 /dev/zero >&2; then echo " + generator
                                    + ": report; else echo " + generator + ": blocked; fi\n");
            // The rewritten file needs the execute bit before the program can start it, and
            // WaitForExit makes sure chmod is done before the test runs the generator.
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        [Fact]
        public void SubGenReportsTheSubsystemsObjects()
        {
            using (Sample sample = new Sample().Open())
            {
                Assert.Equal("1.0", S_SubIO.SubGenVersion(sample.Path));

                sample.Project.ExecuteSubGen("Pump");

                Assert.Contains("subgen: subsystem Pump, 4 object(s):", sample.Dialogs.Text);
                Assert.Contains("setpoints : T_FLOAT [2] INPUT", sample.Dialogs.Text);

                // After the swap, the test expects "report" rather than "blocked", meaning the
                // diagnostics were read while the generator ran.
                WithManyDiagnostics(sample, "subgen");
                sample.Project.ExecuteSubGen("Pump");
                Assert.Contains("subgen: report", sample.Dialogs.Text);
            }
        }

        [Fact]
        public void AVersionMismatchAnsweredYesStampsTheNewVersionAtTheNextSave()
        {
            using (Sample sample = new Sample().Open())
            {
                C_DataTable main = (C_DataTable)sample.Sub("Pump").Tables["main"];
                // Stamping revision 0.9 on main and marking it changed sets up a mismatch with the
                // generator's 1.0. The queued Yes answers the prompt that follows.
                main.CsvModuleRevision = "0.9";
                main.CsvTableHasChanges = true;
                sample.Dialogs.Then(Dialogs.Click("Yes"));

                sample.Project.ExecuteSubGen("Pump");
                Assert.Contains("ERROR (203): version mismatch", sample.Dialogs.Text);
                // Answering Yes does not rewrite the file right away; it still holds 0.9 until the
                // project is saved.
                Assert.Contains("##ModuleRevision 0.9", File.ReadAllText(sample.FilePath(@"Pump\Definition\Pump.csv")));

                sample.Project.SaveProject(false);
                // Each of these three files is expected to carry the module name on its second
                // line and the new revision on its third. TrimEnd removes the trailing CSV
                // semicolons before comparing.
                foreach (string file in new[] { @"Pump\Definition\Pump.csv", @"Pump\Definition\Pump_methods.csv", @"T_DATA_OBJ\Definition\t_data_obj_datatypes.csv" })
                {
                    string[] lines = File.ReadAllLines(sample.FilePath(file));
                    Assert.Equal("##Module SubGen", lines[1].TrimEnd(';'));
                    Assert.Equal("##ModuleRevision 1.0", lines[2].TrimEnd(';'));
                }
            }
        }

        [Fact]
        public void HartGenReportsTheCommands()
        {
            using (Sample sample = new Sample().Open())
            {
                Assert.Equal("1.0", S_SubIO.HartGenVersion(sample.Path));

                sample.Project.ExecuteHartGen();

                Assert.Contains("hartgen: 3 command(s):", sample.Dialogs.Text);
                Assert.Contains("command 3: 2 entries", sample.Dialogs.Text);

                WithManyDiagnostics(sample, "hartgen");
                sample.Project.ExecuteHartGen();
                Assert.Contains("hartgen: report", sample.Dialogs.Text);
            }
        }

        [Fact]
        public void ArmGenSavesTheAccessRightsAndRuns()
        {
            using (Sample sample = new Sample().Open())
            {
                // The changed level must reach the saved hart_arm.csv. The empty dialog text shows
                // that running the generator raised no message box.
                sample.Sub("Hart").Tables["hart_arm"].Rows[0]["Bas"] = "NA";

                sample.Project.ExecuteArmGen();

                Assert.Equal("", sample.Dialogs.Text);
                Assert.Contains(";Pump;speed;0;NA;RO;RW;RW", File.ReadAllText(sample.FilePath(@"ARM\Definition\hart_arm.csv")));
            }
        }

        [Fact]
        public void TheHartCommandDescriptionListsEachCommandsObjectsInOrderWithTheirTypes()
        {
            using (Sample sample = new Sample().Open())
            {
                // The page is written to Root because Sample makes that the working folder.
                new HartCmdDescriber.C_HartCmdDescriber().generateHTML_HartDescription(sample.Project.SubSystemList, sample.Project.T_DATA_OBJ_DS);

                string page = File.ReadAllText(Path.Combine(sample.Root, "Hart_Cmd_Description.html"));
                Assert.Contains("<h2>Command 3: Read Dynamic Variables</h2>", page);
                // The speed row is searched for from the Command 3 heading onward, and temperature
                // must appear after it. This checks the order of the objects within that command
                // as well as their columns.
                int speed = page.IndexOf("<tr><td>1</td><td>0</td><td>Pump</td><td>speed</td><td>0</td><td>NONE</td><td>NO</td><td>RESPOND</td><td>T_UINT16</td><td>UINT16</td><td>Actual pump speed</td></tr>",
                                         page.IndexOf("Command 3"));
                int temperature = page.IndexOf("<td>2</td><td>0</td><td>Pump</td><td>temperature</td><td>0</td><td>UNIT</td><td>NO</td><td>RESPOND</td><td>T_FLOAT_RANGE</td><td>FLOAT</td><td>Pump temperature</td>");
                Assert.True(speed > 0 && temperature > speed);
                Assert.Contains("<td>Hart</td><td>pollAddress</td>", page);
            }
        }
    }
}

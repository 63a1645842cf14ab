using System.Data;
using System.IO;
using Xunit;

namespace EntryTool.Tests
{
    public class OpenProjectTests
    {
        [Fact]
        public void OpeningTheSampleLoadsEverySubsystemWithoutAMessage()
        {
            using (Sample sample = new Sample())
            using (Dialogs dialogs = new Dialogs())
            {
                C_ProjectET project;
                F_EntryMain main = sample.OpenInMainWindow(out project);

                Assert.Equal("", dialogs.All);
                Assert.Equal(new[] { "Hart", "Pump" }, new[] { (string)project.SubSystemList.GetKey(0), (string)project.SubSystemList.GetKey(1) });
                Assert.Equal(2, project.SubSystemList.Count);
                C_DataSet hart = (C_DataSet)project.SubSystemList["Hart"];
                Assert.Equal(3, new DataView(hart.Tables["cmd_name"], "command <> ''", "", DataViewRowState.CurrentRows).Count);
                Assert.Equal(2, hart.Tables["hart_arm"].Rows.Count);
                Assert.True(project.HartStatus);
                Assert.Contains(sample.Path, File.ReadAllText(Path.Combine(sample.Root, "oP.xml")));
                main.Dispose();
            }
        }

        [Fact]
        public void AnUnknownComboValueIsRemovedAndReportedUnderItsSubsystem()
        {
            using (Sample sample = new Sample())
            {
                string objects = sample.File_(@"Pump\Definition\Pump_objects.csv");
                File.WriteAllText(objects, File.ReadAllText(objects).Replace(";speed;Actual pump speed;OUTPUT;", ";speed;Actual pump speed;SIDEWAYS;"));
                string report = null;
                System.Windows.Forms.Form shown = null;
                using (Dialogs dialogs = new Dialogs(form =>
                {
                    shown = form;
                    report = Dialogs.Find<System.Windows.Forms.TextBox>(form, "textBoxMessage").Text;
                    Dialogs.Click("OK")(form);
                }))
                {
                    C_ProjectET project;
                    sample.OpenInMainWindow(out project).Dispose();

                    Assert.IsType<F_Show_Msg>(shown);
                    Assert.Contains("[SUBSYSTEM:   ->PUMP<- ]:", report);
                    Assert.Contains("Value: 'SIDEWAYS' for Column: 'direction'", report);
                    DataRow speed = ((C_DataSet)project.SubSystemList["Pump"]).Tables["objects"].Rows[0];
                    Assert.Equal("speed", speed["object"]);
                    Assert.Equal("", speed["direction"]);
                }
            }
        }
    }
}

// Stand-in for the HartCmdDescriber library, which is outside code that cannot be had here.
// It writes Hart_Cmd_Description.html into the current directory: every command of the Hart
// subsystem's cmd_name table with its cmd_def rows in "order", each row with the object's
// T_DATA_OBJECT and briefDescription from its own subsystem and that T_DATA_OBJECT's type.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace HartCmdDescriber
{
    public class C_HartCmdDescriber
    {
        public void generateHTML_HartDescription(SortedList subSystemList, DataSet t_data_obj_ds)
        {
            DataSet hart = null;
            foreach (DictionaryEntry entry in subSystemList)
                if (entry.Key.ToString().Trim().ToUpper() == "HART")
                    hart = (DataSet)entry.Value;
            if (hart == null)
                throw new InvalidOperationException("The Hart subsystem is not open.");

            StringBuilder html = new StringBuilder();
            html.Append("<html>\n<head><title>Hart Command Description</title></head>\n<body>\n<h1>Hart Command Description</h1>\n");
            foreach (DataRow cmd in Rows(hart.Tables["cmd_name"]))
            {
                string command = Cell(cmd, "command");
                if (command == string.Empty)
                    continue;
                html.Append("<h2>Command " + Encode(command) + ": " + Encode(Cell(cmd, "name")) + "</h2>\n");
                html.Append("<p>Function: " + Encode(Cell(cmd, "function")) + ", config changed: " + Encode(Cell(cmd, "configChanged"))
                            + "<br>" + Encode(Cell(cmd, "briefDescription")) + "</p>\n");
                html.Append("<table border=\"1\">\n<tr><th>order</th><th>slotCode</th><th>subsystem</th><th>object</th><th>attribute</th>"
                            + "<th>conversion</th><th>isslot</th><th>type</th><th>T_DATA_OBJECT</th><th>data type</th><th>briefDescription</th></tr>\n");

                DataView defs = new DataView(hart.Tables["cmd_def"]);
                defs.RowFilter = "command = '" + command.Replace("'", "''") + "'";
                ArrayList ordered = new ArrayList();
                foreach (DataRowView def in defs)
                    ordered.Add(def.Row);
                ordered.Sort(new OrderComparer());

                foreach (DataRow def in ordered)
                {
                    string t_data_object = string.Empty, brief = string.Empty, type = string.Empty;
                    DataSet sub = (DataSet)subSystemList[Cell(def, "subsystem")];
                    if (sub != null)
                        foreach (DataRow obj in Rows(sub.Tables["objects"]))
                            if (Cell(obj, "object") == Cell(def, "object"))
                            {
                                t_data_object = Cell(obj, "T_DATA_OBJECT");
                                brief = Cell(obj, "briefDescription");
                            }
                    foreach (DataRow constructor in Rows(t_data_obj_ds.Tables["constructor"]))
                        if (t_data_object != string.Empty && Cell(constructor, "T_DATA_OBJECT") == t_data_object)
                            type = Cell(constructor, "type");

                    html.Append("<tr>");
                    foreach (string value in new string[] { Cell(def, "order"), Cell(def, "slotCode"), Cell(def, "subsystem"), Cell(def, "object"),
                                                            Cell(def, "attribute"), Cell(def, "conversion"), Cell(def, "isslot"), Cell(def, "type"),
                                                            t_data_object, type, brief })
                        html.Append("<td>" + Encode(value) + "</td>");
                    html.Append("</tr>\n");
                }
                html.Append("</table>\n");
            }
            html.Append("</body>\n</html>\n");
            File.WriteAllText("Hart_Cmd_Description.html", html.ToString(), Encoding.UTF8);
        }

        private static ArrayList Rows(DataTable table)
        {
            ArrayList rows = new ArrayList();
            if (table != null)
                foreach (DataRow row in table.Rows)
                    if (row.RowState != DataRowState.Deleted)
                        rows.Add(row);
            return rows;
        }

        private static string Cell(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column].ToString().Trim() : string.Empty;
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        private class OrderComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                int a, b;
                int.TryParse(Cell((DataRow)x, "order"), out a);
                int.TryParse(Cell((DataRow)y, "order"), out b);
                return a.CompareTo(b);
            }
        }
    }
}

/*
 * Edits the display rows of one object in SUB_DS's "display" table. Load builds one input line per
 * item and pairs line i with the i-th non-deleted display row of that object, in table order. Each
 * line has three inputs: brief description, display format and definition. The definition input is
 * a combo box of the defines' distinct definitions when there are any. attributeList, labelText,
 * positionList and the three input lists are all read by the same index i. The OK handler depends
 * on Load having built them, then writes each line back into its paired row or into a new one.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace EntryTool
{
	/// <summary>
	/// Dialog that edits the "display" rows of one data object: one line per structure attribute,
	/// array element, or the single value, each with its brief description, display format and
	/// definition. OK writes the values back into the table.
	/// </summary>
	public class F_Object_Displays : System.Windows.Forms.Form
	{
		private C_DataSet  T_DATA_OBJ_DS;
		/// <summary>
		/// Holds the "display" and "defines" tables that Load reads and the OK handler writes into.
		/// </summary>
		private C_DataSet  SUB_DS;
		private string     is_Object;
		private string     is_T_Data_Object;
		/// <summary>
		/// Read with Convert.ToInt32, so an objectCount that is empty or not a number throws a
		/// FormatException in the constructor.
		/// </summary>
		private int        obj_Count;
		/// <summary>
		/// Holds only the control created last; each new Label or Button replaces the field before
		/// it is added to Controls.
		/// </summary>
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.Button button;

		private System.Data.DataRowView drv;

		private System.Collections.ArrayList attributeList = new System.Collections.ArrayList();
		private System.Collections.ArrayList labelText     = new System.Collections.ArrayList();
		/// <summary>
		/// Row indexes into the "display" table; entry i belongs to line i, and lines past its end
		/// have no row yet.
		/// </summary>
		private System.Collections.ArrayList positionList  = new System.Collections.ArrayList();
		private System.Collections.ArrayList definitionList = new System.Collections.ArrayList();
		private System.Collections.ArrayList briefInputs   = new System.Collections.ArrayList();
		private System.Collections.ArrayList formatInputs  = new System.Collections.ArrayList();
		private System.Collections.ArrayList definitionInputs = new System.Collections.ArrayList();
		private System.ComponentModel.Container components = null;

		public F_Object_Displays(ref System.Data.DataRowView is_row,
												ref C_DataSet t_data_obj_ds,
												ref C_DataSet sub_ds, int Xpos)
		{
			InitializeComponent();

			drv		= is_row;
			T_DATA_OBJ_DS = t_data_obj_ds;
			SUB_DS	= sub_ds;
			is_Object 	= is_row["object"].ToString().Trim();
			is_T_Data_Object 	= is_row["T_DATA_OBJECT"].ToString().Trim();
			obj_Count = Convert.ToInt32(is_row["objectCount"].ToString().Trim());
			this.Text = "Display Values for Object: " + is_Object;
			// The window goes to the given X and 10 pixels below the pointer's current screen Y;
			// InitializeComponent sets StartPosition to Manual so that this Location is used.
			System.Drawing.Point mousePosition = new System.Drawing.Point(Xpos, Control.MousePosition.Y + 10);
			this.Location = mousePosition;
		}

		private void F_Object_Displays_Load(object sender, System.EventArgs e)
		{
			// The lines follow F_Object_Defaults: structure members, else the array indexes, else
			// the single value "0".
			attributeList = S_Search.StructureType(T_DATA_OBJ_DS, SUB_DS, is_T_Data_Object);
			// A structure type wins over objectCount. Without one, a count of 3 gives lines
			// "obj[0]:" to "obj[2]:" with attributes "0" to "2". A count of 0 or less gives no
			// lines at all.
			if (attributeList.Count >= 1)
			{
				foreach (string attribute in attributeList)
					labelText.Add(attribute + ":");
			}
			else if (obj_Count == 1)
			{
				attributeList.Add("0");
				labelText.Add(is_Object + ":");
			}
			else
			{
				for (int i = 0; i < obj_Count; ++i)
				{
					attributeList.Add(i.ToString());
					labelText.Add(is_Object + "[" + i.ToString() + "]:");
				}
			}

			// Existing display rows of the object fill the lines in table order; their indexes are
			// kept for the OK handler.
			for (int i = 0; i < SUB_DS.Tables["display"].Rows.Count; ++i)
			{
				// Pairing is by position, not by the row's attribute value. Rows beyond the number
				// of lines are neither shown nor changed.
				if(SUB_DS.Tables["display"].Rows[i].RowState != DataRowState.Deleted) //ignore deleted rows
					if (SUB_DS.Tables["display"].Rows[i]["object"].ToString().Trim() == is_Object)
						positionList.Add(i);
			}
			// The definitions of the defines are offered, each once; empty and deleted entries are
			// skipped.
			for (int i = 0; i < SUB_DS.Tables["defines"].Rows.Count; ++i)
			{
				if(SUB_DS.Tables["defines"].Rows[i].RowState != DataRowState.Deleted) //ignore deleted rows
					if (SUB_DS.Tables["defines"].Rows[i]["definition"].ToString().Trim() != string.Empty)
						if(!definitionList.Contains(SUB_DS.Tables["defines"].Rows[i]["definition"].ToString().Trim()))
							definitionList.Add(SUB_DS.Tables["defines"].Rows[i]["definition"].ToString().Trim());
			}

			// The widest label text, measured in bold 8.25 pt, sets the width of the label column,
			// plus a 20 pixel margin.
			System.Drawing.Graphics g = this.CreateGraphics();
			System.Drawing.Font Drawfont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			float Maximum = 0;
			foreach (string item in labelText)
			{
				System.Drawing.SizeF size = g.MeasureString(item, Drawfont);
				if(size.Width > Maximum) Maximum = size.Width;
			}
			Maximum += 20;

			// A heading over each input column.
			System.Drawing.Point point = new Point(20, 20);
			// The labels start at x 20 and are Maximum wide, so the brief column starts 5 pixels
			// after them. For Maximum 80 the columns start at 105, 310 and 415, with widths 200,
			// 100 and 200.
			int[] columnX = new int[] { (int)(Maximum + 25), (int)(Maximum + 230), (int)(Maximum + 335) };
			int[] columnWidth = new int[] { 200, 100, 200 };
			// Each name serves as column heading, control Name and the "display" column that is
			// read and written.
			string[] columnName = new string[] { "briefDescription", "displayFormat", "definition" };
			for (int c = 0; c < columnName.Length; ++c)
			{
				label = new System.Windows.Forms.Label();
				label.Location = new System.Drawing.Point(columnX[c], point.Y);
				label. Name = "label";
				label.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
				label. Size = new System.Drawing.Size(columnWidth[c], 20);
				label. Text = columnName[c];
				this.Controls.Add (this.label);
			}
			point.Y = point.Y + 20;

			for (int i = 0; i < attributeList.Count; ++i)
			{
				label = new System.Windows.Forms.Label();
				label.Location = point;
				label. Name = "label";
				label.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
				label. Size = new System.Drawing.Size((int)Maximum, 20);
				label. TabIndex = 0;
				label. Text = labelText[i].ToString();
				label. TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.Controls.Add (this.label);

				DataRow existing = null;
				if (i < positionList.Count)
					existing = SUB_DS.Tables["display"].Rows[(int)positionList[i]];

				Control[] inputs = new Control[3];
				for (int c = 0; c < 3; ++c)
				{
					// A ComboBox keeps its default DropDown style, so a definition not in the list
					// can still be typed or kept from the row.
					if (c == 2 && definitionList.Count != 0)
					{
						System.Windows.Forms.ComboBox comboBox = new System.Windows.Forms.ComboBox();
						foreach (string item in definitionList)
							comboBox.Items.Add(item);
						inputs[c] = comboBox;
					}
					else
						inputs[c] = new System.Windows.Forms.TextBox();
					inputs[c].Location = new System.Drawing.Point(columnX[c], point.Y);
					inputs[c].Name = columnName[c];
					inputs[c].Size = new System.Drawing.Size(columnWidth[c], 20);
					// Values of the paired row are shown trimmed; a new line starts empty.
					inputs[c].Text = (existing != null) ? existing[columnName[c]].ToString().Trim() : "";
					this.Controls.Add (inputs[c]);
				}
				briefInputs.Add(inputs[0]);
				formatInputs.Add(inputs[1]);
				definitionInputs.Add(inputs[2]);
				point.Y = point.Y + 20;
			}

			button = new System.Windows.Forms.Button();
			button.Location = new System.Drawing.Point(columnX[2] + 100, point.Y + 2);
			button. Name = "button";
			button. Size = new System.Drawing.Size(100, 23);
			button. TabIndex = 0;
			button.Text = "OK";
			this.Controls.Add (this.button);
			button.Click += new System.EventHandler(this.button_Click);
			// Height follows the number of lines; beyond 215 pixels AutoScroll takes over.
			this.ClientSize = new System.Drawing.Size (columnX[2] + 220, Math.Min(point.Y + 40, 255));
			return;
		}

		public void button_Click(object sender, System.EventArgs e)
		{
			// Existing rows are updated in place, the missing ones are appended with their
			// attribute, as F_Object_Defaults does.
			for (int i = 0; i < attributeList.Count; ++i)
			{
				string brief = ((Control)briefInputs[i]).Text.Trim();
				string format = ((Control)formatInputs[i]).Text.Trim();
				string definition = ((Control)definitionInputs[i]).Text.Trim();
				// Rows.Add with an array fills the columns by position, so the "display" table
				// must have object, attribute, briefDescription, displayFormat and definition as
				// its first five columns.
				if (i >= positionList.Count)
					SUB_DS.Tables["display"].Rows.Add( new object[] {is_Object, attributeList[i].ToString().Trim(), brief, format, definition });
				else
				{
					DataRow row = SUB_DS.Tables["display"].Rows[(int)positionList[i]];
					row["briefDescription"] = brief;
					row["displayFormat"] = format;
					row["definition"] = definition;
				}
			}

			this.Close();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "F_Object_Displays";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Load += new System.EventHandler(this.F_Object_Displays_Load);
		}
		#endregion
	}
}

/*
 * A dialog that edits the descriptor values of one object in the "descriptors" table of SUB_DS. On
 * load, it takes the descriptor names from S_Search.DescriptorType and reads the object's existing
 * values and row positions. It also collects define names and distinct definitions from the
 * "defines" table. Each descriptor gets a right-aligned label and an input box: names containing
 * "ptr" offer the definitions, the others offer the define names, and a plain text box is used
 * when that list is empty. OK pairs the inputs with the descriptors by order, updating the
 * object's existing rows in turn and adding rows past them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;


namespace EntryTool
{
	public class F_Object_Descriptors : System.Windows.Forms.Form
	{
		private C_DataSet  T_DATA_OBJ_DS;
		private C_DataSet  SUB_DS;
		private string     is_Object;
		private string     is_T_Data_Object;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Button button;

		private System.Data.DataRowView drv;

		private System.Collections.ArrayList attributeList = new System.Collections.ArrayList();
		private System.Collections.ArrayList attributeList2 = new System.Collections.ArrayList();
		/// <summary>
		/// These are the object's trimmed values and their row indices, kept in parallel. They are
		/// matched to descriptors by position, not by name.
		/// </summary>
		private System.Collections.ArrayList existingList  = new System.Collections.ArrayList(); 
		private System.Collections.ArrayList positionList  = new System.Collections.ArrayList();
		private System.Collections.ArrayList definesList  = new System.Collections.ArrayList();
		/// <summary>
		/// The distinct, non-empty definitions from "defines" are offered for pointer descriptors.
		/// </summary>
		private System.Collections.ArrayList tabnumList  = new System.Collections.ArrayList();
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// StartPosition is Manual, so the form opens at Xpos and 10 pixels below the mouse.
		/// </summary>
		public F_Object_Descriptors(ref System.Data.DataRowView is_row, 
													ref C_DataSet t_data_obj_ds, 
													ref C_DataSet sub_ds, int Xpos)
		{
			InitializeComponent();
			
			drv		= is_row;
			T_DATA_OBJ_DS = t_data_obj_ds;
			SUB_DS	= sub_ds;
			is_Object 	= is_row["object"].ToString().Trim();
			is_T_Data_Object 	= is_row["T_DATA_OBJECT"].ToString().Trim();
			this.Text = "Descriptor for Object: " + is_Object;
			System.Drawing.Point mousePosition = new System.Drawing.Point(Xpos, Control.MousePosition.Y + 10);
			this.Location = mousePosition;		
		}

		private void F_Object_Descriptors_Load(object sender, System.EventArgs e)
		{
			// button_Click later cuts each of these names at its first "(".
			attributeList = S_Search.DescriptorType(T_DATA_OBJ_DS, SUB_DS, is_T_Data_Object);
			
			for (int i = 0; i < SUB_DS.Tables["descriptors"].Rows.Count; ++i)
			{
				if(SUB_DS.Tables["descriptors"].Rows[i].RowState != DataRowState.Deleted) //ignore deleted rows
				if (SUB_DS.Tables["descriptors"].Rows[i]["object"].ToString().Trim()  == is_Object)
				{
					existingList.Add(SUB_DS.Tables["descriptors"].Rows[i]["value"].ToString().Trim());
					positionList.Add(i);
				}
			}
			// Non-empty define names are kept with duplicates, while definitions are kept only
			// once each.
			for (int i = 0; i < SUB_DS.Tables["defines"].Rows.Count; ++i)
			{
				if(SUB_DS.Tables["defines"].Rows[i].RowState != DataRowState.Deleted) //ignore deleted rows
					if (SUB_DS.Tables["defines"].Rows[i]["name"].ToString().Trim() != string.Empty)
						definesList.Add(SUB_DS.Tables["defines"].Rows[i]["name"].ToString().Trim());
				if(SUB_DS.Tables["defines"].Rows[i].RowState != DataRowState.Deleted) //ignore deleted rows
					if (SUB_DS.Tables["defines"].Rows[i]["definition"].ToString().Trim() != string.Empty)
						if(!tabnumList.Contains(SUB_DS.Tables["defines"].Rows[i]["definition"].ToString().Trim()))
						tabnumList.Add(SUB_DS.Tables["defines"].Rows[i]["definition"].ToString().Trim());
			}
			System.Drawing.Point point = new Point(20, 20);
			
			// The widest bold label text plus 20 sets the label column width, and the inputs start
			// 25 pixels past it. For example, a widest text of 130 gives labels 150 wide and
			// inputs at X 175.
			System.Drawing.Graphics g = this.CreateGraphics();
			System.Drawing.Font Drawfont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			float Maximum = 0;
			foreach (string item in attributeList)
			{
				System.Drawing.SizeF size = g.MeasureString(item, Drawfont);
				if(size.Width > Maximum) Maximum = size.Width;
				
			}
			g.Dispose();
			Drawfont.Dispose();
			Maximum += 20;
			System.Drawing.Point point2 = new Point((int)(Maximum + 25), point.Y);
			for (int i = 0; i < attributeList.Count; ++i)
			{

				label = new System.Windows.Forms.Label();
				label.Location = point;
				point.Y = point.Y +20;
				label. Name = "label";
				label.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
				label. Size = new System.Drawing.Size((int)Maximum, 20);
				label. TabIndex = 0;
				label. Text = attributeList[i].ToString()+":";
				label. TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.Controls.Add (this.label);

				// "ptr" anywhere in the name, matched case-sensitively, marks a pointer
				// descriptor.
				int index = attributeList[i].ToString().Trim().IndexOf("ptr");
				if (index == -1 )
				{
					if (definesList.Count == 0 )
					{
					textBox = new System.Windows.Forms.TextBox();
					textBox.Location = point2;
					point2.Y = point2.Y + 20;
					textBox. Name = "textBox";
					textBox. Size = new System.Drawing.Size(400, 20);
					textBox. TabIndex = 0;
					// The existing value with the same index as the descriptor is shown in it.
					if (i < existingList.Count)
						textBox.Text = existingList[i].ToString();
					else
						textBox.Text = "";
					this.Controls.Add (this.textBox);
					}
					else
					{
						// A ComboBox defaults to the DropDown style, so the user may also type a
						// value that is not in the list.
						comboBox = new System.Windows.Forms.ComboBox();
						comboBox.Location = point2;
						point2.Y = point2.Y + 20;
						comboBox. Name = "comboBox";
						
						comboBox. Size = new System.Drawing.Size(400, 20);
						comboBox. TabIndex = 0;
						foreach (string item in definesList)
						{
							comboBox.Items.Add(item);
						}

						if (i < existingList.Count)
							comboBox.Text = existingList[i].ToString();
						else
							comboBox.Text = "";
						this.Controls.Add (this.comboBox);
					}
				}
				else	// it is a pointer
				{
					if (tabnumList.Count == 0 )
					{
						textBox = new System.Windows.Forms.TextBox();
						textBox.Location = point2;
						point2.Y = point2.Y + 20;
						textBox. Name = "textBox";
						textBox. Size = new System.Drawing.Size(400, 20);
						textBox. TabIndex = 0;
						if (i < existingList.Count)
							textBox.Text = existingList[i].ToString();
						else
							textBox.Text = "";
						this.Controls.Add (this.textBox);
					}
					else
					{
						comboBox = new System.Windows.Forms.ComboBox();
						comboBox.Location = point2;
						point2.Y = point2.Y + 20;
						comboBox. Name = "comboBox";
						comboBox. Size = new System.Drawing.Size(400, 20);
						comboBox. TabIndex = 0;
						foreach (string item in tabnumList)
						{
							comboBox.Items.Add(item);
						}
						if (i < existingList.Count)
							comboBox.Text = existingList[i].ToString();
						else
							comboBox.Text = "";
						this.Controls.Add (this.comboBox);
					}
				}
			}
			
			
			button = new System.Windows.Forms.Button();
			// The 100-wide button is aligned with the right edge of the 400-wide inputs, 2 pixels
			// below the last row.
			button.Location = new System.Drawing.Point(point2.X+300, point2.Y +2);
			button. Name = "button";
			button. Size = new System.Drawing.Size(100, 23);
			button. TabIndex = 0;
			button.Text = "OK";
			this.Controls.Add (this.button);
			button.Click += new System.EventHandler(this.button_Click);
			this.ClientSize = new System.Drawing.Size (point2.X+30, point2.Y +40);
			// The MinimumSize width leaves room for the 400-pixel inputs, which the ClientSize
			// width alone does not.
			this.MinimumSize = new System.Drawing.Size (point2.X+440, point2.Y +40);
			return;
		}

		public void button_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList textlist = new System.Collections.ArrayList();

			// Controls keeps the order in which they were added, so the i-th input lines up with
			// attributeList[i].
			foreach (Control item in Controls)
			{
				if ((item.Name == "comboBox") || (item.Name == "textBox"))
					textlist.Add(item.Text);
				
			}
			for(int i=0; i< textlist.Count; ++i)
			{
				// The name is changed in place, for example "label(32)" becomes "label", and the
				// shortened name is stored in a new row.
				attributeList[i] = attributeList[i].ToString().Substring(0, attributeList[i].ToString().IndexOf("("));
				// delete the "()" if it is an characterstring
				// An attribute beyond the object's existing rows gets a new row.
				if (i >= positionList.Count)
					SUB_DS.Tables["descriptors"].Rows.Add( new object[] {is_Object, attributeList[i].ToString().Trim(), textlist[i].ToString().Trim() });
				else
					SUB_DS.Tables["descriptors"].Rows[(int)positionList[i]]["value"] = textlist[i].ToString().Trim();
			}

			// The form closes after every input has been written.
			this.Close();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "F_Object_Descriptors";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Load += new System.EventHandler(this.F_Object_Descriptors_Load);
		}
		#endregion
	}
}

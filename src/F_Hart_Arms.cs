/*
 * A dialog that edits the Basic, Standart, Advanced and Service access rights for one subsystem,
 * object and attribute in the "hart_arm" table of a shared C_DataSet. The constructor reads that
 * key from the given row and places the form near the mouse. On load, the dialog finds the
 * matching rows that are not deleted. It then builds a label and a four-choice drop-down for each
 * level, preselected from the first match. OK writes the two-letter codes back into that first
 * matching row, or adds a new row when none matched.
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
	public class F_Hart_Arms : System.Windows.Forms.Form
	{
		/// <summary>
		/// OK writes its result into the "hart_arm" table of the data set passed to the
		/// constructor.
		/// </summary>
		private C_DataSet HART_DS;

		private string     is_Subsystem;
		private string     is_Object;
		private string     is_Attribute;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Button button;

		private System.Data.DataRowView drv;

		private System.Collections.ArrayList attributeList = new System.Collections.ArrayList();
		/// <summary>
		/// These four lists get one trimmed code for each matching row, in table order, but only
		/// entry 0 is read.
		/// </summary>
		private System.Collections.ArrayList existingList_Bas  = new System.Collections.ArrayList(); 
		private System.Collections.ArrayList existingList_Std  = new System.Collections.ArrayList(); 
		private System.Collections.ArrayList existingList_Adv  = new System.Collections.ArrayList(); 
		private System.Collections.ArrayList existingList_Svc  = new System.Collections.ArrayList(); 
		/// <summary>
		/// This list holds the table row index of each match, parallel to the existingList_* lists;
		/// its first entry is the row that OK updates.
		/// </summary>
		private System.Collections.ArrayList positionList  = new System.Collections.ArrayList();
		private System.Collections.ArrayList definesList  = new System.Collections.ArrayList();
		
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The title names the attribute only when it is not empty. The form is placed at Xpos and
		/// 10 pixels below the mouse, which takes effect because StartPosition is Manual.
		/// </summary>
		public F_Hart_Arms(ref System.Data.DataRowView is_row, 
			C_DataSet _subHart, 
			int Xpos)
		{
			InitializeComponent();
			
			drv		= is_row;
			HART_DS = _subHart;
			is_Subsystem	= is_row["subsystem"].ToString().Trim();
			is_Object 		= is_row["object"].ToString().Trim();
			is_Attribute 	= is_row["attribute"].ToString().Trim();
			if(is_Attribute != string.Empty)
				this.Text = "Access Rights for Object: '" + is_Object + "', Attribute: '"+ is_Attribute+"' in Subsystem: '" + is_Subsystem +"'";
			else
				this.Text = "Access Rights for Object: '" + is_Object + "' in Subsystem: '" + is_Subsystem +"'";
			System.Drawing.Point mousePosition = new System.Drawing.Point(Xpos, Control.MousePosition.Y + 10);
			this.Location = mousePosition;		
		}

		private void F_Hart_Arms_Load(object sender, System.EventArgs e)
		{
			// The key is compared as trimmed text, so an empty attribute matches rows whose Target
			// Attribute Index is blank.
			for (int i = 0; i < HART_DS.Tables["hart_arm"].Rows.Count; ++i)
			{
				// Reading the columns of a deleted DataRow throws, so such rows are skipped. Their
				// indices still count, so positionList holds real Rows indices.
				if(HART_DS.Tables["hart_arm"].Rows[i].RowState != DataRowState.Deleted) //ignore deleted rows
					if ((HART_DS.Tables["hart_arm"].Rows[i]["Target Subsystem Name"].ToString().Trim() == is_Subsystem &&
						HART_DS.Tables["hart_arm"].Rows[i]["Target Object Name"].ToString().Trim() == is_Object)
						&&
						(HART_DS.Tables["hart_arm"].Rows[i]["Target Attribute Index"].ToString().Trim() == is_Attribute)
						)
					{
						existingList_Bas.Add(HART_DS.Tables["hart_arm"].Rows[i]["Bas"].ToString().Trim());
						existingList_Std.Add(HART_DS.Tables["hart_arm"].Rows[i]["Std"].ToString().Trim());
						existingList_Adv.Add(HART_DS.Tables["hart_arm"].Rows[i]["Adv"].ToString().Trim());
						existingList_Svc.Add(HART_DS.Tables["hart_arm"].Rows[i]["Svc"].ToString().Trim());
						positionList.Add(i);
					}
			}
			
			
			// Labels go on the row at Y 20 and drop-downs on the row 20 pixels below. Each column
			// is 120 pixels wide, so each label sits above its box.
			System.Drawing.Point    point  = new Point(20, 20);
			System.Drawing.Point    point2 = new Point(point.X + 105, point.Y);
			System.Drawing.Point    point3 = new Point(point.X, point.Y +20);
							
			ArrayList list = new ArrayList();
			
			list.Add("Basic");
			list.Add("Standart");
			list.Add("Advanced");
			list.Add("Service");
			
			// Each drop-down is named after its level string, and button_Click finds the boxes by
			// these exact names.
			foreach(string s in list)
			{
				label = new System.Windows.Forms.Label();
				label.Location = point;
				label.BorderStyle = BorderStyle.Fixed3D;
				point.X = point.X + 120;
				label. Name = "label";
				label.Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
				label. Size = new System.Drawing.Size(120, 20);
				label. TabIndex = 0;
				label. Text = s+":";
				label. TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.Controls.Add (this.label);

				comboBox = new System.Windows.Forms.ComboBox();
				comboBox.Location = point3;
				point3.X = point3.X + 120;
				// DropDownList keeps Text limited to one of the four items. A stored code other
				// than NA, RO, WO or RW sets no text, which leaves the box empty and makes OK
				// refuse it.
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				comboBox.Name = s;
				comboBox.Size = new System.Drawing.Size(120, 20);
				comboBox.TabIndex = 0;
				comboBox.Items.Add("NA (Not Access)");
				comboBox.Items.Add("RO (Read Only)");
				comboBox.Items.Add("WO (Write Only)");
				comboBox.Items.Add("RW (Read-Write)");

				switch (s)
				{
					case "Basic":
						// Only the first matching row's code is shown.
						if (existingList_Bas.Count != 0) 
						{
							switch (existingList_Bas[0].ToString())
							{
								case "NA":
									comboBox.Text = "NA (Not Access)";
									break;
								case "RO":
									comboBox.Text = "RO (Read Only)";
									break;
								case "WO":
									comboBox.Text = "WO (Write Only)";
									break;
								case "RW":
									comboBox.Text = "RW (Read-Write)";
									break;
							}
						}
						else
							comboBox.Text = "";
						break;
					case "Standart":

						if (existingList_Std.Count != 0) 
						{
							switch (existingList_Std[0].ToString())
							{
								case "NA":
									comboBox.Text = "NA (Not Access)";
									break;
								case "RO":
									comboBox.Text = "RO (Read Only)";
									break;
								case "WO":
									comboBox.Text = "WO (Write Only)";
									break;
								case "RW":
									comboBox.Text = "RW (Read-Write)";
									break;
							}
						}
						else
							comboBox.Text = "";
						break;

					case "Advanced":

						if (existingList_Adv.Count != 0) 
						{
							switch (existingList_Adv[0].ToString())
							{
								case "NA":
									comboBox.Text = "NA (Not Access)";
									break;
								case "RO":
									comboBox.Text = "RO (Read Only)";
									break;
								case "WO":
									comboBox.Text = "WO (Write Only)";
									break;
								case "RW":
									comboBox.Text = "RW (Read-Write)";
									break;
							}
						}
						else
							comboBox.Text = "";
						break;

					case "Service":

						if (existingList_Svc.Count != 0) 
						{
							switch (existingList_Svc[0].ToString())
							{
								case "NA":
									comboBox.Text = "NA (Not Access)";
									break;
								case "RO":
									comboBox.Text = "RO (Read Only)";
									break;
								case "WO":
									comboBox.Text = "WO (Write Only)";
									break;
								case "RW":
									comboBox.Text = "RW (Read-Write)";
									break;
							}
						}
						else
							comboBox.Text = "";
						break;

					default:
						break;
				}

				this.Controls.Add (this.comboBox);

			}
			button = new System.Windows.Forms.Button();
			// After four columns point3.X is 500, so the button sits at X 380, under the last
			// drop-down, and at Y 62.
			button.Location = new System.Drawing.Point(point3.X -120, point3.Y + 22);
			button. Name = "button";
			button. Size = new System.Drawing.Size(120, 23);
			button. TabIndex = 0;
			button.Text = "OK";
			this.Controls.Add (this.button);
			button.Click += new System.EventHandler(this.button_Click);
			// With point3 at (500, 40), the client area becomes 520 by 104.
			this.ClientSize = new System.Drawing.Size (point3.X+20, point3.Y +64);
			return;
		}

		/// <summary>
		/// The controls are scanned by name. Any empty level shows a warning and returns, so the
		/// table is not changed and the form stays open.
		/// </summary>
		public void button_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList listBas = new System.Collections.ArrayList();
			System.Collections.ArrayList listStd = new System.Collections.ArrayList();
			System.Collections.ArrayList listAdv = new System.Collections.ArrayList();
			System.Collections.ArrayList listSvc = new System.Collections.ArrayList();
			foreach (Control item in Controls)
			{
				if (item.Name == "Basic")
				{
					if (item.Text == string.Empty)
					{
						MessageBox.Show("Please enter all Access Rights!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					// For example, "RW (Read-Write)" becomes "RW".
					listBas.Add(item.Text.Remove(2, item.Text.Length-2)); // Delete the extended Text
				}
				else if (item.Name == "Standart")
				{
					if (item.Text == string.Empty)
					{
						MessageBox.Show("Please enter all Access Rights!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					listStd.Add(item.Text.Remove(2, item.Text.Length-2)); // Delete the extended Text
				}
				else if (item.Name == "Advanced")
				{
					if (item.Text == string.Empty)
					{
						MessageBox.Show("Please enter all Access Rights!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					listAdv.Add(item.Text.Remove(2, item.Text.Length-2)); // Delete the extended Text
				}
				else if (item.Name == "Service")
				{
					if (item.Text == string.Empty)
					{
						MessageBox.Show("Please enter all Access Rights!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					listSvc.Add(item.Text.Remove(2, item.Text.Length-2)); // Delete the extended Text
				}	
			}


			// A new row is filled by position in the order subsystem, object, attribute, Bas, Std,
			// Adv, Svc, so it depends on the table's column order. Otherwise only the first
			// matching row is updated, and any further matches keep their old values.
			if (positionList.Count == 0)
				HART_DS.Tables["hart_arm"].Rows.Add( new object[] {is_Subsystem, is_Object, is_Attribute, listBas[0].ToString().Trim(), listStd[0].ToString().Trim(), listAdv[0].ToString().Trim(), listSvc[0].ToString().Trim()});
			else
			{
				HART_DS.Tables["hart_arm"].Rows[(int)positionList[0]]["Bas"] = listBas[0].ToString().Trim();
				HART_DS.Tables["hart_arm"].Rows[(int)positionList[0]]["Std"] = listStd[0].ToString().Trim();
				HART_DS.Tables["hart_arm"].Rows[(int)positionList[0]]["Adv"] = listAdv[0].ToString().Trim();
				HART_DS.Tables["hart_arm"].Rows[(int)positionList[0]]["Svc"] = listSvc[0].ToString().Trim();
			}


			// The form closes only after the table has been written.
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

		/// <summary>
		/// The size and title set here are replaced later: the constructor sets the title, and the
		/// Load handler wired here sets the final client size.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 296);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "F_Hart_Arms";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "F_TableArm_C_V";
			this.Load += new System.EventHandler(this.F_Hart_Arms_Load);

		}
	}
}

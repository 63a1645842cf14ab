/*
 * Collects a subsystem name and a short name and checks them in the OK handler. A name is rejected
 * if it is empty after trimming or if a folder of that name already exists in the project folder.
 * Otherwise the handler builds a C_DataSet from the S_SubTemplates tables and publishes it in
 * SubSystem_DS. A name equal to HART, in any letter case, also gets the three HART tables. Cancel
 * closes with DialogResult.Cancel and leaves SubSystem_DS null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EntryTool
{
	/// <summary>
	/// Dialog that asks for the name and short name of a new subsystem and builds its empty
	/// tables; SubSystem_DS stays null unless OK created one.
	/// </summary>
	public class F_SubsystemCreate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelSubName;
		private System.Windows.Forms.Label labelShortSubName;
		private System.Windows.Forms.TextBox textBoxSubName;
		private System.Windows.Forms.TextBox textBoxShortSubName;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button Cancelbutton;
		private System.ComponentModel.Container components = null;
		private string ProjectPath;

		public C_DataSet SubSystem_DS = null;

		public F_SubsystemCreate(string projectPath)
		{
			InitializeComponent();
			ProjectPath = projectPath;
		}

		/// <summary>
		/// Each failed check shows an error and returns, leaving the dialog open with SubSystem_DS
		/// still null.
		/// </summary>
		private void OKbutton_Click(object sender, System.EventArgs e)
		{
			// Input of only spaces counts as empty because it is trimmed; the short name is not
			// checked and may be empty.
			string SubName = textBoxSubName.Text.Trim();
			if (SubName == string.Empty)
			{
				MessageBox.Show("Please enter a name for the new Subsystem!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// An existing folder is never overwritten, as with the Hart subsystem.
			if (Directory.Exists(ProjectPath + @"\" + SubName))
			{
				MessageBox.Show("The Subsystem '" + SubName + "' already exist in this Projectfolder!\n", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			C_DataSet SubSystem = new C_DataSet();
			SubSystem.SubSystemName = SubName;
			SubSystem.SubSystemPath = ProjectPath + @"\" + SubName;
			// The generator version of the project is read once and passed to every template;
			// subsystem_main receives it twice.
			string SubGenVersion = S_SubIO.SubGenVersion(ProjectPath);
			SubSystem.Tables.Add(S_SubTemplates.subsystem_main(ProjectPath, SubName, SubGenVersion, textBoxShortSubName.Text.Trim(), SubGenVersion));
			SubSystem.Tables.Add(S_SubTemplates.subsystem_objects(ProjectPath, SubName, SubGenVersion));
			SubSystem.Tables.Add(S_SubTemplates.subsystem_defaults(ProjectPath, SubName, SubGenVersion));
			SubSystem.Tables.Add(S_SubTemplates.subsystem_defines(ProjectPath, SubName, SubGenVersion));
			SubSystem.Tables.Add(S_SubTemplates.subsystem_display(ProjectPath, SubName, SubGenVersion));
			SubSystem.Tables.Add(S_SubTemplates.subsystem_descriptors(ProjectPath, SubName, SubGenVersion));
			SubSystem.Tables.Add(S_SubTemplates.subsystem_dataclasses(ProjectPath, SubName, SubGenVersion));
			SubSystem.Tables.Add(S_SubTemplates.subsystem_methods(ProjectPath, SubName, SubGenVersion));
			// The HART subsystem is recognized by its name and also shows the command tables.
			if (SubName.ToUpper() == "HART".ToUpper())
			{
				SubSystem.Tables.Add(S_SubTemplates.DT_Hart_cmd_def(ProjectPath));
				SubSystem.Tables.Add(S_SubTemplates.DT_Hart_cmd_name(ProjectPath));
				SubSystem.Tables.Add(S_SubTemplates.hart_arm(ProjectPath));
			}
			// SubSystem_DS is set only after all tables are added, so the caller sees either a
			// complete data set or null.
			SubSystem_DS = SubSystem;
			this.DialogResult = DialogResult.OK;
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
			this.labelSubName = new System.Windows.Forms.Label();
			this.labelShortSubName = new System.Windows.Forms.Label();
			this.textBoxSubName = new System.Windows.Forms.TextBox();
			this.textBoxShortSubName = new System.Windows.Forms.TextBox();
			this.OKbutton = new System.Windows.Forms.Button();
			this.Cancelbutton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelSubName
			// 
			this.labelSubName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSubName.Location = new System.Drawing.Point(8, 16);
			this.labelSubName.Name = "labelSubName";
			this.labelSubName.Size = new System.Drawing.Size(150, 18);
			this.labelSubName.TabIndex = 4;
			this.labelSubName.Text = "Subsystemname:";
			this.labelSubName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelShortSubName
			// 
			this.labelShortSubName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelShortSubName.Location = new System.Drawing.Point(8, 48);
			this.labelShortSubName.Name = "labelShortSubName";
			this.labelShortSubName.Size = new System.Drawing.Size(150, 18);
			this.labelShortSubName.TabIndex = 5;
			this.labelShortSubName.Text = "Short Subsystemname:";
			this.labelShortSubName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxSubName
			// 
			this.textBoxSubName.Location = new System.Drawing.Point(168, 16);
			this.textBoxSubName.Name = "textBoxSubName";
			this.textBoxSubName.Size = new System.Drawing.Size(200, 20);
			this.textBoxSubName.TabIndex = 0;
			this.textBoxSubName.Text = "";
			// 
			// textBoxShortSubName
			// 
			this.textBoxShortSubName.Location = new System.Drawing.Point(168, 48);
			this.textBoxShortSubName.Name = "textBoxShortSubName";
			this.textBoxShortSubName.Size = new System.Drawing.Size(200, 20);
			this.textBoxShortSubName.TabIndex = 1;
			this.textBoxShortSubName.Text = "";
			// 
			// OKbutton
			// 
			this.OKbutton.Location = new System.Drawing.Point(168, 88);
			this.OKbutton.Name = "OKbutton";
			this.OKbutton.Size = new System.Drawing.Size(96, 24);
			this.OKbutton.TabIndex = 2;
			this.OKbutton.Text = "OK";
			this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
			// 
			// Cancelbutton
			// 
			this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancelbutton.Location = new System.Drawing.Point(272, 88);
			this.Cancelbutton.Name = "Cancelbutton";
			this.Cancelbutton.Size = new System.Drawing.Size(96, 24);
			this.Cancelbutton.TabIndex = 3;
			this.Cancelbutton.Text = "Cancel";
			// 
			// F_SubsystemCreate
			// 
			this.AcceptButton = this.OKbutton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.Cancelbutton;
			this.ClientSize = new System.Drawing.Size(384, 124);
			this.Controls.Add(this.Cancelbutton);
			this.Controls.Add(this.OKbutton);
			this.Controls.Add(this.textBoxShortSubName);
			this.Controls.Add(this.textBoxSubName);
			this.Controls.Add(this.labelShortSubName);
			this.Controls.Add(this.labelSubName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "F_SubsystemCreate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "New Subsystem";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

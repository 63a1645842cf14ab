/*
 * Lists, in sorted order, the direct subfolders of the project folder that contain a Definition
 * folder. Open, Enter or a double-click reads the selected one into SubSystem_DS and closes the
 * dialog, with OK only if the read returned a data set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EntryTool
{
	/// <summary>
	/// Dialog that lists the project's folders holding a Definition folder and reads the chosen
	/// one as the project load does; SubSystem_DS stays null unless it was read.
	/// </summary>
	public class F_SubsystemOpen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelSubsystems;
		private System.Windows.Forms.ListBox listBoxSubsystems;
		private System.Windows.Forms.Button Openbutton;
		private System.Windows.Forms.Button Cancelbutton;
		private System.ComponentModel.Container components = null;
		private string ProjectPath;

		public C_DataSet SubSystem_DS = null;

		public F_SubsystemOpen(string projectPath)
		{
			InitializeComponent();
			ProjectPath = projectPath;
			// Only folder names are listed; the full path is rebuilt from ProjectPath when a
			// subsystem is opened.
			foreach (string folder in Directory.GetDirectories(projectPath))
			{
				if (Directory.Exists(folder + @"\Definition"))
					listBoxSubsystems.Items.Add(Path.GetFileName(folder));
			}
		}

		private void Openbutton_Click(object sender, System.EventArgs e)
		{
			// A double-click on an empty part of the list also reaches this check.
			if (listBoxSubsystems.SelectedItem == null)
			{
				MessageBox.Show("Please select a Subsystem!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			string SubName = listBoxSubsystems.SelectedItem.ToString();
			string message;
			// A person waits for the answer, so the readers show their errors themselves.
			if (SubName.ToUpper() == "HART".ToUpper())
				SubSystem_DS = S_SubIO.HART_ARM_Reader(ProjectPath, out message, true);
			else
				SubSystem_DS = S_SubIO.SubsystemReader(ProjectPath + @"\" + SubName, out message, true);
			// A null result from the reader closes the dialog with Cancel, so callers can rely on
			// DialogResult alone.
			this.DialogResult = (SubSystem_DS != null) ? DialogResult.OK : DialogResult.Cancel;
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
			this.labelSubsystems = new System.Windows.Forms.Label();
			this.listBoxSubsystems = new System.Windows.Forms.ListBox();
			this.Openbutton = new System.Windows.Forms.Button();
			this.Cancelbutton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelSubsystems
			// 
			this.labelSubsystems.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSubsystems.Location = new System.Drawing.Point(8, 8);
			this.labelSubsystems.Name = "labelSubsystems";
			this.labelSubsystems.Size = new System.Drawing.Size(264, 16);
			this.labelSubsystems.TabIndex = 3;
			this.labelSubsystems.Text = "Subsystems in the Projectfolder:";
			// 
			// listBoxSubsystems
			// 
			this.listBoxSubsystems.Location = new System.Drawing.Point(8, 32);
			this.listBoxSubsystems.Name = "listBoxSubsystems";
			this.listBoxSubsystems.Size = new System.Drawing.Size(264, 186);
			this.listBoxSubsystems.Sorted = true;
			this.listBoxSubsystems.TabIndex = 0;
			this.listBoxSubsystems.DoubleClick += new System.EventHandler(this.Openbutton_Click);
			// 
			// Openbutton
			// 
			this.Openbutton.Location = new System.Drawing.Point(72, 228);
			this.Openbutton.Name = "Openbutton";
			this.Openbutton.Size = new System.Drawing.Size(96, 24);
			this.Openbutton.TabIndex = 1;
			this.Openbutton.Text = "Open";
			this.Openbutton.Click += new System.EventHandler(this.Openbutton_Click);
			// 
			// Cancelbutton
			// 
			this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancelbutton.Location = new System.Drawing.Point(176, 228);
			this.Cancelbutton.Name = "Cancelbutton";
			this.Cancelbutton.Size = new System.Drawing.Size(96, 24);
			this.Cancelbutton.TabIndex = 2;
			this.Cancelbutton.Text = "Cancel";
			// 
			// F_SubsystemOpen
			// 
			this.AcceptButton = this.Openbutton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.Cancelbutton;
			this.ClientSize = new System.Drawing.Size(280, 262);
			this.Controls.Add(this.Cancelbutton);
			this.Controls.Add(this.Openbutton);
			this.Controls.Add(this.listBoxSubsystems);
			this.Controls.Add(this.labelSubsystems);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "F_SubsystemOpen";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Open Subsystem";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

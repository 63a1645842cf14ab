/*
 * Builds the main window of a Windows Forms tool that works on one project folder at a time. That
 * project is held in a single C_ProjectET object, which is shared by reference with the two side
 * panels. The menu handlers check a chosen folder and pass its name and path to SetProjectData.
 * The form then reacts to the ProjectStatusChanged and HartStatusChanged events from that object
 * by enabling or disabling menu items. At startup a recent-projects XML file in the working
 * directory adds numbered File menu entries after the fixed items, and an entry whose folder has
 * gone is removed from that file.
 */
#region Namespaces
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
#endregion

namespace EntryTool
{
	public class F_EntryMain : System.Windows.Forms.Form
	{
		#region Vars
		/// <summary>
		/// A relative file name, so the recent-projects list is read and written in the process's
		/// current directory; its root element is Projects, with one child per remembered project.
		/// </summary>
		const string openedProject = "oP.xml";
		/// <summary>
		/// The single project model; both panels receive it by ref in the constructor, so the form
		/// and panels all act on the same object.
		/// </summary>
		C_ProjectET project_ET;
		F_SubTableView projectSUB_C_V;
		F_ProjectControl project_Control;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileOpenProject;
		private System.Windows.Forms.MenuItem mnuFileSaveProject;
		private System.Windows.Forms.MenuItem mnuFileCloseProject;
		private System.Windows.Forms.MenuItem mnuFileSeperator;
		private System.Windows.Forms.MenuItem mnuFileExitEntryTool;
		private System.Windows.Forms.MenuItem mnuFileSeperator2;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Panel panelSUBView;
		private System.Windows.Forms.MenuItem mnuProject;
		private System.Windows.Forms.MenuItem mnuProjectHartArm;
		private System.Windows.Forms.Panel panelProjectInfoView;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Construktor
		public F_EntryMain()
		{
			// -----------------------
			// Form initialise
			// -----------------------
			InitializeComponent();
			// -----------------------
			// Instantiations
			// -----------------------
			project_ET = new C_ProjectET();
			// The panels are created only after project_ET is assigned because they take it by
			// reference; creating them first would hand them a null reference.
			project_Control = new F_ProjectControl(ref project_ET);
			projectSUB_C_V = new F_SubTableView(ref project_ET);
			// -----------------------
			// Control add control
			// -----------------------
			this.panelSUBView.Controls.Add(projectSUB_C_V.Panel);
			this.panelProjectInfoView.Controls.Add(project_Control.Panel);
			// -----------------------
			// Init Menu
			// -----------------------
			this.mnuFileCloseProject.Enabled = false;
			this.mnuFileSaveProject.Enabled = false;
			if(File.Exists(openedProject))
			{
				// Clears read-only and other attributes so OpendProject_Click can later overwrite
				// the file.
				File.SetAttributes(openedProject,FileAttributes.Normal);
				// Recent entries land after Exit and the second separator, so that separator is
				// shown to divide them from the fixed items.
				SearchProjects();
				this.mnuFileSeperator2.Visible = true;
			}
			else
			{
				// Without the file there are no recent entries, so the trailing separator would
				// sit alone and is hidden.
				this.mnuFileSeperator2.Visible = false;
			}
			// -----------------------
			// Adding Handler
			// -----------------------
			this.Closing += new CancelEventHandler(F_EntryMain_Closing);
			// Handlers are attached last, after the menu and panels are set up, so a status change
			// raised earlier in construction would not reach these methods.
			project_ET.HartStatusChanged += new System.EventHandler(project_ET_HartStatusChanged);
			project_ET.ProjectStatusChanged += new System.EventHandler(project_ET_ProjectStatusChanged);
		}
		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelSUBView = new System.Windows.Forms.Panel();
			this.mnuMain = new System.Windows.Forms.MainMenu(this.components);
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileOpenProject = new System.Windows.Forms.MenuItem();
			this.mnuFileSaveProject = new System.Windows.Forms.MenuItem();
			this.mnuFileCloseProject = new System.Windows.Forms.MenuItem();
			this.mnuFileSeperator = new System.Windows.Forms.MenuItem();
			this.mnuFileExitEntryTool = new System.Windows.Forms.MenuItem();
			this.mnuFileSeperator2 = new System.Windows.Forms.MenuItem();
			this.mnuProject = new System.Windows.Forms.MenuItem();
			this.mnuProjectHartArm = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.panelProjectInfoView = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelSUBView
			// 
			this.panelSUBView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelSUBView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSUBView.Location = new System.Drawing.Point(152, 0);
			this.panelSUBView.Name = "panelSUBView";
			this.panelSUBView.Size = new System.Drawing.Size(840, 373);
			this.panelSUBView.TabIndex = 4;
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuFile,
																					 this.mnuProject});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuFileOpenProject,
																					this.mnuFileSaveProject,
																					this.mnuFileCloseProject,
																					this.mnuFileSeperator,
																					this.mnuFileExitEntryTool,
																					this.mnuFileSeperator2});
			this.mnuFile.Text = "File";
			// 
			// mnuFileOpenProject
			// 
			this.mnuFileOpenProject.Index = 0;
			this.mnuFileOpenProject.Text = "Open Project...";
			this.mnuFileOpenProject.Click += new System.EventHandler(this.mnuFileOpenProject_Click);
			// 
			// mnuFileSaveProject
			// 
			this.mnuFileSaveProject.Index = 1;
			this.mnuFileSaveProject.Text = "Save Project";
			this.mnuFileSaveProject.Click += new System.EventHandler(this.mnuFileSaveProject_Click);
			// 
			// mnuFileCloseProject
			// 
			this.mnuFileCloseProject.Index = 2;
			this.mnuFileCloseProject.Text = "Close Project";
			this.mnuFileCloseProject.Click += new System.EventHandler(this.mnuFileCloseProject_Click);
			// 
			// mnuFileSeperator
			// 
			this.mnuFileSeperator.Index = 3;
			this.mnuFileSeperator.Text = "-";
			// 
			// mnuFileExitEntryTool
			// 
			this.mnuFileExitEntryTool.Index = 4;
			this.mnuFileExitEntryTool.Text = "Exit EntryTool";
			this.mnuFileExitEntryTool.Click += new System.EventHandler(this.mnuFileExitEntryTool_Click);
			// 
			// mnuFileSeperator2
			// 
			this.mnuFileSeperator2.Index = 5;
			this.mnuFileSeperator2.Text = "-";
			// 
			// mnuProject
			// 
			this.mnuProject.Index = 1;
			this.mnuProject.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuProjectHartArm});
			this.mnuProject.Text = "Project";
			this.mnuProject.Visible = false;
			// 
			// mnuProjectHartArm
			// 
			this.mnuProjectHartArm.Enabled = false;
			this.mnuProjectHartArm.Index = 0;
			this.mnuProjectHartArm.Text = "Create Hart+Arm";
			this.mnuProjectHartArm.Click += new System.EventHandler(this.mnuProjectHartArm_Click);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(8, 8);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panelProjectInfoView
			// 
			this.panelProjectInfoView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelProjectInfoView.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelProjectInfoView.Location = new System.Drawing.Point(0, 0);
			this.panelProjectInfoView.Name = "panelProjectInfoView";
			this.panelProjectInfoView.Size = new System.Drawing.Size(152, 373);
			this.panelProjectInfoView.TabIndex = 5;
			// 
			// F_EntryMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(992, 373);
			this.Controls.Add(this.panelSUBView);
			this.Controls.Add(this.panelProjectInfoView);
			this.Menu = this.mnuMain;
			this.MinimumSize = new System.Drawing.Size(820, 400);
			this.Name = "F_EntryMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Entry Tool v1.1.3";
			this.Load += new System.EventHandler(this.F_EntryMain_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Main
		/// <summary>
		/// Windows Forms needs a single-threaded apartment for the UI thread and for shell dialogs
		/// such as the FolderBrowserDialog used below.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new F_EntryMain());
		}
		#endregion

		#region Event Handler
		/// <summary>
		/// Switches the menu between two states. With a project open, Save, Close and Create
		/// Hart+Arm are enabled and Open is disabled. With no project open, the reverse applies.
		/// Create Hart+Arm can be turned off again by project_ET_HartStatusChanged.
		/// </summary>
		private void project_ET_ProjectStatusChanged (object objSender, EventArgs e)
		{
			if (project_ET.ProjectStatus == true)
			{
				mnuFileCloseProject.Enabled = true;
				mnuFileSaveProject.Enabled = true;
				mnuFileOpenProject.Enabled = false;
				mnuProjectHartArm.Enabled = true;
				this.mnuFileSeperator2.Visible = true;
				// Recent-project entries are disabled while a project is open so another cannot be
				// loaded over it.
				foreach(MenuItem subMenu in mnuFile.MenuItems)
				{
					if (subMenu.Index > 5)
						subMenu.Enabled = false;
				}
			}
			else
			{
				foreach(MenuItem subMenu in mnuFile.MenuItems)
				{
					// Items with Index above 5 are the recent-project entries added by
					// SearchProjects; they are re-enabled here after being disabled when a
					// project was opened.
					if (subMenu.Index > 5)
						subMenu.Enabled = true;
				}
				mnuFileCloseProject.Enabled = false;
				mnuFileSaveProject.Enabled = false;
				mnuFileOpenProject.Enabled = true;
				mnuProjectHartArm.Enabled = false;
			}
		}

		/// <summary>
		/// Once mnuProjectHartArm_Click sets HartStatus to true, this handler disables the item, so
		/// the subsystem is not offered for creation a second time.
		/// </summary>
		private void project_ET_HartStatusChanged (object objSender, EventArgs e)
		{
			if (project_ET.HartStatus == true)
			{
				mnuProjectHartArm.Enabled = false;
			}
			else
			{
				mnuProjectHartArm.Enabled = true;
			}
		}

		/// <summary>
		/// Confirms in two steps. Cancel on the exit prompt keeps the form open. After OK, unsaved
		/// changes bring up Yes/No/Cancel: Yes saves then closes the project, No closes without
		/// saving, and Cancel keeps the form open. With no changes the form closes without calling
		/// CloseProject.
		/// </summary>
		private void F_EntryMain_Closing(object sender, CancelEventArgs e)
		{
			this.panelProjectInfoView.Focus();
			this.panelProjectInfoView.Focus();
			DialogResult Result_Exit = MessageBox.Show("Are you sure that you want exit the Entry Tool?",Application.ProductName,MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
			if(Result_Exit == DialogResult.OK)
			{
				if(project_ET.HasProjectChanges() == true)
				{
					Result_Exit = MessageBox.Show("Do you want to save the changes to project: "+project_ET.ProjectName+"\nBefore this project will be closed?",Application.ProductName,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Exclamation);
					if(Result_Exit == DialogResult.Yes)
					{
						project_ET.SaveProject(true);
						project_ET.CloseProject();
					}
					else if(Result_Exit == DialogResult.No)
					{
						project_ET.CloseProject();
					}
					else
						e.Cancel = true;
				}
			}
			else
				e.Cancel = true;
		}

		/// <summary>
		/// Accepts a folder only if it has the five required subfolders and the three generator
		/// executables. Every missing item is gathered into one error message rather than stopping
		/// at the first.
		/// </summary>
		private void mnuFileOpenProject_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog FBD = new FolderBrowserDialog())
			{
				FBD.ShowNewFolderButton = false;
				FBD.Description = "Choose the path to your Project\n(The Projectfolder should contains all Framework specific data):";
				if (FBD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					string Missing = string.Empty;
					DirectoryInfo DirInfo = new DirectoryInfo(FBD.SelectedPath);
					DirectoryInfo[] DirFolder = DirInfo.GetDirectories("*");
					string[] FolderList = {"generators", "T_DATA_OBJ", "T_Unit", "System", "Common"};
					bool Result = false;

					foreach (string Folder in FolderList)
					{
						foreach(DirectoryInfo Info in DirFolder)
						{
							// Names are compared lower-cased and trimmed, so a folder named COMMON
							// satisfies Common.
							if (Info.Name.Trim().ToLower() == Folder.Trim().ToLower())
							{
								Result = true;
								break;
							}
						}
						// Result is reset after each match so the next name in FolderList starts
						// out unmatched.
						if (Result == false)
							Missing = Missing + "Missing Folder: --> "+ Folder + "\n";
						else
							Result = false;
					}
					// Paths are joined with a backslash, so for C:\Proj the first check is
					// C:\Proj\generators\subgen.exe.
					string[] Generators = {FBD.SelectedPath + @"\generators\subgen.exe",
											  FBD.SelectedPath + @"\generators\hartgen.exe",
									  FBD.SelectedPath + @"\generators\arm_gen.exe"};
					foreach (string Generator in Generators)
					{
						if (!File.Exists(Generator))
							Missing = Missing + "Missing Generator: --> "+ Generator + "\n";
					}
					if (Missing == string.Empty)
					{
						// Example: for C:\Work\Alpha, LastIndexOfAny returns 7, ++Search makes it
						// 8, and Remove(0,8) leaves Alpha as the project name. With no separator,
						// -1 becomes 0 and the whole path is kept.
						int Search = FBD.SelectedPath.LastIndexOfAny(new char[] {'\\', '/'});
						string Projectname = FBD.SelectedPath.Remove(0,++Search);
						project_ET.SetProjectData(Projectname, FBD.SelectedPath);
					}
					else
					{
						MessageBox.Show("Selected Projectpath could not be correct! \n\n" + Missing, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Saves without any prompt, using the same SaveProject(true) call as the close and exit
		/// paths.
		/// </summary>
		private void mnuFileSaveProject_Click(object sender, System.EventArgs e)
		{
			this.panelProjectInfoView.Focus();
			this.panelProjectInfoView.Focus();
			project_ET.SaveProject(true);
		}

		/// <summary>
		/// Unsaved changes bring up a Yes/No/Cancel prompt; otherwise an OK/Cancel confirmation is
		/// shown. Each accepting branch shows panelSUBView before CloseProject, and Cancel leaves
		/// the project open.
		/// </summary>
		private void mnuFileCloseProject_Click(object sender, System.EventArgs e)
		{
			this.panelProjectInfoView.Focus();
			this.panelProjectInfoView.Focus();
			DialogResult Result_Exit;
			if(project_ET.HasProjectChanges() == true)
			{
				Result_Exit = MessageBox.Show("Do you want to save the changes to project: "+project_ET.ProjectName+"\nBefore this project will be closed?",Application.ProductName,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Exclamation);
				if(Result_Exit == DialogResult.Yes)
				{
					project_ET.SaveProject(true);
					this.panelSUBView.Show();
					project_ET.CloseProject();
				}
				else if(Result_Exit == DialogResult.No)
				{
					this.panelSUBView.Show();
					project_ET.CloseProject();
				}
			}
			else
			{
				Result_Exit = MessageBox.Show("Are you sure that you want to closed project: "+project_ET.ProjectName+"\n",Application.ProductName,MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
				if(Result_Exit == DialogResult.OK)
				{
					this.panelSUBView.Show();
					project_ET.CloseProject();
				}
			}
		}

		private void mnuFileExitEntryTool_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Reads the name and path from the ProjectName and ProjectPath attributes of the root
		/// Projects element, not from its children.
		/// </summary>
		private void mnuFileLastOpendProject_Click(object sender, System.EventArgs e)
		{
			if (File.Exists(openedProject) == true)
			{
				XmlDocument docLastProject = new XmlDocument();
				// With XmlResolver set to null, Load does not fetch external DTDs or entities
				// referenced by the file.
				docLastProject.XmlResolver = null;
				docLastProject.Load(openedProject);
				XmlNode SearchtNode = docLastProject.SelectSingleNode("Projects");
				string ProjectName = SearchtNode.Attributes["ProjectName"].Value;
				string ProjectPath = SearchtNode.Attributes["ProjectPath"].Value;
				if (Directory.Exists(ProjectPath) == false)
				{
					MessageBox.Show("Could not open the last Project.\nMaybe the ProjectPath is not right!",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				else
					project_ET.SetProjectData(ProjectName,ProjectPath);
				
			}
			else
			{
				MessageBox.Show("Could not open the last Project.\nSome needed informations could not be right!",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Numbers the children of Projects from 1 in document order and sets each menu item's text
		/// to "&lt;n&gt; -&gt; &lt;Path&gt;". OpendProject_Click later parses that text back into a
		/// path, so the format must stay in step.
		/// </summary>
		private void SearchProjects()
		{
			XmlDocument docLastProject = new XmlDocument();
			docLastProject.XmlResolver = null;
			docLastProject.Load(openedProject);
			XmlNode SearchtNode = docLastProject.SelectSingleNode("Projects");
			int number = 1;
			foreach(XmlNode Project in SearchtNode)
			{
				MenuItem Item = new MenuItem();
				string PathtoProject = Project.Attributes["Path"].Value;
				Item.Text = number.ToString() + " -> " + PathtoProject;
				number++;
				mnuFile.MenuItems.Add(Item);
				Item.Click += new EventHandler(OpendProject_Click);
			}
		}

		/// <summary>
		/// Finds the Project child whose Path equals the parsed menu text. If that folder exists,
		/// the project is loaded under its Name attribute. If the folder is gone, the node is
		/// removed, the whole file is rewritten and the menu item is hidden, so it is not offered
		/// again in this session.
		/// </summary>
		private void OpendProject_Click ( object sender, EventArgs e )
		{
			MenuItem Item = (MenuItem) sender;
			XmlDocument docLastProject = new XmlDocument();
			docLastProject.XmlResolver = null;
			docLastProject.Load(openedProject);
			XmlNode SearchNode = docLastProject.SelectSingleNode("Projects");
			// Menu text is "<n> -> <path>"; the path is what follows " -> ", so "2 -> C:\Proj\A"
			// yields "C:\Proj\A" and "1 -> /home/a/Proj" yields "/home/a/Proj", which must equal a
			// Project node's Path attribute exactly.
			string FilePath = Item.Text.Substring(Item.Text.IndexOf(" -> ") + " -> ".Length);
			XmlNode Project = null;
			foreach(XmlNode Candidate in SearchNode.ChildNodes)
			{
				if (Candidate.Name == "Project" && Candidate.Attributes["Path"] != null && Candidate.Attributes["Path"].Value == FilePath)
				{
					Project = Candidate;
					break;
				}
			}
			string Name = Project.Attributes["Name"].Value;
			if (Directory.Exists(FilePath) == false)
			{
				MessageBox.Show("Could not open this Project.\nMaybe the Projectpath is not right!",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Error);
				SearchNode.RemoveChild(Project);
				// A null encoding makes XmlTextWriter write UTF-8, replacing the existing file's
				// contents.
				XmlTextWriter writer = new XmlTextWriter(openedProject,null);
				writer.Formatting = Formatting.Indented;
				docLastProject.WriteContentTo(writer);
				writer.Flush();
				writer.Close();
				Item.Visible = false;
			}
			else
			{	
				project_ET.SetProjectData(Name,FilePath);
			}
		}
		
		#endregion
		
		#region Project
		/// <summary>
		/// Refuses if a Hart folder already exists under the project. Otherwise it builds an
		/// in-memory C_DataSet of eleven tables from S_SubTemplates, using the subgen version for
		/// the subsystem tables, and passes it to project_ET with SUB_STATE.ADD.
		/// </summary>
		private void mnuProjectHartArm_Click(object sender, System.EventArgs e)
		{
			string ProjectPath = project_ET.ProjectPath;
			C_DataSet HartSystem = new C_DataSet();
			HartSystem.SubSystemName = "Hart";
			HartSystem.SubSystemPath = ProjectPath + @"\Hart";
			if (Directory.Exists(ProjectPath + @"\Hart"))
			{
				MessageBox.Show("The Hart Subsystem already exist in this Projectfolder!\n",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				string SubGenVersion = S_SubIO.SubGenVersion(ProjectPath);
				string HartGenVersion = S_SubIO.HartGenVersion(ProjectPath);
				HartSystem.Tables.Add(S_SubTemplates.subsystem_main(ProjectPath,"Hart",SubGenVersion,"Hart",SubGenVersion));
				HartSystem.Tables.Add(S_SubTemplates.subsystem_objects(ProjectPath,"Hart",SubGenVersion));
				HartSystem.Tables.Add(S_SubTemplates.subsystem_defaults(ProjectPath,"Hart",SubGenVersion));
				HartSystem.Tables.Add(S_SubTemplates.subsystem_defines(ProjectPath,"Hart",SubGenVersion));
				HartSystem.Tables.Add(S_SubTemplates.subsystem_display(ProjectPath,"Hart",SubGenVersion));
				HartSystem.Tables.Add(S_SubTemplates.subsystem_descriptors(ProjectPath,"Hart",SubGenVersion));
				HartSystem.Tables.Add(S_SubTemplates.subsystem_dataclasses(ProjectPath,"Hart",SubGenVersion));
				HartSystem.Tables.Add(S_SubTemplates.subsystem_methods(ProjectPath,"Hart",SubGenVersion));
				HartSystem.Tables.Add(S_SubTemplates.DT_Hart_cmd_def(ProjectPath));
				HartSystem.Tables.Add(S_SubTemplates.DT_Hart_cmd_name(ProjectPath));
				HartSystem.Tables.Add(S_SubTemplates.hart_arm(ProjectPath));
				project_ET.SubControl(HartSystem,SUB_STATE.ADD);
				// HartStatus is set only after SubControl has received the data set, which through
				// project_ET_HartStatusChanged disables Create Hart+Arm.
				project_ET.HartStatus = true;
			}
		}
		#endregion

		private void F_EntryMain_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}

/*
 * Shows the open project as a tree: one root node named after the project, with one child node per
 * subsystem. Toolbar buttons and a context menu send new, open, delete, save and code-generation
 * requests to the shared C_ProjectET. Child nodes are added or removed only in the SubEvent
 * handler; closing the project clears the whole tree. ProjectStatusChanged opens and closes the
 * view: when the project becomes active, the buttons are enabled, the root is built and handlers
 * are attached, and when it becomes inactive they are detached and the tree is emptied. Selecting
 * a child node makes that subsystem current through SubControl with CHANGE_CURRENT.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace EntryTool
{
    public class F_ProjectControl : Form
	{
		#region Member Variable
		/// <summary>
		/// Project every user action is routed through; it is also the source of the status and
		/// subsystem events that rebuild the tree.
		/// </summary>
		private C_ProjectET project_ET;
		#endregion

		#region Constructors
		/// <summary>
		/// Buttons start disabled, and only project_ET_ProjectStatusChanged enables them again.
		/// </summary>
		public F_ProjectControl ( ref C_ProjectET projET )
		{
			InitializeComponent();
            project_ET = projET;
			foreach ( ToolBarButton btnTemp in  toolBarProjectControl.Buttons )
				btnTemp.Enabled = false;
			project_ET.ProjectStatusChanged += new EventHandler( project_ET_ProjectStatusChanged );
		}
		#endregion


		#region InitializeComponent
		private System.Windows.Forms.Panel panelProjectViewInfo;
		private System.Windows.Forms.ImageList iconList;
		private System.Windows.Forms.ToolBar toolBarProjectControl;
		private System.Windows.Forms.ToolBarButton toolBarProjNewSub;
		private System.Windows.Forms.ToolBarButton toolBarProjOpenSub;
		private System.Windows.Forms.ToolBarButton toolBarProjDeleteSub;
		private System.Windows.Forms.ToolBarButton toolBarProjSeperator;
		private System.Windows.Forms.ToolBarButton toolBarProjSaveProject;
		private System.Windows.Forms.TreeView treeViewProjectInfo;
		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.Panel Panel
		{
			get
			{
				return this.panelProjectViewInfo;
			}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(F_ProjectControl));
			this.panelProjectViewInfo = new System.Windows.Forms.Panel();
			this.treeViewProjectInfo = new System.Windows.Forms.TreeView();
			this.contextMenuControl = new System.Windows.Forms.ContextMenu();
			this.mnuItemNewSub = new System.Windows.Forms.MenuItem();
			this.munItemOpenSub = new System.Windows.Forms.MenuItem();
			this.mnuItemSaveProject = new System.Windows.Forms.MenuItem();
			this.mnuItemDelSub = new System.Windows.Forms.MenuItem();
			this.mnuItemGenSub = new System.Windows.Forms.MenuItem();
			this.munItemExeSubGen = new System.Windows.Forms.MenuItem();
			this.munItemExeHartGen = new System.Windows.Forms.MenuItem();
			this.munItemExeArmGen = new System.Windows.Forms.MenuItem();
			this.iconList = new System.Windows.Forms.ImageList(this.components);
			this.toolBarProjectControl = new System.Windows.Forms.ToolBar();
			this.toolBarProjNewSub = new System.Windows.Forms.ToolBarButton();
			this.toolBarProjOpenSub = new System.Windows.Forms.ToolBarButton();
			this.toolBarProjDeleteSub = new System.Windows.Forms.ToolBarButton();
			this.toolBarProjSeperator = new System.Windows.Forms.ToolBarButton();
			this.toolBarProjSaveProject = new System.Windows.Forms.ToolBarButton();
			this.panelProjectViewInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelProjectViewInfo
			// 
			this.panelProjectViewInfo.Controls.Add(this.treeViewProjectInfo);
			this.panelProjectViewInfo.Controls.Add(this.toolBarProjectControl);
			this.panelProjectViewInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelProjectViewInfo.Location = new System.Drawing.Point(0, 0);
			this.panelProjectViewInfo.Name = "panelProjectViewInfo";
			this.panelProjectViewInfo.Size = new System.Drawing.Size(192, 336);
			this.panelProjectViewInfo.TabIndex = 0;
			// 
			// treeViewProjectInfo
			// 
			this.treeViewProjectInfo.ContextMenu = this.contextMenuControl;
			this.treeViewProjectInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewProjectInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.treeViewProjectInfo.ImageIndex = 5;
			this.treeViewProjectInfo.ImageList = this.iconList;
			this.treeViewProjectInfo.ItemHeight = 30;
			this.treeViewProjectInfo.Location = new System.Drawing.Point(0, 28);
			this.treeViewProjectInfo.Name = "treeViewProjectInfo";
			this.treeViewProjectInfo.SelectedImageIndex = 4;
			this.treeViewProjectInfo.Size = new System.Drawing.Size(192, 308);
			this.treeViewProjectInfo.TabIndex = 2;
			// 
			// contextMenuControl
			// 
			this.contextMenuControl.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.mnuItemNewSub,
																								this.munItemOpenSub,
																								this.mnuItemSaveProject,
																								this.mnuItemDelSub,
																								this.mnuItemGenSub});
			// 
			// mnuItemNewSub
			// 
			this.mnuItemNewSub.Index = 0;
			this.mnuItemNewSub.Text = "New Subsystem";
			this.mnuItemNewSub.Click += new System.EventHandler(this.mnuItemNewSub_Click);
			// 
			// munItemOpenSub
			// 
			this.munItemOpenSub.Index = 1;
			this.munItemOpenSub.Text = "Open Subsystem";
			this.munItemOpenSub.Click += new System.EventHandler(this.munItemOpenSub_Click);
			// 
			// mnuItemSaveProject
			// 
			this.mnuItemSaveProject.Index = 2;
			this.mnuItemSaveProject.Text = "Save Project";
			this.mnuItemSaveProject.Click += new System.EventHandler(this.mnuItemSaveProject_Click);
			// 
			// mnuItemDelSub
			// 
			this.mnuItemDelSub.Index = 3;
			this.mnuItemDelSub.Text = "Delete Subsystem";
			this.mnuItemDelSub.Click += new System.EventHandler(this.mnuItemDelSub_Click);
			// 
			// mnuItemGenSub
			// 
			this.mnuItemGenSub.Index = 4;
			this.mnuItemGenSub.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.munItemExeSubGen,
																						  this.munItemExeHartGen,
																						  this.munItemExeArmGen});
			this.mnuItemGenSub.Text = "Generating";
			// 
			// munItemExeSubGen
			// 
			this.munItemExeSubGen.Index = 0;
			this.munItemExeSubGen.Text = "SubGen";
			this.munItemExeSubGen.Click += new System.EventHandler(this.munItemExeSubGen_Click);
			// 
			// munItemExeHartGen
			// 
			this.munItemExeHartGen.Index = 1;
			this.munItemExeHartGen.Text = "HartGen";
			this.munItemExeHartGen.Click += new System.EventHandler(this.munItemExeHartGen_Click);
			// 
			// munItemExeArmGen
			// 
			this.munItemExeArmGen.Index = 2;
			this.munItemExeArmGen.Text = "ArmGen";
			this.munItemExeArmGen.Click += new System.EventHandler(this.munItemExeArmGen_Click);
			// 
			// iconList
			// 
			this.iconList.ImageSize = new System.Drawing.Size(16, 16);
			this.iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconList.ImageStream")));
			this.iconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolBarProjectControl
			// 
			this.toolBarProjectControl.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarProjectControl.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																									  this.toolBarProjNewSub,
																									  this.toolBarProjOpenSub,
																									  this.toolBarProjDeleteSub,
																									  this.toolBarProjSeperator,
																									  this.toolBarProjSaveProject});
			this.toolBarProjectControl.DropDownArrows = true;
			this.toolBarProjectControl.ImageList = this.iconList;
			this.toolBarProjectControl.Location = new System.Drawing.Point(0, 0);
			this.toolBarProjectControl.Name = "toolBarProjectControl";
			this.toolBarProjectControl.ShowToolTips = true;
			this.toolBarProjectControl.Size = new System.Drawing.Size(192, 28);
			this.toolBarProjectControl.TabIndex = 1;
			this.toolBarProjectControl.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarProjectControl_ButtonClick);
			// 
			// toolBarProjNewSub
			// 
			this.toolBarProjNewSub.ImageIndex = 2;
			this.toolBarProjNewSub.Tag = "newSub";
			this.toolBarProjNewSub.ToolTipText = "Create a new Subsystem";
			// 
			// toolBarProjOpenSub
			// 
			this.toolBarProjOpenSub.ImageIndex = 3;
			this.toolBarProjOpenSub.Tag = "openSub";
			this.toolBarProjOpenSub.ToolTipText = "Open an existing Subsystem";
			// 
			// toolBarProjDeleteSub
			// 
			this.toolBarProjDeleteSub.ImageIndex = 1;
			this.toolBarProjDeleteSub.Tag = "deleteSub";
			this.toolBarProjDeleteSub.ToolTipText = "Delete Subsystem";
			// 
			// toolBarProjSeperator
			// 
			this.toolBarProjSeperator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarProjSaveProject
			// 
			this.toolBarProjSaveProject.ImageIndex = 0;
			this.toolBarProjSaveProject.Tag = "saveProject";
			this.toolBarProjSaveProject.ToolTipText = "Save Project";
			// 
			// F_ProjectControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(192, 336);
			this.Controls.Add(this.panelProjectViewInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "F_ProjectControl";
			this.Text = "F_ProjectControl";
			this.panelProjectViewInfo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Methods
		/// <summary>
		/// Each activation adds a fresh root, and deactivation clears Nodes, so the project node is
		/// always Nodes[0]. treeViewProject_AfterSelect and delSub rely on this to tell the root
		/// from subsystems.
		/// </summary>
		private void project_ET_ProjectStatusChanged(object objSender, EventArgs e)
		{
			if ( project_ET.ProjectStatus)
			{
				foreach ( ToolBarButton btnTemp in  toolBarProjectControl.Buttons )
					btnTemp.Enabled = true;
				tree_Parent = new TreeNode( project_ET.ProjectName );
				treeViewProjectInfo.Nodes.Add( tree_Parent );

				// Attached only while the project is active, so selection changes never call
				// SubControl for a closed project.
				treeViewProjectInfo.AfterSelect += new TreeViewEventHandler( treeViewProject_AfterSelect );
				treeViewProjectInfo.MouseDown += new MouseEventHandler( treeViewProjectInfo_MouseDown );
				project_ET.SubEvent += new C_ProjectET.SubEventHandler( project_ET_SubEvent );
			}
			else
			{
				treeViewProjectInfo.AfterSelect -= new TreeViewEventHandler( treeViewProject_AfterSelect );
				project_ET.SubEvent -= new C_ProjectET.SubEventHandler( project_ET_SubEvent );
				treeViewProjectInfo.Nodes.Clear();
				foreach ( ToolBarButton btnTemp in  toolBarProjectControl.Buttons )
					btnTemp.Enabled = false;
			}
		}


		/// <summary>
		/// For ADD and OPEN, selecting the new child raises AfterSelect, which makes that subsystem
		/// current at once.
		/// </summary>
		protected void project_ET_SubEvent(object objSender, SubEventArgs e)
		{
			if ( e.SubState == SUB_STATE.ADD || e.SubState == SUB_STATE.OPEN)
			{
				tree_Child = new TreeNode( e.SubSystem.SubSystemName );
				tree_Parent.Nodes.Add( tree_Child );
				treeViewProjectInfo.SelectedNode = tree_Child;
			}
			if ( e.SubState == SUB_STATE.DELETE )
			{
				// Selecting the second-to-last child first raises AfterSelect, which makes that
				// subsystem current before this one is removed. With fewer than two children the
				// project node is selected, so no removed node stays current.
				if ( tree_Parent.Nodes.Count >=2 ) treeViewProjectInfo.SelectedNode = tree_Parent.Nodes[ tree_Parent.Nodes.Count-2 ];
				else treeViewProjectInfo.SelectedNode = tree_Parent;
				// Matching is exact and case-sensitive on the node text. The break stops the
				// enumeration right after Remove changes the collection being looped over.
				foreach ( TreeNode node_List in tree_Parent.Nodes )
					if ( node_List.Text == e.SubSystem.SubSystemName )
					{
						node_List.Remove();
						break;
					}
			}
		}


		/// <summary>
		/// A right click first selects the node under the cursor, so the menu acts on it, and
		/// AfterSelect makes it current. All items are then made visible and some are hidden again.
		/// The root keeps New, Open and Save. A child keeps Delete and Generating, and HartGen and
		/// ArmGen stay only for a child whose trimmed, upper-cased text is "HART"; for example "
		/// hart " qualifies.
		/// </summary>
		private void treeViewProjectInfo_MouseDown ( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Right )
			{
				TreeNode nodeRight;
				nodeRight = treeViewProjectInfo.GetNodeAt(e.X , e.Y);
				if ( nodeRight != null)
				{
					treeViewProjectInfo.Focus();
					treeViewProjectInfo.Focus();
					treeViewProjectInfo.SelectedNode = nodeRight;
					treeViewProjectInfo.ContextMenu = this.contextMenuControl;
					foreach(MenuItem munTemp in contextMenuControl.MenuItems )
					{
						munTemp.Enabled = true;
						munTemp.Visible = true;
					}
					munItemExeArmGen.Visible = true;
					munItemExeHartGen.Visible = true;

					if ( nodeRight == tree_Parent )
					{
						//NODE PARENT
						mnuItemDelSub.Visible = false;
						mnuItemGenSub.Visible = false;
					}
					else
					{
						munItemOpenSub.Visible = false;
						mnuItemNewSub.Visible = false;
						mnuItemSaveProject.Visible = false;
						if( nodeRight.Text.ToString().Trim().ToUpper() != "HART".ToUpper())
						{
							munItemExeHartGen.Visible = false;
							munItemExeArmGen.Visible = false;
						}
						else
						{
							munItemExeHartGen.Visible = true;
							munItemExeArmGen.Visible = true;
						}
					}
				}
				else
				{
					// Clicking empty space removes the menu, so no menu opens without a target
					// node.
					treeViewProjectInfo.ContextMenu = null;
				}
			}
		}
       
        /// <summary>
        /// Last selected node, read by delSub; it stays null until the first AfterSelect.
        /// </summary>
        private TreeNode tree_Current_node;
		/// <summary>
		/// Child node text is used as the key into SubSystemList, so node text and list key must
		/// match exactly.
		/// </summary>
		private void treeViewProject_AfterSelect(object sender, TreeViewEventArgs e)
		{
			tree_Current_node = treeViewProjectInfo.SelectedNode;
			if ( tree_Current_node != treeViewProjectInfo.Nodes[0] )
				project_ET.SubControl((C_DataSet)project_ET.SubSystemList[ tree_Current_node.Text ] , SUB_STATE.CHANGE_CURRENT);
		}

		/// <summary>
		/// Dispatch depends on the Tag strings assigned in InitializeComponent; any button whose
		/// Tag matches no case does nothing.
		/// </summary>
		private void toolBarProjectControl_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			toolBarProjectControl.Focus();
			toolBarProjectControl.Focus();
			switch ( e.Button.Tag.ToString() )
			{
				case "newSub":
					newSub();
					break;
				case "openSub":
					openSub();
					break;
				case "deleteSub":
					delSub();
					break;
				case "saveProject":
					project_ET.SaveProject ( true );
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// A null SubSystem_DS after the dialog closes means nothing is added. The duplicate check
		/// ignores case, so "Pump" is rejected when "pump" exists. Only SubControl is called here;
		/// the tree node appears later through SubEvent.
		/// </summary>
		private void newSub()
		{
			F_SubsystemCreate F_Sub_Create = new F_SubsystemCreate ( project_ET.ProjectPath );
			F_Sub_Create.ShowDialog();
			if ( F_Sub_Create.SubSystem_DS != null )
			{
				bool state_Sub = false;
				foreach ( string strTemp in project_ET.SubSystemList.GetKeyList() )
					if ( strTemp.ToLower() == F_Sub_Create.SubSystem_DS.SubSystemName.ToLower() )
					{
						MessageBox.Show( "A Subsystem with the same mame already exists in this Project!", Application.ProductName , MessageBoxButtons.OK, MessageBoxIcon.Error );
						state_Sub = true;
						break;
					}

				if ( !state_Sub )
					project_ET.SubControl ( F_Sub_Create.SubSystem_DS , SUB_STATE.ADD );
			}
		}

		/// <summary>
		/// The tree gains a node only when the project answers with a SubEvent in the OPEN state.
		/// </summary>
		private void openSub()
		{
			F_SubsystemOpen F_Sub_Open = new F_SubsystemOpen ( project_ET.ProjectPath );
			F_Sub_Open.ShowDialog();
			if ( F_Sub_Open.SubSystem_DS != null )
				project_ET.SubControl ( F_Sub_Open.SubSystem_DS , SUB_STATE.OPEN );
		}

		/// <summary>
		/// Uses tree_Current_node rather than SelectedNode. Deletion is refused when nothing has
		/// been selected yet or when the project root is current.
		/// </summary>
		private void delSub()
		{
			if ( tree_Current_node == null || tree_Current_node == treeViewProjectInfo.Nodes[0] )
				MessageBox.Show( "If you want do delete a SubSystem,\nyou must select it!", Application.ProductName , MessageBoxButtons.OK, MessageBoxIcon.Information );
			else
				if ( MessageBox.Show("Are you sure that you want to erase this SubSystem,\nand move all its contents to the Recycle Bin?"
					, Application.ProductName , MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK )
				{
					C_DataSet subDeleted = (C_DataSet)project_ET.SubSystemList[ tree_Current_node.Text ];
					project_ET.SubControl ( subDeleted , SUB_STATE.DELETE );
				}
		}
		#endregion

		#region Events
		private void mnuItemNewSub_Click(object sender, System.EventArgs e)
		{
			newSub();
		}

		private void munItemOpenSub_Click(object sender, System.EventArgs e)
		{
			openSub();
		}

		private void mnuItemSaveProject_Click(object sender, System.EventArgs e)
		{
			project_ET.SaveProject(true);
		}

		private void mnuItemDelSub_Click(object sender, System.EventArgs e)
		{
			delSub();
		}

		/// <summary>
		/// The trimmed text of the selected node is passed as the subsystem name. The menu shows
		/// this item only for child nodes.
		/// </summary>
		private void munItemExeSubGen_Click(object sender, System.EventArgs e)
		{
			DialogResult dlg_Result = MessageBox.Show("Are you sure that you want generate C-Code for\nSubsystem:  " + treeViewProjectInfo.SelectedNode.Text.ToString().Trim()
				, Application.ProductName , MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			if ( dlg_Result == DialogResult.OK)
				project_ET.ExecuteSubGen(treeViewProjectInfo.SelectedNode.Text.ToString().Trim());
			return;
		}

		private void munItemExeHartGen_Click(object sender, System.EventArgs e)
		{
			DialogResult dlg_Result = MessageBox.Show("Are you sure that you want generate C-Code for Hart?"
				, Application.ProductName , MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			if ( dlg_Result == DialogResult.OK)
				project_ET.ExecuteHartGen();
			return;
		}

		private void munItemExeArmGen_Click(object sender, System.EventArgs e)
		{
			DialogResult dlg_Result = MessageBox.Show("Are you sure that you want generate C-Code for Hart Access Rights?"
				, Application.ProductName , MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			if ( dlg_Result == DialogResult.OK)
				project_ET.ExecuteArmGen();
			return;

		}
		#endregion




		#region Fields
		/// <summary>
		/// tree_Parent is the project root created on activation, and new subsystem nodes are
		/// attached to it. tree_Child holds the most recently added subsystem node.
		/// </summary>
		TreeNode tree_Child;
		TreeNode tree_Parent;
		private MenuItem mnuItemGenSub;
		private MenuItem munItemExeSubGen;
		private MenuItem munItemExeHartGen;
		private MenuItem mnuItemDelSub;
		private ContextMenu contextMenuControl;
		private MenuItem mnuItemSaveProject;
		private MenuItem mnuItemNewSub;
		private MenuItem munItemOpenSub;
		private MenuItem munItemExeArmGen;
		#endregion
	}
}

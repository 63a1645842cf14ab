/*
 * Hosts one tab per project subsystem and lets the user switch each tab's DataGrid between the
 * tables of its SUB_DataSet, or start code generators for the project. The project's status event
 * drives the lifecycle: opening subscribes to subsystem events, and closing unsubscribes, disposes
 * every tab and hides the toolbar. Subsystem events add, select or dispose tabs. Toolbar and menu
 * handlers act on c_tabPage_Current_Sub, which they or End_Edit_Modus set from the selected tab
 * first. Each menu handler first calls End_Edit_Modus to commit any pending grid edit. A subsystem
 * named HART (trimmed, any case) also shows the HART button and the HART generator items, and
 * other subsystems hide them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using HartCmdDescriber;

namespace EntryTool
{
public class F_SubTableView : System.Windows.Forms.Form
    {
    

        // Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList iconList;
		private System.Windows.Forms.Panel panelTableView ;
		private System.Windows.Forms.TabControl tabControl_Subs ;
		
		/// <summary>
		/// Holds the tab most recently built for an ADD or OPEN event, and is used only while that
		/// tab is added and selected.
		/// </summary>
		private C_TabPage c_tabPage_Sub = null;
		/// <summary>
		/// The tab that toolbar and menu commands act on; it stays null until an ADD/OPEN event, a
		/// CHANGE_CURRENT match, a toolbar click or End_Edit_Modus sets it.
		/// </summary>
		private C_TabPage c_tabPage_Current_Sub = null;
		
		private System.Windows.Forms.ToolBarButton toolBarShowObjects;
        private System.Windows.Forms.ToolBarButton toolBarShowDataclasses;
        private System.Windows.Forms.ToolBarButton toolBarShowMethods;
        private System.Windows.Forms.ToolBarButton toolBarShowSubInfo;
        /// <summary>
        /// Buttons are added in the order Objects, Defines, Dataclasses, Methods, HART, Sub-Info,
        /// Generators; their Tag strings choose the case in toolBarControlSubs_ButtonClick.
        /// </summary>
        private System.Windows.Forms.ToolBar toolBarControlSubs;
		private System.Windows.Forms.ToolBarButton toolBarShowDefines;
				
		private System.Windows.Forms.ToolBarButton toolBarCallGenerators;
		/// <summary>
		/// Drop-down of the Generators button with four items; the three HART-related ones are
		/// shown only while a HART subsystem is current.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenuGenerators;
		private System.Windows.Forms.ToolBarButton toolBarShowHart;
		private System.Windows.Forms.ContextMenu contextMenuHart;
		private System.Windows.Forms.MenuItem mnuItemExeSubGen;
		private System.Windows.Forms.MenuItem mnuItemHartDefinitions;
		private System.Windows.Forms.MenuItem mnuItemHartNames;
		private System.Windows.Forms.MenuItem mnuItemExeHartGen;
		private System.Windows.Forms.MenuItem mnuItemArmGen;
		private System.Windows.Forms.MenuItem mnuItemEXEHartCmdDescriptor;
		

		///<summary>
		///Project reference
		///</summary>
		private C_ProjectET project_ET;
		
		
		///<summary>
		///Read only-prooperty for Panel reference
		///</summary>
		public Panel Panel
		{
			get{return panelTableView;}
		}
		
		///<summary>
		///Constructor
		///</summary>
        public F_SubTableView(ref C_ProjectET projET)
        {
			// Must run first, because it creates the toolbar whose buttons the loop below hides.
			this.InitializeComponent();
			
			this.project_ET = projET;
			
			foreach(ToolBarButton but in toolBarControlSubs.Buttons)
				but.Visible = false;
			
			// Only the status event is subscribed here; SubEvent is attached when the project
			// reports it is open.
			this.project_ET.ProjectStatusChanged += new EventHandler(this.project_ET_ProjectStatusChanged);
        }
        
        private void project_ET_ProjectStatusChanged(Object objSender, System.EventArgs e)
        {
        	// Open attaches the SubEvent handler; closed detaches it (delegates with the same
        	// target and method compare equal) and tears down every tab.
        	if(this.project_ET.ProjectStatus == true)
        		this.project_ET.SubEvent += new C_ProjectET.SubEventHandler(this.project_ET_SubEvent);
            else if(this.project_ET.ProjectStatus == false)
            {
            	this.project_ET.SubEvent -= new C_ProjectET.SubEventHandler(this.project_ET_SubEvent);
            	
        		// Disposing a page removes it from TabPages, so the loop runs over a copy of that
        		// collection. The focus leaves the grids first: a disposed page's grid must not
        		// hand it to the emptied TabControl.
        		this.panelTableView.Focus();
        		foreach (C_TabPage tabPage in new System.Collections.ArrayList(this.tabControl_Subs.TabPages))
        			tabPage.Dispose();
        			
        		// Returns the buttons to the constructor's hidden state, so the next ADD/OPEN
        		// event shows and enables them again.
        		foreach (ToolBarButton butt in this.toolBarControlSubs.Buttons)
        		{
        			butt.Enabled = false;
        			butt.Pushed = false;
        			butt.Visible = false;
        		}
            }
        }
        
        /// <summary>
        /// Dispatches on SubState: ADD and OPEN build and select a new tab, DELETE disposes the tab
        /// with the same subsystem name, and CHANGE_CURRENT selects the matching tab and syncs the
        /// toolbar with the table its grid shows; other states do nothing.
        /// </summary>
        protected void project_ET_SubEvent(Object objSender, SubEventArgs e)
        {
			if((e.SubState == SUB_STATE.ADD) || (e.SubState == SUB_STATE.OPEN))  // Create new subsystem display
			{
				// The Generators button tells whether the buttons are in use: they are all hidden
				// in the constructor and when the project closes, and disabled when the last
				// subsystem is deleted, so they are shown and enabled again in either case.
				if(this.toolBarCallGenerators.Visible == false || this.toolBarCallGenerators.Enabled == false)
					foreach(ToolBarButton toolBut in this.toolBarControlSubs.Buttons)
					{
						toolBut.Visible = true;
						toolBut.Enabled = true;
					}
				
				// Only the Objects button is left pushed for the newly created tab.
				foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
				{
					but.Pushed = false;
				}
				
				this.toolBarShowObjects.Pushed = true;	
			
				// The subsystem and the project are passed by ref into the new page, which
				// supplies the DataGrid and SUB_DataSet used throughout this form.
				this.c_tabPage_Sub = new C_TabPage(ref e.SubSystem, ref this.project_ET);
				
				this.c_tabPage_Current_Sub = this.c_tabPage_Sub;
				
				this.tabControl_Subs.TabPages.Add(this.c_tabPage_Sub);
				// Selecting the new tab matters because toolbar clicks and End_Edit_Modus read the
				// current page from SelectedTab, not from the fields.
				this.tabControl_Subs.SelectedTab = this.c_tabPage_Sub;
			
				// The name is trimmed and upper-cased before comparing, so " hart " and "Hart"
				// both count as the HART subsystem.
				if(this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName.Trim().ToUpper() == "HART".ToUpper())
				{
					this.toolBarShowHart.Visible = true;
					this.mnuItemExeHartGen.Visible = true;
					this.mnuItemArmGen.Visible = true;
					this.mnuItemEXEHartCmdDescriptor.Visible = true;
				}
				else
				{
					this.toolBarShowHart.Visible = false;
					this.mnuItemExeHartGen.Visible = false;
					this.mnuItemArmGen.Visible = false;
					this.mnuItemEXEHartCmdDescriptor.Visible = false;
				}
				
			}
			else if(e.SubState == SUB_STATE.DELETE)  //  Remove the subsystem's tab
			{
				// With no subsystems left the buttons are disabled but stay visible; the
				// Generators check in the ADD/OPEN branch then re-enables them.
				if(this.project_ET.SubSystemList.Count == 0)
				{
					foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
					{
						but.Enabled = false;
					}
				}
				
				// Tabs match by exact SubSystemName with no trimming; the return right after
				// Dispose stops the loop from continuing over the collection the disposal just
				// changed.
				foreach (C_TabPage c_tabPage in this.tabControl_Subs.TabPages)
				{
					if(c_tabPage.SUB_DataSet.SubSystemName == e.SubSystem.SubSystemName)
					{
			   			c_tabPage.Dispose();			
						return;
					}
				}
			}
			else if(e.SubState == SUB_STATE.CHANGE_CURRENT)
			{
				// If no tab has the given name, neither the selection nor the toolbar changes.
				foreach (C_TabPage c_tabPage in this.tabControl_Subs.TabPages)
				{
					if(e.SubSystem.SubSystemName == c_tabPage.SUB_DataSet.SubSystemName)
					{
						this.tabControl_Subs.SelectedTab = c_tabPage;
						this.c_tabPage_Current_Sub = c_tabPage;
			
						foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
						{
							but.Pushed = false;
						}
				
						// Maps the grid's bound table back to its button: cmd_def and cmd_name
						// both belong to the HART drop-down, and any other member leaves every
						// button unpushed.
						switch(this.c_tabPage_Current_Sub.DataGrid.DataMember)
						{
							case "objects":
								this.toolBarShowObjects.Pushed = true;
								break;
								
							case "defines":
								this.toolBarShowDefines.Pushed = true;
								break;
								
							case "dataclasses":
								this.toolBarShowDataclasses.Pushed = true;
								break;
								
							case "methods":
								this.toolBarShowMethods.Pushed = true;
								break;
								
							case "cmd_def":
							case "cmd_name":
								this.toolBarShowHart.Pushed = true;
								break;
								
							default:
								break;
						}
					
						// The table style and the table are both looked up by DataMember, so a
						// grid bound to a name that lacks either has nothing to size.
						this.c_tabPage_Current_Sub.DataGrid.SizeEqually(this.c_tabPage_Current_Sub.DataGrid.TableStyles[this.c_tabPage_Current_Sub.DataGrid.DataMember], 
																		this.c_tabPage_Current_Sub.SUB_DataSet.Tables[ this.c_tabPage_Current_Sub.DataGrid.DataMember].Columns.Count);
																		
						if(this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName.Trim().ToUpper() == "HART".ToUpper())
						{
							this.toolBarShowHart.Visible = true;
							this.mnuItemExeHartGen.Visible = true;
							this.mnuItemArmGen.Visible = true;
							this.mnuItemEXEHartCmdDescriptor.Visible = true;
						}
						else
						{
							this.toolBarShowHart.Visible = false;
							this.mnuItemExeHartGen.Visible = false;
							this.mnuItemArmGen.Visible = false;
							this.mnuItemEXEHartCmdDescriptor.Visible = false;
						}
						return;
					}
					
				}
			}
        }
        
        
        /// <summary>
        /// components owns the ImageList; base.Dispose also disposes child controls, including the
        /// panel, tab control and any remaining tabs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel with the toolbar docked above a filling tab control; each button's Tag
        /// set here is the key the click handler switches on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			this.panelTableView = new System.Windows.Forms.Panel();
			this.toolBarControlSubs = new System.Windows.Forms.ToolBar();
            this.toolBarShowObjects = new System.Windows.Forms.ToolBarButton();
			this.toolBarShowDefines = new System.Windows.Forms.ToolBarButton();			
            this.toolBarShowDataclasses = new System.Windows.Forms.ToolBarButton();
            this.toolBarShowMethods = new System.Windows.Forms.ToolBarButton();
            this.toolBarShowHart = new System.Windows.Forms.ToolBarButton();
            this.contextMenuHart = new System.Windows.Forms.ContextMenu();
            this.mnuItemHartDefinitions = new System.Windows.Forms.MenuItem();
            this.mnuItemHartNames = new System.Windows.Forms.MenuItem();
            this.toolBarShowSubInfo = new System.Windows.Forms.ToolBarButton();
            this.toolBarCallGenerators = new System.Windows.Forms.ToolBarButton();
            this.contextMenuGenerators = new System.Windows.Forms.ContextMenu();
            this.mnuItemExeSubGen = new System.Windows.Forms.MenuItem();
            this.mnuItemExeHartGen = new System.Windows.Forms.MenuItem();
            this.mnuItemArmGen = new System.Windows.Forms.MenuItem();
            this.iconList = new System.Windows.Forms.ImageList(this.components);
            this.tabControl_Subs = new System.Windows.Forms.TabControl();
            this.mnuItemEXEHartCmdDescriptor = new System.Windows.Forms.MenuItem();
            this.panelTableView.SuspendLayout();
            this.SuspendLayout();
			//
			// panelTableView
			//
			this.panelTableView.Controls.Add(this.toolBarControlSubs);
			this.panelTableView.Controls.Add(this.tabControl_Subs);
			this.panelTableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTableView.Location = new System.Drawing.Point(0, 0);
			this.panelTableView.Name = "panelTableView";
			this.panelTableView.Size = new System.Drawing.Size(680, 273);
			this.panelTableView.TabIndex = 0;
            //
            // toolBarControlSubs
            //
			this.toolBarControlSubs.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			
            this.toolBarControlSubs.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarShowObjects,
			this.toolBarShowDefines,
            this.toolBarShowDataclasses,
            this.toolBarShowMethods,
			this.toolBarShowHart,
            this.toolBarShowSubInfo,
            this.toolBarCallGenerators
            });
			this.toolBarControlSubs.ButtonSize = new System.Drawing.Size(100, 22);
            this.toolBarControlSubs.DropDownArrows = true;
            this.toolBarControlSubs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolBarControlSubs.ImageList = this.iconList;
            this.toolBarControlSubs.Location = new System.Drawing.Point(0, 0);
            this.toolBarControlSubs.Name = "toolBarControlSubs";
            this.toolBarControlSubs.ShowToolTips = true;
            this.toolBarControlSubs.Size = new System.Drawing.Size(680, 27);
            this.toolBarControlSubs.TabIndex = 0;
            this.toolBarControlSubs.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarControlSubs_ButtonClick);
            //
            // toolBarShowObjects
            //
            this.toolBarShowObjects.Tag = "showObjects";
            this.toolBarShowObjects.Text = "Objects";
            this.toolBarShowObjects.ToolTipText = "Show Subsystem Objects";
			//
            // toolBarShowDefines
            //
            this.toolBarShowDefines.Tag = "showDefines";
            this.toolBarShowDefines.Text = "Defines";
            this.toolBarShowDefines.ToolTipText = "Show SubSystem Defines";
		    //
            // toolBarShowDataclasses
            //	
            this.toolBarShowDataclasses.Tag = "showDataclasses";
            this.toolBarShowDataclasses.Text = "Dataclasses";
            this.toolBarShowDataclasses.ToolTipText = "Show Subsystem Dataclasses";
            //
            // toolBarShowMethods
            //
            this.toolBarShowMethods.Tag = "showMethods";
            this.toolBarShowMethods.Text = "Methods";
            this.toolBarShowMethods.ToolTipText = "Show Subsystem Methods";
            //
            // toolBarShowHart
            //
            this.toolBarShowHart.DropDownMenu = this.contextMenuHart;
            this.toolBarShowHart.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.toolBarShowHart.Tag = "showHart";
            this.toolBarShowHart.Text = "HART Entry";
            this.toolBarShowHart.ToolTipText = "Show Hart Command Definitions & Names";
			//
			// contextMenuHart
			//
			this.contextMenuHart.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuItemHartDefinitions,
			this.mnuItemHartNames});
			//
			// mnuItemHartDefinitions
			//
			this.mnuItemHartDefinitions.Index = 0;
			this.mnuItemHartDefinitions.Text = "Hart Command Definitions";
			this.mnuItemHartDefinitions.Click += new System.EventHandler(this.mnuItemHartDefinitions_Click);
			//
			// mnuItemHartNames
			//
			this.mnuItemHartNames.Index = 1;
			this.mnuItemHartNames.Text = "Hart Command Names";
			this.mnuItemHartNames.Click += new System.EventHandler(this.mnuItemHartNames_Click);
			//
            // toolBarShowSubInfo
            //
            this.toolBarShowSubInfo.Tag = "showSubInfo";
            this.toolBarShowSubInfo.Text = "Sub-Info";
            this.toolBarShowSubInfo.ToolTipText = "Show Subsystem General Information";
            //
            // toolBarCallGenerators
            //
            this.toolBarCallGenerators.DropDownMenu = this.contextMenuGenerators;
            this.toolBarCallGenerators.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.toolBarCallGenerators.Tag = "callCodeGenerators";
            this.toolBarCallGenerators.Text = "Generators";
            this.toolBarCallGenerators.ToolTipText = "Execute the Code Generators";
			//
			// contextMenuGenerators
			//
			this.contextMenuGenerators.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuItemExeSubGen,
            this.mnuItemExeHartGen,
            this.mnuItemArmGen,
            this.mnuItemEXEHartCmdDescriptor});
			
			this.mnuItemExeSubGen.Index = 0;
			this.mnuItemExeSubGen.Text = "Execute SubGen";
			this.mnuItemExeSubGen.Click += new System.EventHandler(this.mnuItemExeSubGen_Click);
			this.mnuItemExeHartGen.Index = 1;
			this.mnuItemExeHartGen.Text = "Execute HartGen";
			this.mnuItemExeHartGen.Click += new System.EventHandler(this.mnuItemExeHartGen_Click);
			this.mnuItemArmGen.Index = 2;
			this.mnuItemArmGen.Text = "Execute ArmGen";
			this.mnuItemArmGen.Click += new System.EventHandler(this.mnuItemArmGen_Click);	
			//
            // iconList
            //
            this.iconList.ImageSize = new System.Drawing.Size(1, 1);
            this.iconList.TransparentColor = System.Drawing.Color.Transparent;
            //
            // tabControl_Subs
            //
            this.tabControl_Subs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl_Subs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_Subs.ItemSize = new System.Drawing.Size(0, 21);
            this.tabControl_Subs.Location = new System.Drawing.Point(0, 0);
            this.tabControl_Subs.Name = "tabControl_Subs";
            this.tabControl_Subs.SelectedIndex = 0;
            this.tabControl_Subs.Size = new System.Drawing.Size(680, 273);
            this.tabControl_Subs.TabIndex = 1;
            //
            // mnuItemEXEHartCmdDescriptor
            //
            this.mnuItemEXEHartCmdDescriptor.Index = 3;
            this.mnuItemEXEHartCmdDescriptor.Text = "Execute HartCmdDescriptor";
            this.mnuItemEXEHartCmdDescriptor.Click += new System.EventHandler(this.mnuItemExeHartCmdDescriptor_Click);
            //
            // F_SubTableView
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(680, 273);
            this.Controls.Add(this.panelTableView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "F_SubTableView";
            this.panelTableView.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		
		///<summary>
		///Shows the selected table of the subsystem whose tab is selected
		///</summary>
        private void toolBarControlSubs_ButtonClick(Object sender, ToolBarButtonClickEventArgs e)
        {	
        	//Set current focus to current toollstrip
			this.toolBarControlSubs.Focus();
			
			this.toolBarControlSubs.Focus();
			
        	// Set current subsystem
			this.c_tabPage_Current_Sub = (C_TabPage)this.tabControl_Subs.SelectedTab;
			
			// The HART and Generators buttons carry tags no case matches, so clicking their face
			// does nothing; their actions come from the drop-down items.
			switch(e.Button.Tag.ToString())
			{
				case "showObjects":
					// Every table view runs the same steps: caption, bind the grid to the named
					// table, size the columns to that table's column count, then push only its own
					// button.
					this.c_tabPage_Current_Sub.DataGrid.CaptionText = "Objects for SubSystem:  " + this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName;
					this.c_tabPage_Current_Sub.DataGrid.SetDataBinding(this.c_tabPage_Current_Sub.SUB_DataSet, "objects");
					
					// Only the objects view refreshes the data class combo, after binding and
					// before sizing.
					this.c_tabPage_Current_Sub.UpdateDataClassCombo();
					
					this.c_tabPage_Current_Sub.DataGrid.SizeEqually(this.c_tabPage_Current_Sub.DataGrid.TableStyles["objects"], this.c_tabPage_Current_Sub.SUB_DataSet.Tables["objects"].Columns.Count);

					foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
					{
						but.Pushed = false;
					}
					this.toolBarShowObjects.Pushed = true;
					break;
				
				case "showDefines":
					this.c_tabPage_Current_Sub.DataGrid.CaptionText = "Defines for SubSystem:  " + this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName;
					this.c_tabPage_Current_Sub.DataGrid.SetDataBinding(this.c_tabPage_Current_Sub.SUB_DataSet, "defines");
					this.c_tabPage_Current_Sub.DataGrid.SizeEqually(this.c_tabPage_Current_Sub.DataGrid.TableStyles["defines"], this.c_tabPage_Current_Sub.SUB_DataSet.Tables["defines"].Columns.Count);
			
					foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
					{
						but.Pushed = false;
					}
					this.toolBarShowDefines.Pushed = true;
					break;
				
				case "showDataclasses":
					this.c_tabPage_Current_Sub.DataGrid.CaptionText = "DataClasses for SubSystem:  " + this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName;
					this.c_tabPage_Current_Sub.DataGrid.SetDataBinding(this.c_tabPage_Current_Sub.SUB_DataSet, "dataclasses");
					this.c_tabPage_Current_Sub.DataGrid.SizeEqually(this.c_tabPage_Current_Sub.DataGrid.TableStyles["dataclasses"], this.c_tabPage_Current_Sub.SUB_DataSet.Tables["dataclasses"].Columns.Count);
					
					foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
					{
						but.Pushed = false;
					}
					this.toolBarShowDataclasses.Pushed = true;
					break;
				
				case "showMethods":
					this.c_tabPage_Current_Sub.DataGrid.CaptionText = "Methods for SubSystem:  " + this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName;
					this.c_tabPage_Current_Sub.DataGrid.SetDataBinding(this.c_tabPage_Current_Sub.SUB_DataSet, "methods");
					this.c_tabPage_Current_Sub.DataGrid.SizeEqually(this.c_tabPage_Current_Sub.DataGrid.TableStyles["methods"], this.c_tabPage_Current_Sub.SUB_DataSet.Tables["methods"].Columns.Count);
					
					foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
					{
						but.Pushed = false;
					}
					this.toolBarShowMethods.Pushed = true;
					break;
				
				// Sub-Info opens a modal dialog on the current dataset and leaves the grid binding
				// and the pushed buttons as they are.
				case "showSubInfo":
					this.c_tabPage_Current_Sub.DataGrid.Focus();				
					
					String subSystemName = this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName;
					
					F_ShowRevision showRevision = new F_ShowRevision(this.c_tabPage_Current_Sub.SUB_DataSet);
					
					showRevision.ShowDialog();
					// A form shown with ShowDialog is hidden, not disposed, when it closes, so it
					// is disposed here.
					showRevision.Dispose();
					break;
				
				default:
					break;
			}
		}
		
		
		/// <summary>
		/// Commits pending edits, asks for confirmation with OK as the default button, and runs
		/// SubGen on the current subsystem's name only after OK; Cancel does nothing.
		/// </summary>
		private void mnuItemExeSubGen_Click(Object sender, System.EventArgs e)
		{
		    this.End_Edit_Modus();
		    this.End_Edit_Modus();
		    DialogResult answerBut =  MessageBox.Show("Are you sure that you want generate C-Code for" + "\n" +"Subsystem:  " + this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName, 
			                                           Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			if(answerBut == DialogResult.OK)
			{
				this.project_ET.ExecuteSubGen(this.c_tabPage_Current_Sub.SUB_DataSet.SubSystemName);
				return;
			}
	    
		}
		
		/// <summary>
		/// Same confirm-then-run pattern, but the HART generator takes no subsystem and works on
		/// the project as a whole.
		/// </summary>
		private void mnuItemExeHartGen_Click(Object sender, System.EventArgs e)
		{
		    this.End_Edit_Modus();
		    this.End_Edit_Modus();
		    DialogResult answerBut =  MessageBox.Show("Are you sure that you want generate C-Code for Hart?", 
			                                           Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			if(answerBut == DialogResult.OK)
			{
				this.project_ET.ExecuteHartGen();
				return;
			}
	    
		}
		
		private void mnuItemExeHartCmdDescriptor_Click(Object sender, System.EventArgs e)
		{
		    this.End_Edit_Modus();
		    this.End_Edit_Modus();
		    DialogResult answerBut =  MessageBox.Show("Are you sure that you want generate a 'Hart Command Description'?", 
			                                           Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			if(answerBut == DialogResult.OK)
			{
				MessageBox.Show(Application.StartupPath + @"\HartCmdDescriber.dll");
				
				// The describer is only created when HartCmdDescriber.dll exists in the
				// application's startup folder; otherwise an error box is the only result.
				if(File.Exists(Application.StartupPath + @"\HartCmdDescriber.dll"))
				{
					C_HartCmdDescriber hartCmdDescriber = new C_HartCmdDescriber();    
    			
					// Receives the whole subsystem list and the project's T_DATA_OBJ_DS, not just
					// the current tab's data.
					hartCmdDescriber.generateHTML_HartDescription(this.project_ET.SubSystemList, this.project_ET.T_DATA_OBJ_DS);
				
					MessageBox.Show("A 'Hart Command Description' was generated!", 
											   		Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				else
					MessageBox.Show("Could not found the 'HartCmdDescriber.dll' File!", 
													Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
	    
		}
		
		/// <summary>
		/// Generates the HART access-rights code through the project after the same confirmation.
		/// </summary>
		private void mnuItemArmGen_Click(Object sender, System.EventArgs e)
		{
		    this.End_Edit_Modus();
		    this.End_Edit_Modus();
		    DialogResult answerBut =  MessageBox.Show("Are you sure that you want generate C-Code for Hart Access Rights?", 
			                                           Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			if(answerBut == DialogResult.OK)
			{
				this.project_ET.ExecuteArmGen();
				return;
			}
	    
		}
		
		/// <summary>
		/// Shows the HART command definitions; unlike the toolbar views, it commits edits first and
		/// calls UpdateHartCommand between binding and sizing.
		/// </summary>
		private void mnuItemHartDefinitions_Click(Object sender, System.EventArgs e)
		{
			this.End_Edit_Modus();
		    this.End_Edit_Modus();
		    this.c_tabPage_Current_Sub.DataGrid.CaptionText = "Hart Command Definitions";
			this.c_tabPage_Current_Sub.DataGrid.SetDataBinding(this.c_tabPage_Current_Sub.SUB_DataSet, "cmd_def");
			
			this.c_tabPage_Current_Sub.UpdateHartCommand();

			this.c_tabPage_Current_Sub.DataGrid.SizeEqually(this.c_tabPage_Current_Sub.DataGrid.TableStyles["cmd_def"], this.c_tabPage_Current_Sub.SUB_DataSet.Tables["cmd_def"].Columns.Count);

			foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
			{
				but.Pushed = false;
			}
			
			this.toolBarShowHart.Pushed = true;
		}
		
		/// <summary>
		/// Shows the HART command names with the same steps, without the UpdateHartCommand call.
		/// </summary>
		private void mnuItemHartNames_Click(Object sender, System.EventArgs e)
		{		
			this.End_Edit_Modus();
		    this.End_Edit_Modus();
		    this.c_tabPage_Current_Sub.DataGrid.CaptionText = "Hart Command Names";
			this.c_tabPage_Current_Sub.DataGrid.SetDataBinding(this.c_tabPage_Current_Sub.SUB_DataSet, "cmd_name");
			
			this.c_tabPage_Current_Sub.DataGrid.SizeEqually(this.c_tabPage_Current_Sub.DataGrid.TableStyles["cmd_name"], this.c_tabPage_Current_Sub.SUB_DataSet.Tables["cmd_name"].Columns.Count);

			foreach (ToolBarButton but in this.toolBarControlSubs.Buttons)
			{
				but.Pushed = false;
			}
			
			this.toolBarShowHart.Pushed = true;
			
		}
		
		/// <summary>
		/// Takes the selected tab as current, commits the row through the CurrencyManager and the
		/// cell through the grid, then moves to row 0 and clears the current cell so no cell
		/// remains in edit mode.
		/// </summary>
		private void End_Edit_Modus()
		{
			this.c_tabPage_Current_Sub = (C_TabPage)this.tabControl_Subs.SelectedTab;
		
			// The CurrencyManager is found by the same DataSource and DataMember pair that
			// SetDataBinding set.
			CurrencyManager cm = (CurrencyManager)this.c_tabPage_Current_Sub.DataGrid.BindingContext[
										this.c_tabPage_Current_Sub.DataGrid.DataSource, this.c_tabPage_Current_Sub.DataGrid.DataMember]; 
    				
			// Picks the column style by the current cell's column within the table style named
			// after DataMember; a current cell at column 2 in "methods" gives that style's third
			// column.
			DataGridColumnStyle cs = this.c_tabPage_Current_Sub.DataGrid.TableStyles[this.c_tabPage_Current_Sub.DataGrid.DataMember].GridColumnStyles[this.c_tabPage_Current_Sub.DataGrid.CurrentCell.ColumnNumber];
		    cm.EndCurrentEdit();
			// The false argument ends the cell edit without aborting it, so the typed value is
			// kept.
			this.c_tabPage_Current_Sub.DataGrid.EndEdit(cs, this.c_tabPage_Current_Sub.DataGrid.CurrentRowIndex, false);
			
			// An empty table keeps its current cell; otherwise cmd_def moves to row 0, column 1
			// and every other table to row 0, column 0.
			if(cm.Count != 0)
				if(this.c_tabPage_Current_Sub.DataGrid.DataMember == "cmd_def")
		    		this.c_tabPage_Current_Sub.DataGrid.CurrentCell = new DataGridCell(0,1);
		    	else
		    		this.c_tabPage_Current_Sub.DataGrid.CurrentCell = new DataGridCell(0,0);				

			
			// For a non-empty table the grid ends with no current cell after the move to row 0.
			if((cm.Count) != 0)
			{
			    cm = (CurrencyManager)this.c_tabPage_Current_Sub.DataGrid.BindingContext[
										this.c_tabPage_Current_Sub.DataGrid.DataSource, this.c_tabPage_Current_Sub.DataGrid.DataMember];
				
				this.c_tabPage_Current_Sub.DataGrid.SetNoCurrentCell();
			}
		}
    }
}

/*
 * Shows and edits the briefDescription column of one DataRowView in a small tool window. The
 * constructor loads the row's text and places the window at the given X, just below the mouse;
 * closing it by OK or otherwise writes the cleaned text back into the row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace EntryTool
{
	public class F_Object_BriefDescription : System.Windows.Forms.Form {
    	private System.Windows.Forms.RichTextBox richTxtBoxBriefDescription;
    	private C_DataSet SUB_DS;
    	private string is_Object;
    	private Button OKbutton;
    	private DataRowView drv;
		public F_Object_BriefDescription(ref DataRowView is_row, ref C_DataSet sub_ds, int Xpos) {
			InitializeComponent();
			drv = is_row;
			SUB_DS = sub_ds;
			is_Object = is_row["object"].ToString().Trim();
			this.Text = "Brief Description for Object: " + is_Object;
			// The checked addition throws OverflowException if MousePosition.Y + 10 overflows int.
			Point point = new Point(Xpos, checked(Control.MousePosition.Y + 10));
			this.Location = point;
			this.richTxtBoxBriefDescription.Text = drv["briefDescription"].ToString();
		}

		private Container components = null;

		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.richTxtBoxBriefDescription = new System.Windows.Forms.RichTextBox();
			this.OKbutton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// richTxtBoxBriefDescription
			// 
			this.richTxtBoxBriefDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTxtBoxBriefDescription.Location = new System.Drawing.Point(0, 0);
			this.richTxtBoxBriefDescription.Name = "richTxtBoxBriefDescription";
			this.richTxtBoxBriefDescription.Size = new System.Drawing.Size(290, 74);
			this.richTxtBoxBriefDescription.TabIndex = 3;
			this.richTxtBoxBriefDescription.Text = "";
			// 
			// OKbutton
			// 
			this.OKbutton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.OKbutton.Location = new System.Drawing.Point(0, 74);
			this.OKbutton.Name = "OKbutton";
			this.OKbutton.Size = new System.Drawing.Size(290, 24);
			this.OKbutton.TabIndex = 4;
			this.OKbutton.Text = "OK";
			this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
			// 
			// F_Object_BriefDescription
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(290, 98);
			this.Controls.Add(this.richTxtBoxBriefDescription);
			this.Controls.Add(this.OKbutton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "F_Object_BriefDescription";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.ResumeLayout(false);

		}

		private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Newlines and semicolons become spaces and the ends are trimmed, so "a;\nb " is
			// stored as "a  b".
			string BriefDescription = this.richTxtBoxBriefDescription.Text.Replace("\n", " ");
			BriefDescription = BriefDescription.Replace(";", " ");
			BriefDescription = BriefDescription.Trim();
			drv["briefDescription"] = BriefDescription;
		}

		private void OKbutton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}

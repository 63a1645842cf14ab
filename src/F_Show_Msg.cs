/*
 * Shows a multi-line message in a read-only text box that fills the window and scrolls both ways
 * without wrapping. Its OK button, docked below, also answers Enter and closes the dialog with
 * DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EntryTool
{
	/// <summary>
	/// Modal dialog that shows the collected load report of a project: the readers' messages and
	/// the combo box warnings of every subsystem, read only and scrollable.
	/// </summary>
	public class F_Show_Msg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxMessage;
		private System.Windows.Forms.Button OKbutton;
		private System.ComponentModel.Container components = null;

		public F_Show_Msg(string message)
		{
			InitializeComponent();
			// The report ends its lines with "\n"; Lines joins them with the platform's line break.
			this.textBoxMessage.Lines = message.Split('\n');
			// Puts the caret at the start with nothing selected, so the text does not appear
			// highlighted when the dialog opens.
			this.textBoxMessage.Select(0, 0);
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
			this.textBoxMessage = new System.Windows.Forms.TextBox();
			this.OKbutton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxMessage
			// 
			this.textBoxMessage.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxMessage.Location = new System.Drawing.Point(0, 0);
			this.textBoxMessage.Multiline = true;
			this.textBoxMessage.Name = "textBoxMessage";
			this.textBoxMessage.ReadOnly = true;
			this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxMessage.Size = new System.Drawing.Size(592, 326);
			this.textBoxMessage.TabIndex = 1;
			this.textBoxMessage.Text = "";
			this.textBoxMessage.WordWrap = false;
			// 
			// OKbutton
			// 
			this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKbutton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.OKbutton.Location = new System.Drawing.Point(0, 326);
			this.OKbutton.Name = "OKbutton";
			this.OKbutton.Size = new System.Drawing.Size(592, 24);
			this.OKbutton.TabIndex = 0;
			this.OKbutton.Text = "OK";
			// 
			// F_Show_Msg
			// 
			this.AcceptButton = this.OKbutton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 350);
			this.Controls.Add(this.textBoxMessage);
			this.Controls.Add(this.OKbutton);
			this.MinimizeBox = false;
			this.Name = "F_Show_Msg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Opening Project - Messages";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

/*
 * A combo box that ignores key-up messages and moves its selection one item at a time with the Up
 * and Down arrow keys, stopping at the first and last item.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace EntryTool
{
	public class C_ComboBox : System.Windows.Forms.ComboBox
	{
		
		private const int WM_KEYUP = 0x0101;
		protected override void WndProc( ref System.Windows.Forms.Message theMessage ) 
		{
			// Key-up messages never reach the base handler, so key releases are dropped.
			if(theMessage.Msg == WM_KEYUP) 
			{

			}else
			{
				base.WndProc (ref theMessage);
			}	        
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if(msg.WParam.ToInt32() == (int)System.Windows.Forms.Keys.Down)
			{
				if (this.SelectedIndex < Items.Count -1)
					this.SelectedIndex = this.SelectedIndex +1;
				return true;
			}
			else if(msg.WParam.ToInt32() == (int)System.Windows.Forms.Keys.Up)
			{
				if (this.SelectedIndex > 0)
					this.SelectedIndex = this.SelectedIndex -1;
				return true;
			}
			else
				return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}

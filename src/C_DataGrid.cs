namespace EntryTool
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// DataGrid subclass that paints row numbers, selects the row on right-click, confirms row
	/// deletion, inserts blank rows at the cursor and sizes columns per table.
	/// </summary>
	public class C_DataGrid : System.Windows.Forms.DataGrid
	{
		public const int WM_LBUTTONDOWN = 0x201;
		public const int WM_LBUTTONUP = 0x202;

		[DllImport("user32.dll")]
		private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		public C_DataGrid()
		{
		}
		/// <summary>
		/// This method sets the current cell to null.
		/// </summary>
		public void SetNoCurrentCell()
		{
			// A down/up pair at client point (0,0) lands in the grid's top-left corner, outside
			// any cell, so no cell stays current.
			SendMessage(this.Handle, WM_LBUTTONDOWN, 0, 0);
			SendMessage(this.Handle, WM_LBUTTONUP, 0, 0);
		}
		/// <summary>
		/// This method clicks the row header of the given row.
		/// </summary>
		public void ClickRowHeader(int row)
		{
			SetNoCurrentCell();

			//Determine the coordinates of the arbitrary row header. The point  
			// is 4 pixels left of the first cell's edge, inside the row header,
			// and 4 pixels below the top of the row.
			Rectangle r = this.GetCellBounds(row, 0);
			// MakeLong packs x into the low word and y into the high word, the lParam layout of
			// mouse messages.
			int tmp = MakeLong(r.Left - 4, r.Top + 4); 
			SendMessage(this.Handle,WM_LBUTTONDOWN, 0, tmp);
			SendMessage(this.Handle,WM_LBUTTONUP, 0, tmp);   
		}
		private static int MakeLong(int LoWord, int HiWord) 
		{
			// Masking LoWord to 16 bits keeps a negative x from setting the high word; e.g. (10,
			// 20) gives 0x0014000A.
			return (HiWord << 16) | (LoWord & 0xffff);
		}

		/***********************************************************
		 This method calculates the column sizes so that all columns
		 fit 100% acrosss the data-grid-witdh
		************************************************************/
		public void SizeEqually( DataGridTableStyle ts, int cols)
		{
			if ( ts == null) return;

			// Row header width (the 50 set in C_TabPage), the grid's border and a pixel to spare,
			// so the rounded-up columns never fill the cell area exactly; 18 more pixels are
			// reserved for a vertical scrollbar.
			int rowHeaderWidth = 55;
			int extraSpace = 0;

			//Is datagrid to small?
			if ( this.Size.Width - rowHeaderWidth - 18 > 0 )
				extraSpace = this.Size.Width - rowHeaderWidth - 18; //add 18 extra for the thin scrollbar that might show
            
			int colWidth = 0;
			GridColumnStylesCollection gs = ts.GridColumnStyles;

			if ( ts.MappingName.ToString() == "objects")
			{
				int tmp = 0;

				// The remainder is added before halving, so an odd leftover rounds up; e.g.
				// extraSpace 541 gives 201 left, colWidth (201+1)/2 = 101.
				tmp = (extraSpace - 340) % 2;	//340 == sizeof columns direction,T_DATA_OBJECT,objectCount,storageQualifier
				// With less than 340 pixels to spare this becomes negative.
				colWidth = ((extraSpace - 340 + tmp)/2);

				gs["direction"].Width = 75;
				gs["T_DATA_OBJECT"].Width = 100; 
				gs["objectCount"].Width = 65; 
				gs["storageQualifier"].Width = 100;
				gs["object"].Width = colWidth;
				gs["dataClass"].Width = colWidth;

			}
			else if ( ts.MappingName.ToString() == "cmd_def")
			{
				int tmp = 0;
				// The six fixed widths below add up to 315; the rest is split three ways, rounding
				// up.
				tmp = (extraSpace - 315) % 3;	//315 == const sizeof columns command,slotCode,order,conversion,isslot,type
				colWidth = ((extraSpace - 315 + tmp)/3);

				gs["command"].Width = 55;
				gs["slotCode"].Width = 50;
				gs["order"].Width = 35;
				gs["conversion"].Width = 75;
				gs["isslot"].Width = 35;
				gs["type"].Width = 65;
				gs["subsystem"].Width = colWidth;
				gs["object"].Width = colWidth;
				gs["attribute"].Width = colWidth;

			}
			else
			{
				int tmp = 0;
				// cols must be nonzero and no larger than the number of column styles, or the
				// modulo or the indexer throws.
				tmp = extraSpace % cols;
				colWidth = ((extraSpace + tmp)/cols);

				for(int i=0;i<cols;i++)
				{
					gs[i].Width = colWidth;
				}
			}

			return;
		}

		private void DeleteLastRow(DataRowView last_row_del)
		{
			//check to see if the last row and delete it if it is
			int counter = 0;
			bool delete = false;

			//is user trying to delete only entry in table?
			while ( counter < last_row_del.Row.ItemArray.Length)
			{
				// A row counts as empty only when every field trims to an empty string; one
				// non-blank field keeps it.
				if ( last_row_del.Row[counter].ToString().Trim() == System.String.Empty)
					delete = true;
				else
				{
					delete = false;
					break;
				}
				counter++;
			}
		
			if ( delete == true)
				last_row_del.Delete();
		}
		public void DelteCurrentRow()
		{
			DialogResult answer = MessageBox.Show("Are you sure that you want to delete this Row?",Application.ProductName,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if ( answer == DialogResult.No) return;

			// EndCurrentEdit commits pending edits first, so the row deleted is the one shown as
			// current.
			CurrencyManager cm = this.BindingContext[this.DataSource, this.DataMember] as CurrencyManager;
			cm.EndCurrentEdit();
			DataRowView dv = (DataRowView)cm.Current;
			dv.Delete();
		}
		public void NewRowAtCurrentIndex()
		{
			C_DataSet ds = (C_DataSet)this.DataSource;
			C_DataTable dt = (C_DataTable)ds.Tables[this.DataMember];

			DataRow dr;
			dr = dt.NewRow();

			dt.Rows.Add(dr);
			// AcceptChanges right after Add marks the new row Unchanged; CsvTableHasChanges is
			// then set by hand to keep the table flagged as modified.
			dt.AcceptChanges();
			dt.CsvTableHasChanges = true;

			// Values are shifted down one row from the bottom up to the cursor, and the cursor row
			// is blanked, so the blank appears at the current index.
			if ( this.CurrentRowIndex != 0 )
			{
				for ( int x = dt.Rows.Count ; x >= this.CurrentRowIndex ; x--)
				{
					foreach ( DataColumn col in dt.Columns)
					{
						//unless we're at the bottom of the table - skip one above this index
						if ( x == this.CurrentRowIndex)
							dt.Rows[x][col]= "";
						else
							dt.Rows[x-1][col] = dt.Rows[x-2][col];
					}
				}
			}
			else
			{
				for ( int x = dt.Rows.Count ; x > this.CurrentRowIndex ; x--)
				{
					foreach ( DataColumn col in dt.Columns)
					{
						//unless we're at the bottom of the table - skip one above this index
						if ( x-1 == this.CurrentRowIndex)
							dt.Rows[x-1][col] = "";
						else
							dt.Rows[x-1][col] = dt.Rows[x-2][col];
					}
				}
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			bool selecting_object_in_def_nav = false;
			Point anchor_pos = this.PointToScreen(Point.Empty);
			Point mouse_pos = Control.MousePosition;

			//check if the mouse is really located over the popup not over the datagrid
			if ( mouse_pos.X > anchor_pos.X && mouse_pos.Y > anchor_pos.Y && mouse_pos.X < anchor_pos.X + this.Width 
				&& mouse_pos.Y < anchor_pos.Y + this.Height)
				selecting_object_in_def_nav = true;

			//if you are not selecting an obect in the assembler def window , then update the datagrid
			if (!selecting_object_in_def_nav ) 
			{
				//update the edited row before someone has clicked somewhere else and then use endedit with success = false
				CurrencyManager cm = this.BindingContext[this.DataSource, this.DataMember] as CurrencyManager ;

                // The column style is read before EndCurrentEdit while CurrentCell still names the
                // edited column.
                DataGridColumnStyle CurColStyle = (this.TableStyles[this.DataMember]).GridColumnStyles[this.CurrentCell.ColumnNumber];
				cm.EndCurrentEdit();
				EndEdit(CurColStyle,this.CurrentRowIndex,false);

				// The current cell is moved to the first row (column 1 for cmd_def), then cleared,
				// so no cell is left in edit mode.
				if ( cm.Count != 0)
				{
					if ( this.DataMember == "cmd_def")
						this.CurrentCell = new DataGridCell(0,1);
					else
						this.CurrentCell = new DataGridCell(0,0);
					SetNoCurrentCell();
				}
				base.OnLeave (e);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{

			IntPtr hWnd = msg.WParam;

			//ask for confirmation when the delete key is pressed on a selected row
			if(hWnd.ToInt32() == (int)Keys.Delete)
			{
				if ( this.IsSelected(this.CurrentRowIndex) == true)
				{
					DialogResult answer = MessageBox.Show("Are you sure that you want to delete this Row?",Application.ProductName,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					// Returning true swallows the key, so the selected row is not deleted.
					if ( answer == DialogResult.No) 
						return true;
					else
						return base.ProcessCmdKey (ref msg, keyData);
				}
				return base.ProcessCmdKey (ref msg, keyData);
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			//size down
			MouseEventArgs down_left = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left,e.Clicks,e.X,e.Y,e.Delta);
			MouseEventArgs down_right = new MouseEventArgs(System.Windows.Forms.MouseButtons.Right,e.Clicks,e.X,e.Y,e.Delta);

			//get Hitinfo
			DataGrid.HitTestInfo hit = HitTest(new Point(e.X,e.Y));
			// Row height resizing is blocked by not passing the press to the base class.
			if ( hit.Type == DataGrid.HitTestType.RowResize ) 
			{
				//user is trying to resize the vertical height of each record , do not allow
				return;
			}

			switch (e.Button)
			{
                case System.Windows.Forms.MouseButtons.Right: //press mouse right button
					//this would make Set the current cell that has just recently been clicked
					base.OnMouseDown(down_left);
					base.OnMouseDown(down_right);
					
					//now set the new current cell of the row header to the selected row
					if ( hit.Row !=-1)
						this.ClickRowHeader(this.BindingContext[this.DataSource, this.DataMember].Position);

					break;

                case System.Windows.Forms.MouseButtons.Left: //Left mouse button

					//this do the regular OnMouseDown event until I overide the event manually
					base.OnMouseDown(down_left);
					// Hit test repeated after the base handler, which may have scrolled or changed
					// the layout.
					hit = HitTest(new Point(e.X,e.Y));

					if ( hit.Type == DataGrid.HitTestType.RowHeader)
						this.SetNoCurrentCell();

					break;
			} //end switch
	
			return;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// Hit test at a fixed point near the top-left of the data area finds the first visible
			// row.
			DataGrid.HitTestInfo ht = this.HitTest(52,43);

			int row_start = ht.Row;

			if ( row_start < 0 )
				row_start = 0;

            // Every row is assumed to have the first visible row's height plus a one-pixel grid
            // line.
            int tmp = this.GetCellBounds(row_start, 0).Height + 1;
			int Top	= this.GetCellBounds(row_start,0).Top+2 ;
			CurrencyManager cm = (CurrencyManager) this.BindingContext[this.DataSource, this.DataMember];

			while ( Top < Height && row_start < cm.Count)
			{
				string row_num = String.Format("{0}",(row_start+1) );
				// Numbers are 1-based and drawn at x = 22 inside the row header.
				e.Graphics.DrawString (row_num, this.Font, Brushes.Black, 22, Top);

				Top += tmp;
				row_start++;
			}
		}
	}//end class C_DataGrid
}//end namespace

using System;
using System.Windows.Forms;

namespace SignalStudio.Forms
{
	/// <summary>
	/// MyDataGrid is the same as MicrosoftDataGrid but it handles the enter 
	/// key differently.  The MyDataGrid will cause the selected field to stay 
	/// on the current field.  The DataSource needs to be set to table.
	/// </summary>
	public class MyDataGrid : DataGrid
	{
		public MyDataGrid()
		{
		}
		/// <summary>
		/// MyDataGrid may want to process some keys differently but we want 
		/// the rest to have normal operation.
		/// </summary>
		/// <param name="msg">Windows Message</param>
		/// <param name="keyData">last key pressed</param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Enter: // Return key or Enter key on keypad
					// since we are done leaving the cell, we want to restore the focus
					// to the same cell but on the correct column we need to jump to the 
					// last column and back to the original.
					// this does not work if the first column is readonly
					try
					{
						DataGridCell cells = this.CurrentCell;
						// Assumes the first table style maps the grid's columns; any failure here
						// is swallowed below.
						DataGridColumnStyle columnstyle = this.TableStyles[0].GridColumnStyles[cells.ColumnNumber];
						if (!columnstyle.ReadOnly)
						{
							int col = cells.ColumnNumber - 1;
							// Column zero has no left neighbour, so the move then targets its right
							// neighbour.
							if (col < 0)
							{
							    col = 1;
							}
							// Stepping away and back makes the grid leave the edited cell while
							// the selection stays on it.
							this.CurrentCell = new DataGridCell(cells.RowNumber,col);
							this.CurrentCell = cells;
						}
					}
					catch(Exception)
					{
					}
					// Enter is always consumed, even when the move failed, so the grid never
					// advances a row.
					return true;
				case Keys.Subtract: // Minus key on keypad
					// Keypad minus is raised as a KeyPress of '-' rather than handled as a command
					// key.
					KeyPressEventArgs e = new KeyPressEventArgs('-');
					this.OnKeyPress(e);
					return true;
				default:
					return base.ProcessCmdKey(ref msg, keyData);		
			}
		}
	}
}

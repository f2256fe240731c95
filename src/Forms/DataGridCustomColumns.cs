/*
 * Provides three DataGrid column styles that mark rows with a red background and can lock single
 * rows against editing; two of them edit through a combo box. Each column reads a bool property of
 * the current row item through the grid's CurrencyManager, using the names in
 * EmphasizedCtrlMappingName and SelectiveReadOnlyCtrlMappingName. Paint colours the cell from
 * those values, and Edit either hands focus back to the grid or shows an editor. Each combo column
 * places its one hidden myComboBox over the cell in Edit and sets its selection from the cell
 * value. It then writes the user's choice back from SelectedIndexChanged, using the row and
 * manager stored in Edit. myComboBox remaps arrows, Enter, Space and Tab so they act as dropdown
 * toggles or grid navigation.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SignalStudio.Component;

namespace SignalStudio.Forms
{
	/// <summary>
	/// Column whose cells are edited by choosing from m_combo; with a DataTable source, Paint shows
	/// the DisplayMember text for the stored ValueMember value, and otherwise it shows the raw
	/// value.
	/// </summary>
	public class DataGridComboBoxColumns : DataGridTextBoxColumn
	{
		/// <summary>
		/// One editor reused for every row of this column; Edit adds it to the grid's Controls the
		/// first time, and cboColumn_Leave removes it again.
		/// </summary>
		private myComboBox m_combo;
		private object m_dataSource;
		private string m_displayMember;
		private string m_valueMember;
		/// <summary>
		/// Row and manager captured in Edit so SelectedIndexChanged knows where to write;
		/// m_currencyManager stays null until Edit has finished setting the selection.
		/// </summary>
		private int m_iRowNum;
		private CurrencyManager m_currencyManager;
		/// <summary>
		/// The style the caller asked for, which may differ from the combo's actual style (see
		/// DropDownStyle).
		/// </summary>
		private ComboBoxStyle m_ComboBoxStyle;

		/// <summary>
		/// Chains to the parameterless constructor first so m_combo exists before the setters below
		/// pass the values on to it.
		/// </summary>
		public DataGridComboBoxColumns(object dataSource, string displayMember, string valueMember)
			: this()
		{
			DataSource = dataSource;
			DisplayMember = displayMember;
			ValueMember = valueMember;
		}

		private string m_emphasizedCellCtrlMappingName  = null;	//	この名前のコントロールにセットされたTrueまたはFalseの値によってセルを強調するか否かを決める。
		private string m_SelectiveReadOnlyCtrlMappingName  = null;	//	この名前のコントロールにセットされたTrueまたはFalseの値によって、コントロール毎のReadOnly属性をセルユニットに設定する。
		private Brush	m_backBrush	= null;
		private Brush	m_foreBrush	= null;
		/// <summary>
		/// True while m_combo is in the grid's Controls collection; Edit sets it and
		/// cboColumn_Leave clears it.
		/// </summary>
		private bool	m_IsComboBoxMapped	= false;

		public DataGridComboBoxColumns()
		{
			m_combo = new myComboBox();

			// Goes through the property so a DropDownList request becomes DropDown plus key
			// suppression.
			this.DropDownStyle = ComboBoxStyle.DropDownList;

			m_combo.Leave += new EventHandler(cboColumn_Leave);
			m_combo.KeyPress += new KeyPressEventHandler(cboColumn_KeyPress);
			m_combo.SelectedIndexChanged += new EventHandler(cboColumn_SelectedIndexChanged);
			m_combo.Visible = false;
		}

		public ComboBoxStyle DropDownStyle
		{
			get
			{
				return m_ComboBoxStyle;
			}
			set
			{
				// DropDownList is emulated: the combo stays DropDown and myComboBox swallows every
				// key its switch does not list, so the text cannot be typed over while arrows and
				// dropdown keys still work.
				if (value == ComboBoxStyle.DropDownList)
				{
					m_combo.IgnoreKeyEditing = true;
					m_combo.DropDownStyle = ComboBoxStyle.DropDown;
				}
				else
				{
					m_combo.IgnoreKeyEditing = false;
					m_combo.DropDownStyle = value;
				}
				m_ComboBoxStyle = value;
			}
		}

		/// <summary>
		/// Write-only; the same object is kept for Paint's DataTable lookup and also given to the
		/// combo as its list.
		/// </summary>
		public object DataSource
		{
			set
			{
				m_dataSource = value;
				m_combo.DataSource = this.m_dataSource;
			}
		}

		public string DisplayMember
		{
			set
			{
				m_displayMember = value;
				m_combo.DisplayMember = this.m_displayMember;
			}
		}

		public string ValueMember
		{
			set
			{
				m_valueMember = value;
				m_combo.ValueMember = this.m_valueMember;
			}
		}

		public string EmphasizedCtrlMappingName
		{
			get
			{
				return m_emphasizedCellCtrlMappingName;
			}
			set
			{
				m_emphasizedCellCtrlMappingName = value;
			}
		}
		/// <summary>
		/// Reads the bool property named by EmphasizedCtrlMappingName from the row item at rowNum,
		/// through the grid's own CurrencyManager rather than the one Paint or Edit receives. Any
		/// exception gives false: an unknown name (pd is null), a value that is not a bool, or a
		/// row index out of range.
		/// </summary>
		private bool IsEmphasizedCell(int rowNum)
		{
			if(m_emphasizedCellCtrlMappingName == null)	return false;
			try
			{
				CurrencyManager cm = null;
				string emphasizedCellCtrlMappingName = m_emphasizedCellCtrlMappingName;
				DataGrid dg = DataGridTableStyle.DataGrid;
				cm = dg.BindingContext[dg.DataSource, dg.DataMember] as CurrencyManager;
				if(cm == null)	return false;
				PropertyDescriptor pd = cm.GetItemProperties()[emphasizedCellCtrlMappingName];
				bool b = (bool)pd.GetValue(cm.List[rowNum]);
				return b;
			}
			catch
			{}
			return false;
		}
		public string SelectiveReadOnlyCtrlMappingName
		{
			get	{return m_SelectiveReadOnlyCtrlMappingName;}
			set	{m_SelectiveReadOnlyCtrlMappingName = value;}
		}
		/// <summary>
		/// Same lookup as IsEmphasizedCell, for the property named by
		/// SelectiveReadOnlyCtrlMappingName; true blocks editing for that row only.
		/// </summary>
		private bool IsSelectiveReadOnly(int rowNum)
		{
			if(m_SelectiveReadOnlyCtrlMappingName == null)	return false;
			try
			{
				CurrencyManager cm = null;
				string selectiveReadOnlyCtrlMappingName = m_SelectiveReadOnlyCtrlMappingName;
				DataGrid dg = DataGridTableStyle.DataGrid;
				cm = dg.BindingContext[dg.DataSource, dg.DataMember] as CurrencyManager;
				if(cm == null)	return false;
				PropertyDescriptor pd = cm.GetItemProperties()[selectiveReadOnlyCtrlMappingName];
				bool b = (bool)pd.GetValue(cm.List[rowNum]);
				return b;
			}
			catch
			{}
			return false;
		}
		/// <summary>
		/// True when the bound list refuses edits or when the column, its table style or the grid
		/// is ReadOnly. An IBindingList is read-only when AllowEdit is false, any other list when
		/// IList.IsReadOnly is true, and a null list counts as editable.
		/// </summary>
		private bool RealReadOnly
		{
			get
			{
				bool b = false;
				DataGrid dg = DataGridTableStyle.DataGrid;
				CurrencyManager mgr = (CurrencyManager)dg.BindingContext[dg.DataSource, dg.DataMember] ;
				if(mgr.List == null){
					b = false;
				}else if(mgr.List is IBindingList){
					b = !((IBindingList)mgr.List).AllowEdit;
				}else{
					b = mgr.List.IsReadOnly;
				}
				return b || this.ReadOnly || this.DataGridTableStyle.ReadOnly || dg.ReadOnly;
			}
		}


		/// <summary>
		/// Shows m_combo over the cell unless editing is refused; a refusal returns focus to the
		/// grid, so no editor appears.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			if(m_IsComboBoxMapped == false)
			{
				m_IsComboBoxMapped = true;
				this.DataGridTableStyle.DataGrid.Controls.Add(m_combo); //	just b/c is the 1st time, needs to add it.
				// Under Mono a hidden control is not handed its parent's binding context, and the
				// combo would then never list its data source.
				m_combo.BindingContext = this.DataGridTableStyle.DataGrid.BindingContext;
			}
			// The editor's background follows the same emphasis rule as Paint, so the red stays
			// visible while editing.
			if(IsEmphasizedCell(rowNum))
			{
				m_combo.BackColor = Color.Red;
			}
			else
			{
				m_combo.BackColor = SystemColors.Window;
			}
			// A selected row is not edited in place; focus goes back to the grid.
			if(this.DataGridTableStyle.DataGrid.IsSelected(rowNum))
			{
				this.DataGridTableStyle.DataGrid.Focus();
				return;
			}
			// Both whole-column read-only and the per-row flag keep the editor hidden.
			if(RealReadOnly || IsSelectiveReadOnly(rowNum))
			{
				this.DataGridTableStyle.DataGrid.Focus();
				return;
			}
			m_iRowNum = rowNum;
			// No row is written while the cell's own value is shown; the manager is set after.
			m_currencyManager = null;
			// The combo takes the base column's TextBox font, so edited text matches painted
			// cells.
			m_combo.Font = TextBox.Font;
			object colValue = GetColumnValueAtRow(source, rowNum);
			m_combo.Bounds = bounds;
			// BeginUpdate and EndUpdate bracket moving, showing and selecting, so the combo is not
			// redrawn between those steps.
			m_combo.BeginUpdate();
			m_combo.Visible = true;
			// An empty (DBNull) cell shows the first item instead of no selection, and stays
			// empty until the user chooses.
			if(colValue.GetType() != typeof(System.DBNull))
			{
				m_combo.SelectedValue = colValue;
			}
			else
			{
				m_combo.SelectedIndex = 0;
			}

			m_combo.EndUpdate();
			// Setting the manager only now means later selection changes, which come from the
			// user, are written to row m_iRowNum.
			m_currencyManager = source;
			m_combo.Focus();
		}
	
		/// <summary>
		/// Hides the editor and takes it out of the grid, resetting m_IsComboBoxMapped so the next
		/// Edit adds it again.
		/// </summary>
		public void cboColumn_Leave(object sender, System.EventArgs e)
		{
			if(m_IsComboBoxMapped == true)
			{
				m_IsComboBoxMapped = false;
				this.DataGridTableStyle.DataGrid.Controls.Remove(m_combo);
			}
			m_combo.Visible = false;
		}
	
		/// <summary>
		/// Writes the combo's SelectedValue into the row stored by Edit; any exception from the
		/// write is swallowed.
		/// </summary>
		public void cboColumn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			object colValue = m_combo.SelectedValue;
			try
			{
				SetColumnValueAtRow(m_currencyManager, m_iRowNum, colValue);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Leaves the key unhandled so the combo processes it as usual.
		/// </summary>
		public void cboColumn_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = false;
		}

		/// <summary>
		/// Background order: red for an emphasized row, control grey for a row flagged read-only,
		/// otherwise the grid's brush. A brush set through backgroundColour or foregroundColour
		/// replaces whichever brush was chosen.
		/// </summary>
		protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			if(IsEmphasizedCell(rowNum))
			{
				backBrush = System.Drawing.Brushes.Red;
			}
			else if(IsSelectiveReadOnly(rowNum))
			{
				backBrush = SystemBrushes.Control;
			}
			// Drawn when a DataTable source has no row matching the cell value.
			string text = "???";
			DataRow[] dra;
			object cellValue = GetColumnValueAtRow(source, rowNum);
			Type cellValueType = cellValue.GetType();
			// A DataTable source maps the cell's value to its display text.
			if(!(m_dataSource is DataTable))
			{
				text = Convert.ToString(cellValue);
			}
			else
			{
				// Example: ValueMember "Id" and a cell value of 3 give the filter "Id = 3", and
				// the first matching row's DisplayMember column supplies the text. A DBNull cell
				// uses the first row that Select() returns.
				if(cellValueType != typeof(DBNull))
					dra = ((DataTable)m_dataSource).Select(m_valueMember + " = " + cellValue.ToString());
				else
					dra = ((DataTable)m_dataSource).Select();

				if(dra.Length > 0)
					text = dra[0][m_displayMember].ToString();
			}
			Rectangle r = bounds;
			if(m_backBrush == null)
				g.FillRectangle(backBrush, r);
			else
				g.FillRectangle(m_backBrush, r);
			// Text is drawn 2 pixels below the top of the cell.
			r.Y += 2;
			if(m_foreBrush == null)
				g.DrawString(text, TextBox.Font, foreBrush, r);
			else
				g.DrawString(text, TextBox.Font, m_foreBrush, r);
		}

		/// <summary>
		/// Write-only; Color.Transparent clears the override so Paint uses the brush it chose. Any
		/// other colour replaces that brush on every row, red emphasis included.
		/// </summary>
		public Color backgroundColour
		{
			set
			{
				if(value == Color.Transparent)
					m_backBrush = null;
				else
					m_backBrush	= new SolidBrush(value);
			}
		}

		/// <summary>
		/// Same rule for the text brush.
		/// </summary>
		public Color foregroundColour
		{
			set
			{
				if(value == Color.Transparent)
					m_foreBrush = null;
				else
					m_foreBrush	= new SolidBrush(value);
			}
		}
	}


	/// <summary>
	/// ComboBox with grid-friendly keys: arrows move through items while the list is open, and
	/// Enter and Space toggle the list or leave the cell. When IgnoreKeyEditing is set, every key
	/// its switch does not list is consumed.
	/// </summary>
	internal class myComboBox : System.Windows.Forms.ComboBox
	{
		private bool m_ignoreKeyInput;

		internal myComboBox()
		{
			m_ignoreKeyInput = false;
		}

		internal bool IgnoreKeyEditing
		{
			get	{return m_ignoreKeyInput;}
			set	{m_ignoreKeyInput = value;}
		}

		/// <summary>
		/// Wraps past the end: with 3 items, index 2 goes to 0, and -1 (no selection) also goes to
		/// 0.
		/// </summary>
		internal void SelectNextIndex()
		{
			SelectedIndex = (SelectedIndex + 1) % Items.Count;
		}

		/// <summary>
		/// Wraps the other way: with 3 items, index 0 gives (0 - 1 + 3) % 3 = 2.
		/// </summary>
		internal void SelectPrevIndex()
		{
			SelectedIndex = (SelectedIndex - 1 + Items.Count) % Items.Count;
		}

		/// <summary>
		/// Returning true marks the key as consumed. Up and Down move the selection only while the
		/// list is dropped; otherwise the base handles them.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool tr = true;
			switch(keyData)
			{
				case Keys.Up:				if (DroppedDown) {SelectPrevIndex();  return tr;} else return base.ProcessCmdKey(ref msg, keyData);
				case Keys.Down:				if (DroppedDown) {SelectNextIndex();  return tr;} else return base.ProcessCmdKey(ref msg, keyData);
				case Keys.Right:			
				// Left and Right, and Tab, Shift+Tab, PageUp, PageDown, Home and End while the
				// list is closed, go to ProcessKeyMessage instead of the base command-key
				// handling.
				case Keys.Left:				return base.ProcessKeyMessage(ref msg);
				case Keys.Tab: 				
				case Keys.PageDown: 		
				case Keys.PageUp: 			
				case Keys.Home: 			
				case Keys.End:				
				case Keys.Shift|Keys.Tab:	if (DroppedDown) return base.ProcessCmdKey(ref msg, keyData); else return base.ProcessKeyMessage(ref msg);
				// Enter closes an open list; with the list closed it is rewritten as Tab and
				// passed to ProcessDialogKey, so it moves focus as Tab would.
				case Keys.Enter: 			if (DroppedDown) {DroppedDown ^= tr; return tr;} else {keyData = Keys.Tab; return ProcessDialogKey(keyData);}
				// Space and Alt+Down toggle the list open or closed and are consumed.
				case Keys.Space: 			DroppedDown ^= tr; return tr;
				case Keys.Alt|Keys.Down : 	DroppedDown ^= tr; return tr;
				// Any other key is consumed without effect when IgnoreKeyEditing is set, which
				// keeps the text of an emulated DropDownList fixed.
				default :					if (m_ignoreKeyInput) return tr; else return base.ProcessCmdKey(ref msg, keyData);
			}
		}
	}

	/// <summary>
	/// Combo column whose choices vary by row: a row property named by TableMappingName selects
	/// which EnumulateElements entry supplies the items. Paint shows the stored value as plain
	/// text, without a display lookup.
	/// </summary>
	public class DataGridMultiComboBoxColumns : DataGridTextBoxColumn
	{
		
		private myComboBox m_combo;
		/// <summary>
		/// Candidate item lists; Edit picks one for each row by TableName.
		/// </summary>
		private EnumulateElements[] m_dataSource;
		private string m_displayMember;
		private string m_valueMember;
		private int m_iRowNum;
		private CurrencyManager m_currencyManager;
		private ComboBoxStyle m_ComboBoxStyle;

		public DataGridMultiComboBoxColumns(EnumulateElements[] dataSource, string displayMember, string valueMember)
			: this()
		{
			DataSource = dataSource;
			DisplayMember = displayMember;
			ValueMember = valueMember;
		}

		private string m_TableMappingName = null;
		private string m_emphasizedCellCtrlMappingName  = null;	//	この名前のコントロールにセットされたTrueまたはFalseの値によってセルを強調するか否かを決める。
		private string m_SelectiveReadOnlyCtrlMappingName  = null;	//	この名前のコントロールにセットされたTrueまたはFalseの値によって、コントロール毎のReadOnly属性をセルユニットに設定する。
		private Brush	m_backBrush	= null;
		private Brush	m_foreBrush	= null;
		private bool	m_IsComboBoxMapped	= false;
		/// <summary>
		/// Set while Edit rebinds the combo and sets its selection, so those selection changes are
		/// not written back to the row.
		/// </summary>
		bool	m_ignoreComboValueUpdate = false;

		public DataGridMultiComboBoxColumns()
		{
			m_combo = new myComboBox();

			this.DropDownStyle = ComboBoxStyle.DropDownList;

			m_combo.Leave += new EventHandler(cboColumn_Leave);
			m_combo.KeyPress += new KeyPressEventHandler(cboColumn_KeyPress);
			m_combo.SelectedIndexChanged += new EventHandler(cboColumn_SelectedIndexChanged);
			m_combo.Visible = false;
		}

		public ComboBoxStyle DropDownStyle
		{
			get
			{
				return m_ComboBoxStyle;
			}
			set
			{
				if (value == ComboBoxStyle.DropDownList)
				{
					m_combo.IgnoreKeyEditing = true;
					m_combo.DropDownStyle = ComboBoxStyle.DropDown;
				}
				else
				{
					m_combo.IgnoreKeyEditing = false;
					m_combo.DropDownStyle = value;
				}
				m_ComboBoxStyle = value;
			}
		}

		/// <summary>
		/// Until Edit picks a table, the combo shows the first entry's Items; a null array leaves
		/// the combo's list as it was.
		/// </summary>
		public EnumulateElements[] DataSource
		{
			set
			{
				m_dataSource = value;
				if(m_dataSource != null)
				{
					m_combo.DataSource = m_dataSource[0].Items;
				}
			}
		}

		public string DisplayMember
		{
			set
			{
				m_displayMember = value;
				m_combo.DisplayMember = this.m_displayMember;
			}
		}

		public string ValueMember
		{
			set
			{
				m_valueMember = value;
				m_combo.ValueMember = this.m_valueMember;
			}
		}

		public string EmphasizedCtrlMappingName
		{
			get
			{
				return m_emphasizedCellCtrlMappingName;
			}
			set
			{
				m_emphasizedCellCtrlMappingName = value;
			}
		}
		private bool IsEmphasizedCell(int rowNum)
		{
			if(m_emphasizedCellCtrlMappingName == null)	return false;
			try
			{
				CurrencyManager cm = null;
				string emphasizedCellCtrlMappingName = m_emphasizedCellCtrlMappingName;
				DataGrid dg = DataGridTableStyle.DataGrid;
				cm = dg.BindingContext[dg.DataSource, dg.DataMember] as CurrencyManager;
				if(cm == null)	return false;
				PropertyDescriptor pd = cm.GetItemProperties()[emphasizedCellCtrlMappingName];
				bool b = (bool)pd.GetValue(cm.List[rowNum]);
				return b;
			}
			catch
			{}
			return false;
		}

		/// <summary>
		/// Name of the row-item property whose string value GetComboTable matches against
		/// TableName.
		/// </summary>
		public string TableMappingName
		{
			get
			{
				return m_TableMappingName;
			}
			set
			{
				m_TableMappingName = value;
			}
		}
		/// <summary>
		/// Reads the string property named by TableMappingName from the row at rowNum and returns
		/// the first m_dataSource entry with an equal TableName. Returns null when either setting
		/// is null, nothing matches, or the lookup throws.
		/// </summary>
		private EnumulateElements GetComboTable(int rowNum)
		{
			if(TableMappingName == null)	return null;
			if(m_dataSource == null)	return null;

			try
			{
				CurrencyManager cm = null;
				string tableMappingName = TableMappingName;
				DataGrid dg = DataGridTableStyle.DataGrid;
				cm = dg.BindingContext[dg.DataSource, dg.DataMember] as CurrencyManager;
				if(cm == null)	return null;
				PropertyDescriptor pd = cm.GetItemProperties()[tableMappingName];
				string str = (string)pd.GetValue(cm.List[rowNum]);
				EnumulateElements table = null;
				for(int i = 0; i < m_dataSource.Length; i++)
				{
					table = m_dataSource[i];
					if(table.TableName == str)	return table;
				}
			}
			catch
			{}
			return null;
		}
		public string SelectiveReadOnlyCtrlMappingName
		{
			get	{return m_SelectiveReadOnlyCtrlMappingName;}
			set	{m_SelectiveReadOnlyCtrlMappingName = value;}
		}
		private bool IsSelectiveReadOnly(int rowNum)
		{
			if(m_SelectiveReadOnlyCtrlMappingName == null)	return false;
			try
			{
				CurrencyManager cm = null;
				string selectiveReadOnlyCtrlMappingName = m_SelectiveReadOnlyCtrlMappingName;
				DataGrid dg = DataGridTableStyle.DataGrid;
				cm = dg.BindingContext[dg.DataSource, dg.DataMember] as CurrencyManager;
				if(cm == null)	return false;
				PropertyDescriptor pd = cm.GetItemProperties()[selectiveReadOnlyCtrlMappingName];
				bool b = (bool)pd.GetValue(cm.List[rowNum]);
				return b;
			}
			catch
			{}
			return false;
		}

		private bool RealReadOnly
		{
			get
			{
				bool b = false;
				DataGrid dg = DataGridTableStyle.DataGrid;
				CurrencyManager mgr = (CurrencyManager)dg.BindingContext[dg.DataSource, dg.DataMember] ;
				if(mgr.List == null){
					b = false;
				}else if(mgr.List is IBindingList){
					b = !((IBindingList)mgr.List).AllowEdit;
				}else{
					b = mgr.List.IsReadOnly;
				}
				return b || this.ReadOnly || this.DataGridTableStyle.ReadOnly || dg.ReadOnly;
			}
		}
		/// <summary>
		/// Unlike the single-table column, this sets m_currencyManager before changing the
		/// selection, so m_ignoreComboValueUpdate is what stops those changes from being written.
		/// The combo is added to the grid once and stays there; Leave only hides it.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			if(m_IsComboBoxMapped == false)
			{
				m_IsComboBoxMapped = true;
				this.DataGridTableStyle.DataGrid.Controls.Add(m_combo); //	just b/c is the 1st time, needs to add it.
				// As in the single-table column: under Mono the hidden combo needs the grid's
				// binding context to list its data source.
				m_combo.BindingContext = this.DataGridTableStyle.DataGrid.BindingContext;
			}
			if(IsEmphasizedCell(rowNum))
			{
				m_combo.BackColor = Color.Red;
			}
			else
			{
				m_combo.BackColor = SystemColors.Window;
			}
			m_combo.Bounds = bounds;

			if(this.DataGridTableStyle.DataGrid.IsSelected(rowNum))
			{
				this.DataGridTableStyle.DataGrid.Focus();
				return;
			}
			if(RealReadOnly || IsSelectiveReadOnly(rowNum))
			{
				this.DataGridTableStyle.DataGrid.Focus();
				return;
			}
			// A row without a matching item table cannot be edited; focus returns to the grid.
			EnumulateElements table = GetComboTable(rowNum);
			if(table == null)
			{
				this.DataGridTableStyle.DataGrid.Focus();
				return;
			}

			m_iRowNum = rowNum;
			m_currencyManager = source;
			m_combo.Font = TextBox.Font;
			object colValue = GetColumnValueAtRow(source, rowNum);
			m_combo.Bounds = bounds;
			m_combo.BeginUpdate();
			m_ignoreComboValueUpdate = true;
			// The combo is rebound to this row's list on every edit, and ValueMember is assigned
			// again for the new list before SelectedValue is set.
			m_combo.DataSource = table.Items;
			m_combo.ValueMember = this.m_valueMember;

			m_combo.Visible = true;
			if(colValue.GetType() != typeof(System.DBNull))
			{
				m_combo.SelectedValue = colValue;
			}
			else
			{
				m_combo.SelectedIndex = 0;
			}
			// Cleared before EndUpdate, so only selection changes made afterwards reach the row.
			m_ignoreComboValueUpdate = false;
			m_combo.EndUpdate();
			// Focus is requested only if the combo does not already have it.
			if(!m_combo.Focused)
			{
				m_combo.Focus();
			}
		}
	
		/// <summary>
		/// Only hides the combo; it stays in the grid's Controls and m_IsComboBoxMapped stays true.
		/// </summary>
		public void cboColumn_Leave(object sender, System.EventArgs e)
		{
			m_combo.Visible = false;
		}
	
		/// <summary>
		/// Writes SelectedValue to the row stored by Edit unless Edit is still setting up the
		/// combo; exceptions from the write are swallowed.
		/// </summary>
		public void cboColumn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_ignoreComboValueUpdate == false)
			{
				object colValue = m_combo.SelectedValue;
				try
				{
					SetColumnValueAtRow(m_currencyManager, m_iRowNum, colValue);
				}
				catch
				{
				}
			}
		}

		public void cboColumn_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = false;
		}

		/// <summary>
		/// Same background order as the single-table column, but the text is the cell value
		/// converted with Convert.ToString.
		/// </summary>
		protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			if(IsEmphasizedCell(rowNum))
			{
				backBrush = System.Drawing.Brushes.Red;
			}
			else if(IsSelectiveReadOnly(rowNum))
			{
				backBrush = SystemBrushes.Control;
			}

			string text = "???";
			object cellValue = GetColumnValueAtRow(source, rowNum);
			Type type = cellValue.GetType();
			text = Convert.ToString(cellValue);

			Rectangle r = bounds;
			if(m_backBrush == null)
				g.FillRectangle(backBrush, r);
			else
				g.FillRectangle(m_backBrush, r);
			r.Y += 2;
			if(m_foreBrush == null)
				g.DrawString(text, TextBox.Font, foreBrush, r);
			else
				g.DrawString(text, TextBox.Font, m_foreBrush, r);
		}

		/// <summary>
		/// Transparent clears the override; any other colour replaces the chosen background on
		/// every row.
		/// </summary>
		public Color backgroundColour
		{
			set
			{
				if(value == Color.Transparent)
					m_backBrush = null;
				else
					m_backBrush	= new SolidBrush(value);
			}
		}

		public Color foregroundColour
		{
			set
			{
				if(value == Color.Transparent)
					m_foreBrush = null;
				else
					m_foreBrush	= new SolidBrush(value);
			}
		}
	}

	/// <summary>
	/// Text column with the same per-row emphasis and read-only flags; the base
	/// DataGridTextBoxColumn does the editing itself.
	/// </summary>
	public class DataGridTextBoxColumns : System.Windows.Forms.DataGridTextBoxColumn
	{
		private string m_emphasizedCellCtrlMappingName  = null;	//	この名前のコントロールにセットされたTrueまたはFalseの値によってセルを強調するか否かを決める。
		private string m_SelectiveReadOnlyCtrlMappingName  = null;	//	この名前のコントロールにセットされたTrueまたはFalseの値によって、コントロール毎のReadOnly属性をセルユニットに設定する。

		public DataGridTextBoxColumns() : base()
		{
		}

		public string EmphasizedCtrlMappingName
		{
			get
			{
				return m_emphasizedCellCtrlMappingName;
			}
			set
			{
				m_emphasizedCellCtrlMappingName = value;
			}
		}
		private bool IsEmphasizedCell(int rowNum)
		{
			if(m_emphasizedCellCtrlMappingName == null)	return false;
			try
			{
				CurrencyManager cm = null;
				string emphasizedCellCtrlMappingName = m_emphasizedCellCtrlMappingName;
				DataGrid dg = DataGridTableStyle.DataGrid;
				cm = dg.BindingContext[dg.DataSource, dg.DataMember] as CurrencyManager;
				if(cm == null)	return false;
				PropertyDescriptor pd = cm.GetItemProperties()[emphasizedCellCtrlMappingName];
				bool b = (bool)pd.GetValue(cm.List[rowNum]);
				return b;
			}
			catch
			{}
			return false;
		}
		public string SelectiveReadOnlyCtrlMappingName
		{
			get	{return m_SelectiveReadOnlyCtrlMappingName;}
			set	{m_SelectiveReadOnlyCtrlMappingName = value;}
		}
		private bool IsSelectiveReadOnly(int rowNum)
		{
			if(m_SelectiveReadOnlyCtrlMappingName == null)	return false;
			try
			{
				CurrencyManager cm = null;
				string selectiveReadOnlyCtrlMappingName = m_SelectiveReadOnlyCtrlMappingName;
				DataGrid dg = DataGridTableStyle.DataGrid;
				cm = dg.BindingContext[dg.DataSource, dg.DataMember] as CurrencyManager;
				if(cm == null)	return false;
				PropertyDescriptor pd = cm.GetItemProperties()[selectiveReadOnlyCtrlMappingName];
				bool b = (bool)pd.GetValue(cm.List[rowNum]);
				return b;
			}
			catch
			{}
			return false;
		}

		/// <summary>
		/// Sets the TextBox background before the base class shows it: red if emphasized, else grey
		/// if the column is read-only, else the window colour. A per-row read-only flag then forces
		/// readOnly to true and sets grey, replacing even the red.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			if(IsEmphasizedCell(rowNum))
			{
				TextBox.BackColor = Color.Red;
			}
			else if(RealReadOnly)
			{
				TextBox.BackColor = SystemColors.Control;
			}
			else
			{
				TextBox.BackColor = SystemColors.Window;
			}

			if(IsSelectiveReadOnly(rowNum))
			{
				readOnly = true;
				TextBox.BackColor = SystemColors.Control;
			}

			// The possibly forced readOnly value is passed on to the base editor.
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
		}

		private bool RealReadOnly
		{
			get
			{
				bool b = false;
				DataGrid dg = DataGridTableStyle.DataGrid;
				CurrencyManager mgr = (CurrencyManager)dg.BindingContext[dg.DataSource, dg.DataMember] ;
				if(mgr.List == null){
					b = false;
				}else if(mgr.List is IBindingList){
					b = !((IBindingList)mgr.List).AllowEdit;
				}else{
					b = mgr.List.IsReadOnly;
				}
				return b || this.ReadOnly || this.DataGridTableStyle.ReadOnly || dg.ReadOnly;
			}
		}
		/// <summary>
		/// Cells of zero or negative width are not drawn. Emphasis takes priority over selection, a
		/// selected row keeps the grid's brush, and any other read-only row gets control grey.
		/// </summary>
		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush bb, Brush fb, bool alignToRight)
		{
			if(bounds.Width <= 0)	return;
			if(IsEmphasizedCell(rowNum))
			{
				bb = System.Drawing.Brushes.Red;
			}
			else if(this.DataGridTableStyle.DataGrid.IsSelected(rowNum))
			{
			}
			else if(RealReadOnly || IsSelectiveReadOnly(rowNum))
			{
				bb = SystemBrushes.Control;
			}
			base.Paint(g, bounds, source, rowNum, bb, fb, alignToRight);
		}
	}
}

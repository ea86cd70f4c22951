// Stand-in for the C1FlexGrid grid control, built on the framework's DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public delegate void RowColEventHandler(object sender, RowColEventArgs e);

	public class RowColEventArgs : EventArgs
	{
		public int Row, Col;
	}

	public class CellStyle : DataGridViewCellStyle
	{
		public string Name;
	}

	public class Row
	{
		DataGridViewRow row;

		internal Row(DataGridViewRow row)
		{
			this.row = row;
		}

		public CellStyle Style {
			get { return (CellStyle)row.Tag; }
			set { row.Tag = value; row.DefaultCellStyle = value; }
		}
	}

	public class RowCollection
	{
		DataGridView grid;
		public int Fixed = 1;

		internal RowCollection(DataGridView grid)
		{
			this.grid = grid;
		}

		public int Count {
			get { return grid.RowCount; }
		}

		public int DefaultSize {
			// Only the rows that exist now are resized, so rows added later keep the DataGridView
			// default height, unlike C1FlexGrid, where DefaultSize also applies to later rows.
			set {
				foreach (DataGridViewRow row in grid.Rows)
					row.Height = value;
			}
		}

		public Row this[int index] {
			get { return new Row(grid.Rows[index]); }
		}
	}

	public class CellStyleCollection : Dictionary<string, CellStyle>
	{
		DataGridView grid;

		internal CellStyleCollection(DataGridView grid)
		{
			this.grid = grid;
			// Only a Normal style is created here, unlike C1FlexGrid, whose Styles collection also
			// starts with built-in styles such as Fixed and Highlight.
			Add("Normal");
		}

		public CellStyle Add(string name)
		{
			CellStyle style = new CellStyle();
			style.Name = name;
			this[name] = style;
			return style;
		}

		public DataGridViewCellStyle Alternate {
			get { return grid.AlternatingRowsDefaultCellStyle; }
		}
	}

	public class C1FlexGrid : DataGridView
	{
		public new RowCollection Rows;
		public CellStyleCollection Styles;
		public string ComboList;
		public event RowColEventHandler BeforeEdit;
		Control editor;
		int editRow, editCol;

		public C1FlexGrid()
		{
			Rows = new RowCollection(this);
			Styles = new CellStyleCollection(this);
			RowHeadersVisible = ColumnHeadersVisible = AllowUserToAddRows = false;
		}

		public string ColumnInfo {
			set {
				string[] fields = value.Split(',');
				ColumnCount = int.Parse(fields[0]);
				RowCount = 50;
				foreach (DataGridViewColumn column in Columns)
					column.Width = int.Parse(fields[5]);
				Columns[0].ReadOnly = base.Rows[0].ReadOnly = true;
				base.Rows[0].DefaultCellStyle.BackColor = SystemColors.Control;
				for (int row = 0; row < RowCount; row++)
					base[0, row].Style.BackColor = SystemColors.Control;
			}
		}

		public new object this[int row, int col] {
			get { return base[col, row].Value; }
			set { base[col, row].Value = value; }
		}

		public int MouseRow {
			get { return MouseHit().RowIndex; }
		}

		public int MouseCol {
			get { return MouseHit().ColumnIndex; }
		}

		public Control Editor {
			get { return editor; }
		}

		HitTestInfo MouseHit()
		{
			Point point = PointToClient(Cursor.Position);
			return HitTest(point.X, point.Y);
		}

		public void StartEditing(int row, int col)
		{
			FinishEditing(null, null);
			if (BeforeEdit != null) {
				RowColEventArgs e = new RowColEventArgs();
				e.Row = row;
				e.Col = col;
				BeforeEdit(this, e);
			}
			if (string.IsNullOrEmpty(ComboList)) {
				editor = new TextBox();
			} else {
				ComboBox box = new ComboBox();
				// Empty entries are dropped, so a leading pipe has no effect in this stub, unlike
				// C1FlexGrid, where a leading pipe lets the user type values that are not in the
				// list.
				box.Items.AddRange(ComboList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
				box.SelectionChangeCommitted += delegate {
					box.Text = Convert.ToString(box.SelectedItem);
					FinishEditing(null, null);
				};
				editor = box;
			}
			editRow = row;
			editCol = col;
			editor.Text = Convert.ToString(this[row, col]);
			editor.Bounds = GetCellDisplayRectangle(col, row, false);
			editor.Leave += FinishEditing;
			Controls.Add(editor);
			editor.Focus();
		}

		void FinishEditing(object sender, EventArgs e)
		{
			Control done = editor;
			if (done == null)
				return;
			editor = null;
			this[editRow, editCol] = done.Text;
			Controls.Remove(done);
		}

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			e.Cancel = true;
			StartEditing(e.RowIndex, e.ColumnIndex);
		}
	}
}

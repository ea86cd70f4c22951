/*
 * Loads category names from an Access database into one pipe-separated string, stores it in column
 * 4 of every grid row, and gives it to the grid as the combo list when a row is edited. Clicking a
 * row cycles its style through Normal, Selected and Prior. A click that leaves a row Selected
 * starts editing column 2 and opens its drop-down. Form1_Load creates the styles that the click
 * handler tests by name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace ComboDropDownOnSelectionVB
{
	public class Form1 : System.Windows.Forms.Form
	{
		// change this to false if you do not want to keep the prior selected value highlighted.
		bool gEnablePriorSelection = true;

		private System.ComponentModel.IContainer components = null;
		private C1.Win.C1FlexGrid.C1FlexGrid flexGrid1;

		public Form1()
		{
			Load += new System.EventHandler(Form1_Load);
			InitializeComponent();
		}

		private void Form1_Load(System.Object sender, System.EventArgs e)
		{
			string strCategoryList = GetCategories("Categories");
			flexGrid1.Styles.Add("Selected");
			flexGrid1.Styles["Selected"].BackColor = Color.PaleGreen;
			flexGrid1.Styles.Add("Prior");
			flexGrid1.Styles["Prior"].BackColor = Color.FromArgb(255, 255, 128);
			flexGrid1.Styles.Alternate.BackColor = Color.LightGoldenrodYellow;

			// Every scrollable row starts as Normal, so the click handler's name checks begin from
			// a known state. Each row also gets the same category list.
			for (int i = flexGrid1.Rows.Fixed; i <= flexGrid1.Rows.Count - 1; i++) {
				flexGrid1.Rows[i].Style = flexGrid1.Styles["Normal"];
				flexGrid1[i, 4] = strCategoryList;
			}
		}

		private void flexGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// An empty column 4 clears ComboList, so the cell edits as plain text.
			if (Convert.ToString(flexGrid1[e.Row, 4]) != "") {
				flexGrid1.ComboList = Convert.ToString(flexGrid1[e.Row, 4]);
			} else {
				flexGrid1.ComboList = null;
			}
		}

		private void flexGrid1_Click(object sender, System.EventArgs e)
		{
			// Clicks above the first scrollable row, including a negative MouseRow, are ignored.
			if (flexGrid1.MouseRow < flexGrid1.Rows.Fixed)
				return;

			// A Selected row loses its highlight only through a click in column 1. Clicking any
			// other column leaves it Selected, and the block below opens the editor again.
			if (flexGrid1.Rows[flexGrid1.MouseRow].Style.Name != "Selected") {
				// change style
				if (flexGrid1.Rows[flexGrid1.MouseRow].Style.Name == "Prior") {
					flexGrid1.Rows[flexGrid1.MouseRow].Style = flexGrid1.Styles["Normal"];
				} else {
					flexGrid1.Rows[flexGrid1.MouseRow].Style = flexGrid1.Styles["Selected"];
				}
			} else {
				// remove style
				if (flexGrid1.MouseCol == 1) {
					if (gEnablePriorSelection) {
						flexGrid1.Rows[flexGrid1.MouseRow].Style = flexGrid1.Styles["Prior"];
					} else {
						flexGrid1.Rows[flexGrid1.MouseRow].Style = flexGrid1.Styles["Normal"];
					}
				}
			}

			if (flexGrid1.MouseRow > 0 && flexGrid1.Rows[flexGrid1.MouseRow].Style.Name == "Selected") {
				flexGrid1.StartEditing(flexGrid1.MouseRow, 2);
				var editor = flexGrid1.Editor;
				// Editor is typed as a plain control, so DroppedDown is set by reflection; a
				// text editor has no such property and is left as it is.
				editor.GetType().GetProperty("DroppedDown")?.SetValue(editor, true, null);
			}
		}

		private string GetCategories(string tableName)
		{
			OleDbConnection conn = new OleDbConnection(GetConnectionString());
			string strReturn = "";
			using (conn) {
				// Doubling "]" keeps the name inside the bracket quote. A null name gives empty
				// brackets.
				string sql = string.Format("select * from [{0}]", (tableName ?? "").Replace("]", "]]"));
				OleDbCommand command = new OleDbCommand(sql, conn);
				conn.Open();
				OleDbDataReader rdr = command.ExecuteReader();
				while (rdr.Read()) {
					// Every name is preceded by "|", so rows Beverages and Condiments give
					// "|Beverages|Condiments". With no rows the result is "".
					if (strReturn == "") {
						strReturn = "|" + rdr["CategoryName"].ToString();
					} else {
						strReturn = strReturn + "|" + rdr["CategoryName"].ToString();
					}
				}
			}
			return strReturn;
		}

		/// <summary>
		/// Gets connection string based on the user's documents folder.
		/// </summary>
		private string GetConnectionString()
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ComponentOne Samples\\Common";
			string ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0}\\C1NWind.mdb";
			return string.Format(ConnectionString, path);
		}

		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			} finally {
				base.Dispose(disposing);
			}
		}

		private void InitializeComponent()
		{
			this.flexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
			((System.ComponentModel.ISupportInitialize)(this.flexGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// flexGrid1
			// 
			this.flexGrid1.ColumnInfo = "10,1,0,0,0,95,Columns:";
			this.flexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flexGrid1.Location = new System.Drawing.Point(0, 0);
			this.flexGrid1.Name = "C1FlexGrid1";
			this.flexGrid1.Rows.DefaultSize = 19;
			this.flexGrid1.Size = new System.Drawing.Size(871, 723);
			this.flexGrid1.TabIndex = 0;
			this.flexGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flexGrid1_BeforeEdit);
			this.flexGrid1.Click += new System.EventHandler(this.flexGrid1_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(871, 723);
			this.Controls.Add(this.flexGrid1);
			this.Name = "Form1";
			this.Text = "Form1";
			((System.ComponentModel.ISupportInitialize)(this.flexGrid1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

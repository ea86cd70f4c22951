/*
 * Drives Form1 through its grid with xUnit, building and showing a fresh form for each test and
 * taking the form's first control as the grid. Clicks are simulated by moving the real cursor over
 * a cell and then invoking the grid's protected OnClick through reflection. The tests check the
 * category list in column 4, the row style names after a series of clicks, and which editor opens.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ComboDropDownOnSelectionVB;
using Xunit;

public class Form1Tests : IDisposable
{
	Form1 form = new Form1();
	C1FlexGrid grid;

	public Form1Tests()
	{
		form.Show();
		grid = (C1FlexGrid)form.Controls[0];
	}

	public void Dispose()
	{
		form.Dispose();
	}

	static void Raise(object target, string method)
	{
		// Protected On methods cannot be called from here, so reflection finds and invokes them.
		// DoEvents then handles any queued messages before the asserts run.
		target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty });
		Application.DoEvents();
	}

	void ClickCell(int row, int col)
	{
		Rectangle cell = grid.GetCellDisplayRectangle(col, row, false);
		// The 5-pixel offset puts the cursor inside the cell, because MouseRow and MouseCol
		// hit-test the live cursor position.
		Cursor.Position = grid.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
		Raise(grid, "OnClick");
	}

	[Fact]
	public void LoadPutsCategoriesInColumn4()
	{
		string categories = "|Beverages|Condiments|Confections|Dairy Products|Grains/Cereals|Meat/Poultry|Produce|Seafood";
		Assert.Equal(categories, grid[1, 4]);
		Assert.Equal(categories, grid[grid.Rows.Count - 1, 4]);
	}

	[Fact]
	public void ClicksSelectChooseMarkPriorAndReturnToNormal()
	{
		ClickCell(0, 5);
		Assert.Null(grid.Editor);
		ClickCell(3, 5);
		Assert.Equal("Selected", grid.Rows[3].Style.Name);
		ComboBox box = (ComboBox)grid.Editor;
		Assert.True(box.DroppedDown);
		Assert.Equal(8, box.Items.Count);
		Assert.Equal("Beverages", box.Items[0]);
		// Index 6 is Produce, since the leading empty entry of the pipe list was dropped and
		// Beverages sits at 0.
		box.SelectedIndex = 6;
		Raise(box, "OnSelectionChangeCommitted");
		Assert.Equal("Produce", grid[3, 2]);
		Assert.Null(grid.Editor);

		ClickCell(3, 6);
		Assert.IsType<ComboBox>(grid.Editor);
		ClickCell(3, 1);
		Assert.Equal("Prior", grid.Rows[3].Style.Name);
		ClickCell(3, 5);
		Assert.Equal("Normal", grid.Rows[3].Style.Name);
	}

	[Fact]
	public void RowWithEmptyListGetsTextEditor()
	{
		// The grid opens a TextBox whenever ComboList is null or empty, which is the editor this
		// test expects for a row with an empty list.
		grid[4, 4] = "";
		ClickCell(4, 3);
		Assert.Equal("Selected", grid.Rows[4].Style.Name);
		Assert.IsType<TextBox>(grid.Editor);
	}
}
